/*
 * Forwards a call to the scene's TutorialController, advancing it one step.
 */
using UnityEngine;

public class NextStepTutorial : MonoBehaviour
{
    public void NextStep()
    {
        FindObjectOfType<TutorialController>().NextStep();
    }
}
