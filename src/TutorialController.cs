using UnityEngine;

public class TutorialController : MonoBehaviour {

    public void NextStep()
    {
    }
}
