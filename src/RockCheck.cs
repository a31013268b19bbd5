/*
 * Handles the rock objective of level 2. Contacts with "PloughField" objects are counted in the
 * shared RockCount, which every RockCheck instance raises on enter and lowers on exit. With one
 * objective left and the count at zero, the objective completes. Two seconds later the status
 * becomes "Win".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RockCheck : MonoBehaviour
{
    void Update()
    {
        if (GameManager.Instance.CurrentLevel == 2)
        {
            if (!GameManager.Instance.taskStatus)
            {
                if (GameManager.Instance.Objectives == 1)
                {
                    if (GameManager.Instance.RockCount == 0)
                    {
                        GameManager.Instance.Objectives--;
                        // Setting taskStatus stops this block from firing again on later frames
                        // and moves GameControl's check to its win branch.
                        GameManager.Instance.taskStatus = true;
                        StartCoroutine(levelComplete());
                    }

                }
            }

        }
    }

    void OnCollisionEnter(Collision col)
    {
        if (col.gameObject.tag == "PloughField")
        {
            GameManager.Instance.RockCount++;
        }
    }

    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "PloughField")
        {
            GameManager.Instance.RockCount--;
        }
    }

    IEnumerator levelComplete()
    {
        yield return new WaitForSeconds(2);
        GameManager.Instance.GameStatus = "Win";
    }
}
