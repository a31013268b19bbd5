/*
 * Runs the level 1 tutorial as five messages in Inst. Each message is dismissed by pressing its
 * matching control: accelerate, brake, right, left, then handbrake. count is the index of the next
 * message, and nextMsg is true only while a message is showing. A handler acts only if both match
 * its place in the sequence. It hides the message and starts ShowNextMsg, which shows the next one
 * after five seconds. After the last message it completes the level objective so that GameControl
 * declares the win.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameTutorial : MonoBehaviour
{
    public GameObject[] Inst;

    public GameObject MsgPanel;
    private int count;

    void Start()
    {
        // Shows Inst[0] and leaves count at 1, so only AccleratePress can respond first.
        MsgPanel.SetActive(true);
        Inst[count].SetActive(true);
        count++;
        GameManager.Instance.nextMsg = true;
    }

   

    public void AccleratePress()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            if (GameManager.Instance.nextMsg)
            {
                if (count == 1)
                {
                    // WaitForSeconds runs on scaled time, so the scale must be back to 1 or
                    // ShowNextMsg would never resume.
                    Time.timeScale = 1;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    // Later presses are ignored until ShowNextMsg shows the next message and sets
                    // this back to true.
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void BrakePress()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            if (GameManager.Instance.nextMsg)
            {
                if (count == 2)
                {
                    Time.timeScale = 1;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void TurnRight()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            if (GameManager.Instance.nextMsg)
            {
                if (count == 3)
                {
                    Time.timeScale = 1;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void TurnLeft()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            if (GameManager.Instance.nextMsg)
            {
                if (count == 4)
                {
                    Time.timeScale = 1;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    public void Handbrake()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            if (GameManager.Instance.nextMsg)
            {
                if (count == 5)
                {
                    Time.timeScale = 1;
                    MsgPanel.SetActive(false);
                    Inst[count - 1].SetActive(false);
                    GameManager.Instance.nextMsg = false;
                    StartCoroutine(ShowNextMsg());
                }
            }
        }
    }

    /// <summary>
    /// Example: after BrakePress (count 2) it shows Inst[2] and sets count to 3, enabling
    /// TurnRight. After Handbrake, count stays 5, so no message follows. Objectives drops from 1 to
    /// 0 and the status becomes "Win".
    /// </summary>
    IEnumerator ShowNextMsg()
    {
        yield return new WaitForSeconds(5);

        if (count != 5)
        {
            MsgPanel.SetActive(true);
            Inst[count].SetActive(true);
            count++;
            GameManager.Instance.nextMsg = true;
        }
        else if (count == 5)
        {
            GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
            GameManager.Instance.GameStatus = "Win";
        }
    }


}
