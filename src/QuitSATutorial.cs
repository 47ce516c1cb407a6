/*
 * Button hook that asks the scene's SpecialAttackController to close the special attack tutorial.
 */
using UnityEngine;

public class QuitSATutorial : MonoBehaviour
{

    public void QuitTutorial()
    {
        FindObjectOfType<SpecialAttackController>().QuitSATutorial();
    }
}
