/*
 * Pins this object's world rotation in LateUpdate, after all Update calls, so a rotating parent
 * doesn't turn it. The fixed rotation is the one it had at start, or 90 degrees about X when
 * usarAngulo is set.
 */
using UnityEngine;

public class ChildFreezeRotation : MonoBehaviour
{


    Quaternion iniRot;
    public bool usarAngulo = false;

    void Start()
    {
        iniRot = transform.rotation;
        if (usarAngulo)
        {
            iniRot = Quaternion.Euler(90, 0, 0);
        }

    }

    // Update is called once per frame
    void LateUpdate()
    {
        transform.rotation = iniRot;
    }
}
