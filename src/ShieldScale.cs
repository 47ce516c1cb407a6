/*
 * Each time the object is enabled, it jumps to initialScale unless instantDissapear is set, waits
 * inititalWaitTime seconds and then shrinks by speed per second until its X scale is no longer
 * positive. It then deactivates itself so a later enable replays the effect. With instantDissapear
 * it simply hides after the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ShieldScale : MonoBehaviour
{
    public bool instantDissapear;
    public float initialScale = 4;
    public float inititalWaitTime = 0.5f;
    public float speed = 5;





    void OnEnable()
    {
        if (!instantDissapear)
        {
            transform.localScale = Vector3.one * initialScale;
        }
        StartCoroutine(StartShieldhit());
    }

    void Update()
    {

    }

    IEnumerator StartShieldhit()
    {
        yield return new WaitForSeconds(inititalWaitTime);

        if (!instantDissapear)
        {
            while (transform.localScale.x > 0)
            {
                // E.g. initialScale 4 and speed 5 shrink to zero in about 0.8 s.
                transform.localScale -= Vector3.one * Time.deltaTime * speed;
                yield return null;
            }
        }


        gameObject.SetActive(false);
    }
}
