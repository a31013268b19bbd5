/*
 * Couples farm tools to the tractor, drives their animations and passes pedal and button presses
 * into the shared GameManager singleton. OnTriggerStay names the tool in reach in
 * GameManager.Attachments, and the two buttons flip Attach_Object and ActivateAttachment. Update
 * reads those three values every frame to show the coupled model, hide the one standing in the
 * field and set the tool's Animator flag. Each tool uses the same index in Attachments,
 * Placed_Attachments and TractorAttachments: 0 Digger, 1 Plough, 2 Seeder, 3 WaterTank, 4
 * Harvester. The level number decides which collider and navigation marker stay on, and which tool
 * counts toward an objective.
 */
using UnityEngine;


public class TractorControl : MonoBehaviour
{
    /// <summary>
    /// Shown only while the tractor sits inside a tool's trigger; OnTriggerExit hides it again.
    /// </summary>
    public GameObject Detach_Btn;
    public GameObject Attachment_Btn;
    /// <summary>
    /// Tool models carried on the tractor, shown while coupled; needs at least five entries in the
    /// tool index order Update uses.
    /// </summary>
    public GameObject[] Attachments;
    /// <summary>
    /// Tool models standing in the field, hidden while their copy on the tractor is shown, so the
    /// tool seems to move rather than appear twice.
    /// </summary>
    public GameObject[] Placed_Attachments;
    /// <summary>
    /// One Animator per tool at the same index, each with a bool parameter named exactly after its
    /// tool.
    /// </summary>
    public Animator[] TractorAttachments;
    /// <summary>
    /// Navigation marker renderer, turned off from the start in level 1 and while a named tool is
    /// inside PloughField.
    /// </summary>
    public MeshRenderer Navigation;
    /// <summary>
    /// Start leaves only one of Back and Front enabled, chosen by level.
    /// </summary>
    public BoxCollider Back;
    public SphereCollider Front;
    /// <summary>
    /// Shown when the tractor reaches PloughField with no tool named.
    /// </summary>
    public GameObject Warning;



    // Use this for initialization
    void Start()
    {
        // Hides the banner ad as soon as the tractor scene starts.
        ConsoliAds.Instance.HideBanner();

        if (GameManager.Instance.CurrentLevel == 1)
        {
            Navigation.enabled = false;
        }

        // Levels 2 and 6 keep Front and drop Back; every other level, level 1 included, keeps Back
        // and drops Front.
        if (GameManager.Instance.CurrentLevel == 2 || GameManager.Instance.CurrentLevel == 6)
        {
            Back.enabled = false;
        }
        else
        {
            Front.enabled = false;
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Coupling: with Attach_Object true, the tool named in Attachments is moved onto the
        // tractor. Nothing happens while Attachments is null, so a press only takes effect once
        // OnTriggerStay has named a tool. These calls repeat on every frame the state holds.
        if (GameManager.Instance.Attach_Object == true)
        {
            if (GameManager.Instance.Attachments == "Digger")
            {
                Attachments[0].SetActive(true);
                Placed_Attachments[0].SetActive(false);
                GameManager.Instance.Attachments = "Digger";

                // Coupling the level's own tool when two objectives remain counts as one objective
                // done. taskStatus set to true keeps this from running again on later frames until
                // the instruction it shows is closed (GameControl.CloseInstruction).
                if (GameManager.Instance.CurrentLevel == 2 && GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 2)
                {
                    GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
                    GameManager.Instance.taskStatus = true;
                    GameManager.Instance.showInstruction = true;
                }

                // Attachment_Btn is offered only once a tool is coupled, so the tool can be
                // switched on only while it is on the tractor.
                Attachment_Btn.SetActive(true);
            }
            else if (GameManager.Instance.Attachments == "Plough")
            {
                Attachments[1].SetActive(true);
                Placed_Attachments[1].SetActive(false);
                GameManager.Instance.Attachments = "Plough";

                // Same one-step objective rule as the Digger, here for the Plough in level 3; the
                // Seeder, WaterTank and Harvester branches below do the same for levels 4, 5 and
                // 6.
                if (GameManager.Instance.CurrentLevel == 3 && GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 2)
                {
                    GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
                    GameManager.Instance.taskStatus = true;
                    GameManager.Instance.showInstruction = true;
                }
                Attachment_Btn.SetActive(true);
            }
            else if (GameManager.Instance.Attachments == "Seeder")
            {
                Attachments[2].SetActive(true);
                Placed_Attachments[2].SetActive(false);
                GameManager.Instance.Attachments = "Seeder";

                if (GameManager.Instance.CurrentLevel == 4 && GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 2)
                {
                    GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
                    GameManager.Instance.taskStatus = true;
                    GameManager.Instance.showInstruction = true;
                }

                Attachment_Btn.SetActive(true);
            }
            else if (GameManager.Instance.Attachments == "WaterTank")
            {
                Attachments[3].SetActive(true);
                Placed_Attachments[3].SetActive(false);
                GameManager.Instance.Attachments = "WaterTank";

                if (GameManager.Instance.CurrentLevel == 5 && GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 2)
                {
                    GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
                    GameManager.Instance.taskStatus = true;
                    GameManager.Instance.showInstruction = true;
                }

                Attachment_Btn.SetActive(true);
            }
            else if (GameManager.Instance.Attachments == "Harvester")
            {
                Attachments[4].SetActive(true);
                Placed_Attachments[4].SetActive(false);
                GameManager.Instance.Attachments = "Harvester";

                if (GameManager.Instance.CurrentLevel == 6 && GameManager.Instance.taskStatus == false && GameManager.Instance.Objectives == 2)
                {
                    GameManager.Instance.Objectives = GameManager.Instance.Objectives - 1;
                    GameManager.Instance.taskStatus = true;
                    GameManager.Instance.showInstruction = true;
                }
                Attachment_Btn.SetActive(true);
            }
        }
        else if (GameManager.Instance.Attach_Object == false)
        {
            // Uncoupling returns the tool to its field model and clears Attachments, which hides
            // Attachment_Btn and lets OnTriggerStay name a tool again. While the tractor waits
            // uncoupled in a tool's trigger, OnTriggerStay names the tool and this branch clears
            // it again, so the name lasts only until the next Update.
            if (GameManager.Instance.Attachments == "Digger")
            {
                Attachments[0].SetActive(false);
                Placed_Attachments[0].SetActive(true);
                GameManager.Instance.Attachments = null;
                Attachment_Btn.SetActive(false);
            }
            else if (GameManager.Instance.Attachments == "Plough")
            {
                Attachments[1].SetActive(false);
                Placed_Attachments[1].SetActive(true);
                GameManager.Instance.Attachments = null;
                Attachment_Btn.SetActive(false);
            }
            else if (GameManager.Instance.Attachments == "Seeder")
            {
                Attachments[2].SetActive(false);
                Placed_Attachments[2].SetActive(true);
                GameManager.Instance.Attachments = null;
                Attachment_Btn.SetActive(false);
            }
            else if (GameManager.Instance.Attachments == "WaterTank")
            {
                Attachments[3].SetActive(false);
                Placed_Attachments[3].SetActive(true);
                GameManager.Instance.Attachments = null;
                Attachment_Btn.SetActive(false);
            }
            else if (GameManager.Instance.Attachments == "Harvester")
            {
                Attachments[4].SetActive(false);
                Placed_Attachments[4].SetActive(true);
                GameManager.Instance.Attachments = null;
                Attachment_Btn.SetActive(false);
            }
        }


        //Activate Attachment Animation
        if (GameManager.Instance.Attachments != null)
        {
            // Runs after the branches above, so an uncoupled tool's name is already cleared here
            // and only a named, coupled tool keeps the button shown.
            Attachment_Btn.SetActive(true);
        }

        // Sets the named tool's Animator bool to match ActivateAttachment; a speed of 0.5 plays
        // its clips at half rate in both states. With Attachments null, neither branch touches any
        // Animator.
        if (GameManager.Instance.ActivateAttachment == true)
        {
            if (GameManager.Instance.Attachments == "Digger")
            {

                TractorAttachments[0].SetBool("Digger", true);
                TractorAttachments[0].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Plough")
            {
                TractorAttachments[1].SetBool("Plough", true);
                TractorAttachments[1].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Seeder")
            {
                TractorAttachments[2].SetBool("Seeder", true);
                TractorAttachments[2].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "WaterTank")
            {
                TractorAttachments[3].SetBool("WaterTank", true);
                TractorAttachments[3].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Harvester")
            {
                TractorAttachments[4].SetBool("Harvester", true);
                TractorAttachments[4].speed = 0.5f;

            }
        }
        else if (GameManager.Instance.ActivateAttachment == false)
        {
            if (GameManager.Instance.Attachments == "Digger")
            {

                TractorAttachments[0].SetBool("Digger", false);
                TractorAttachments[0].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Plough")
            {

                TractorAttachments[1].SetBool("Plough", false);
                TractorAttachments[1].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Seeder")
            {
                TractorAttachments[2].SetBool("Seeder", false);
                TractorAttachments[2].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "WaterTank")
            {
                TractorAttachments[3].SetBool("WaterTank", false);
                TractorAttachments[3].speed = 0.5f;
            }
            else if (GameManager.Instance.Attachments == "Harvester")
            {
                TractorAttachments[4].SetBool("Harvester", false);
                TractorAttachments[4].speed = 0.5f;

            }

        }
    }

    /// <summary>
    /// Detach_Btn's handler: couples the tool in reach, or puts the coupled one back.
    /// </summary>
    public void DetachPress()
    {
        GameManager.Instance.Attach_Object = !GameManager.Instance.Attach_Object;
    }

    /// <summary>
    /// Attachment_Btn's handler: switches the coupled tool on or off.
    /// </summary>
    public void AttachmentPress()
    {
        GameManager.Instance.ActivateAttachment = !GameManager.Instance.ActivateAttachment;
    }

    /// <summary>
    /// The pedals hold Forward and Backward while pressed. They share their names with GameTutorial's
    /// handlers, which the same buttons call in level 1.
    /// </summary>
    public void AccleratePress()
    {
        GameManager.Instance.Forward = true;
    }

    public void AcclerateRelease()
    {
        GameManager.Instance.Forward = false;
    }

    public void BrakePress()
    {
        GameManager.Instance.Backward = true;
    }

    public void BrakeRelease()
    {
        GameManager.Instance.Backward = false;
    }

    /// <summary>
    /// Runs on each physics step while the tractor overlaps a trigger, matched by the other
    /// object's name. A tool's trigger shows Detach_Btn but names that tool only when none is named
    /// yet, so a coupled tool is never replaced by another one the tractor passes.
    /// </summary>
    void OnTriggerStay(Collider col)
    {
        if (col.gameObject.name == "Digger")
        {
            Detach_Btn.SetActive(true);
            if (GameManager.Instance.Attachments == null)
            {
                GameManager.Instance.Attachments = "Digger";
            }
        }
        else if (col.gameObject.name == "Plough")
        {
            Detach_Btn.SetActive(true);
            if (GameManager.Instance.Attachments == null)
            {
                GameManager.Instance.Attachments = "Plough";
            }
        }
        else if (col.gameObject.name == "Seeder")
        {
            Detach_Btn.SetActive(true);
            if (GameManager.Instance.Attachments == null)
            {
                GameManager.Instance.Attachments = "Seeder";
            }
        }
        else if (col.gameObject.name == "WaterTank")
        {
            Detach_Btn.SetActive(true);
            if (GameManager.Instance.Attachments == null)
            {
                GameManager.Instance.Attachments = "WaterTank";
            }
        }
        else if (col.gameObject.name == "Harvester")
        {
            Detach_Btn.SetActive(true);
            if (GameManager.Instance.Attachments == null)
            {
                GameManager.Instance.Attachments = "Harvester";
            }

        }
        else if (col.gameObject.name == "PloughField")
        {
            // PloughField with no tool named shows the warning; with a tool named, it hides the
            // navigation marker.
            if (GameManager.Instance.Attachments == null)
            {
                Warning.SetActive(true);
            }
            else
            {
                Navigation.enabled = false;
            }


        }
    }

    /// <summary>
    /// Fires for any trigger the tractor leaves, not only tool triggers. Detach_Btn is hidden, and
    /// whichever PloughField effect matches the current Attachments value is undone on every exit.
    /// </summary>
    void OnTriggerExit(Collider col)
    {
        Detach_Btn.SetActive(false);

        if (GameManager.Instance.Attachments == null)
        {
            Warning.SetActive(false);
        }
        else
        {
            Navigation.enabled = true;
        }
    }
}
