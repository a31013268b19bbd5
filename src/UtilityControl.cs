/*
 * Reacts to the tool touching field objects, counts down the remaining work in
 * GameManager.Obj_Count and ends the level when little is left. OnTriggerEnter checks the touched
 * object's tag and warns when the tool is switched off. When the tool is on, it shows the tool's
 * particles and removes or reveals the object, lowering Obj_Count once per object. Update watches
 * that counter in levels 3 to 6 and, on the final objective, starts levelComplete, which sets
 * GameStatus to Win two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UtilityControl : MonoBehaviour
{
    /// <summary>
    /// Shared warning panel; every tag branch writes the same message into Warning_Text.
    /// </summary>
    public GameObject Warning;
    public Text Warning_Text;
    /// <summary>
    /// The utility's particle effect, switched on entering a work object only if a pedal is held at
    /// that moment.
    /// </summary>
    public GameObject Particle_Utility;


    //Car Camera
    RCCCarCamera cam;

    // Use this for initialization
    void Start()
    {
        // Needs an object tagged MainCamera that carries RCCCarCamera; the WaterCrop and
        // PloughField handlers change its distance and height.
        cam = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<RCCCarCamera>();
    }

    // Update is called once per frame
    void Update()
    {
        // Logs the remaining count on every frame.
        Debug.Log(GameManager.Instance.Obj_Count + " :)");

        if(GameManager.Instance.CurrentLevel == 3 || GameManager.Instance.CurrentLevel == 4 || GameManager.Instance.CurrentLevel == 5 || GameManager.Instance.CurrentLevel == 6)
        {
                // Completes the level once only the last objective remains and Obj_Count is 3 or
                // less. For example, with Objectives at 1, the hit that lowers Obj_Count from 4 to
                // 3 passes this test. Objectives then drops to 0 and taskStatus becomes true, so
                // the coroutine starts only once.
                if (GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 1 && GameManager.Instance.Obj_Count <= 3)
                {                    
                    GameManager.Instance.Objectives--;
                    GameManager.Instance.taskStatus = true;
                    StartCoroutine(levelComplete());
                }
        }
    }

    /// <summary>
    /// Tags are matched exactly, including case. In each branch the particle state is set only on
    /// entry and stays until another entry changes it.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        // Rocks only warn or show particles; they never change Obj_Count.
        if (col.gameObject.tag == "Rock")
        {
            if (GameManager.Instance.ActivateAttachment == false)
            {
                Warning.SetActive(true);
                Warning_Text.text = "ACTIVATE THE ATTACHED UTILITY !";
            }
            else if (GameManager.Instance.ActivateAttachment == true)
            {
                Warning.SetActive(false);

                if (GameManager.Instance.Forward == true || GameManager.Instance.Backward == true)
                {
                    Particle_Utility.SetActive(true);
                }
                else
                {
                    Particle_Utility.SetActive(false);
                }
            }

        }
        else if (col.gameObject.tag == "plower")
        {

            if (GameManager.Instance.ActivateAttachment == false)
            {
                Warning.SetActive(true);
                Warning_Text.text = "ACTIVATE THE ATTACHED UTILITY !";
            }
            else if (GameManager.Instance.ActivateAttachment == true)
            {
                Warning.SetActive(false);

                if (GameManager.Instance.Forward == true || GameManager.Instance.Backward == true)
                {
                    Particle_Utility.SetActive(true);
                }
                else
                {
                    Particle_Utility.SetActive(false);
                }

                // The destroyed object cannot be entered again, so each one lowers the count once.
                Destroy(col.gameObject);
                GameManager.Instance.Obj_Count = GameManager.Instance.Obj_Count - 1;

            }


        }
        else if (col.gameObject.tag == "Seeds")
        {
            if (GameManager.Instance.ActivateAttachment == false)
            {
                Warning.SetActive(true);
                Warning_Text.text = "ACTIVATE THE ATTACHED UTILITY !";
            }
            else if (GameManager.Instance.ActivateAttachment == true)
            {
                Warning.SetActive(false);

                if (GameManager.Instance.Forward == true || GameManager.Instance.Backward == true)
                {
                    Particle_Utility.SetActive(true);
                }
                else
                {
                    Particle_Utility.SetActive(false);
                }

                // A seed counts only while its renderer is disabled; enabling it here stops later
                // passes from counting it again.
                if (col.gameObject.GetComponent<MeshRenderer>().enabled == false)
                {
                    GameManager.Instance.Obj_Count = GameManager.Instance.Obj_Count - 1;
                }
                col.gameObject.GetComponent<MeshRenderer>().enabled = true;


            }


        }
        else if (col.gameObject.tag == "WaterCrop")
        {

            // Distance 10 and height 6 are set on entry whether or not the tool is on.
            cam.distance = 10f;
            cam.height = 6f;

            if (GameManager.Instance.ActivateAttachment == false)
            {
                Warning.SetActive(true);
                Warning_Text.text = "ACTIVATE THE ATTACHED UTILITY !";
            }
            else if (GameManager.Instance.ActivateAttachment == true)
            {
                Warning.SetActive(false);

                if (GameManager.Instance.Forward == true || GameManager.Instance.Backward == true)
                {
                    Particle_Utility.SetActive(true);
                }
                else
                {
                    Particle_Utility.SetActive(false);
                }
                if (col.gameObject.GetComponent<MeshRenderer>().enabled == false)
                {
                    GameManager.Instance.Obj_Count = GameManager.Instance.Obj_Count - 1;

                }
                col.gameObject.GetComponent<MeshRenderer>().enabled = true;

            }


        }
        else if (col.gameObject.tag == "wheat")
        {

            if (GameManager.Instance.ActivateAttachment == false)
            {
                Warning.SetActive(true);
                Warning_Text.text = "ACTIVATE THE ATTACHED UTILITY !";

            }
            else if (GameManager.Instance.ActivateAttachment == true)
            {
                Warning.SetActive(false);

                if (GameManager.Instance.Forward == true || GameManager.Instance.Backward == true)
                {
                    Particle_Utility.SetActive(true);
                }
                else
                {
                    Particle_Utility.SetActive(false);
                }
                Destroy(col.gameObject);
                GameManager.Instance.Obj_Count = GameManager.Instance.Obj_Count - 1;

            }
        }
    }
    void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "PloughField")
        {
            // Applies the same camera values as the WaterCrop entry when the tractor leaves
            // PloughField.
            cam.distance = 10f;
            cam.height = 6f;
        }
    }


    IEnumerator levelComplete()
    {
        // WaitForSeconds uses scaled time, so the delay stretches if Time.timeScale is lowered and
        // does not end while it is 0.
        yield return new WaitForSeconds(2f);
        GameManager.Instance.GameStatus = "Win";
    }

}
