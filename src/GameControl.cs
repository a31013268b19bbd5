/*
 * Runs one gameplay scene. Start clears the shared GameManager flags, enables the object for
 * GameManager.CurrentLevel, and sets that level's time limit and objective count. Update then
 * counts the time down, shows the instruction on request, runs the current level's check and
 * handles losing. Other scripts (GameTutorial, RockCheck) lower Objectives and set GameStatus to
 * "Win". The level checks point the Navigation arrow at a target for the remaining objective. Once
 * Objectives reaches zero with a win, they unlock the next level and start an ad once. A level is
 * lost when time runs out or GameStatus becomes "Loose".
 */
using UnityEngine;

public class GameControl : MonoBehaviour
{
    public GameObject LevelComplete;
    public GameObject FinalComplete;
    public GameObject GameOver;

    public float LevelTime;
    public GameObject CountDown;

    public GameObject LevelSFX;

    public GameObject Instruction;

    public GameObject Obj;

    public GameObject Level_1;
    public GameObject Level_2;
    public GameObject Level_3;
    public GameObject Level_4;
    public GameObject Level_5;
    public GameObject Level_6;

    public GameObject Navigation;
    private SmoothLookAt Nav_Target;

    public Transform[] Navigation_Targets;

    public GameObject Vehicle;
    public GameObject[] Rocks;

    /// <summary>
    /// Read once, when the component is created, so it holds the unlock value from scene start.
    /// UpdateLevel compares Preferences.Level against this snapshot, not against the live value it
    /// raises itself.
    /// </summary>
    private int lvl = Preferences.Instance.LevelUnlock;

    void Start()
    {
        AudioListener.pause = false;
        // GameManager is a plain singleton that outlives scene loads, so every per-level flag is
        // cleared here. A stale LevelUpdated or showAd from the previous level would otherwise
        // block the unlock or the ad.
        GameManager.Instance.ActivateAttachment = false;
        GameManager.Instance.Attach_Object = false;
        GameManager.Instance.GameStatus = null;
        GameManager.Instance.Attachments = null;
        GameManager.Instance.taskStatus = false;
        GameManager.Instance.reward = false;
        GameManager.Instance.nextMsg = false;
        GameManager.Instance.LevelUpdated = false;
        GameManager.Instance.showAd = false;
        GameManager.Instance.showInstruction = false;
        GameManager.Instance.isFirstTime = false;

        // Navigation must carry a SmoothLookAt; the GameLevel methods steer the arrow through its
        // target.
        Nav_Target = Navigation.GetComponent<SmoothLookAt>();

        //level 1
        if (GameManager.Instance.CurrentLevel == 1)
        {
            LevelTime = 100f;
            GameManager.Instance.Objectives = 1;
            Level_1.SetActive(true);
        }

        //level 2
        if (GameManager.Instance.CurrentLevel == 2)
        {
            LevelTime = 240f;
            GameManager.Instance.Objectives = 2;
            Level_2.SetActive(true);
        }

        //level 3
        if (GameManager.Instance.CurrentLevel == 3)
        {
            LevelTime = 330f;
            GameManager.Instance.Objectives = 2;
            Level_3.SetActive(true);
            // FindGameObjectsWithTag returns only active objects, so Level_3 must be enabled
            // first. Obj_Count is the tagged count minus a fixed amount: 40 "plower" objects give
            // 30. Fewer than 10 would give a negative count.
            GameManager.Instance.Obj_Count = GameObject.FindGameObjectsWithTag("plower").Length - 10;
        }

        //level 4
        if (GameManager.Instance.CurrentLevel == 4)
        {
            LevelTime = 330f;
            GameManager.Instance.Objectives = 2;
            Level_4.SetActive(true);
            GameManager.Instance.Obj_Count = GameObject.FindGameObjectsWithTag("Seeds").Length - 10;
        }

        //level 5
        if (GameManager.Instance.CurrentLevel == 5)
        {
            LevelTime = 330f;
            GameManager.Instance.Objectives = 2;
            Level_5.SetActive(true);
            GameManager.Instance.Obj_Count = GameObject.FindGameObjectsWithTag("WaterCrop").Length - 50;
        }

        //level 6
        if (GameManager.Instance.CurrentLevel == 6)
        {
            LevelTime = 300f;
            GameManager.Instance.Objectives = 2;
            Level_6.SetActive(true);
            GameManager.Instance.Obj_Count = GameObject.FindGameObjectsWithTag("wheat").Length - 150;
        }

        ConsoliAds.Instance.HideBanner();
    }


    void Update()
    {
        // Time.deltaTime is scaled, so once a win or loss sets Time.timeScale to 0, LevelTime
        // stops falling.
        LevelTime -= Time.deltaTime;
        GameManager.Instance.CurrentTime = LevelTime;

        // TractorControl asks for the instruction once the level's own tool is coupled.
        if (GameManager.Instance.showInstruction)
        {
            Instruction.SetActive(true);
        }

        // Only CurrentLevel values 1 to 6 run a level check; any other value runs none.
        if (GameManager.Instance.CurrentLevel == 1)
        {
            GameLevel_1();
        }
        if (GameManager.Instance.CurrentLevel == 2)
        {
            GameLevel_2();
        }
        if (GameManager.Instance.CurrentLevel == 3)
        {
            GameLevel_3();
        }
        if (GameManager.Instance.CurrentLevel == 4)
        {
            GameLevel_4();
        }
        if (GameManager.Instance.CurrentLevel == 5)
        {
            GameLevel_5();
        }
        if (GameManager.Instance.CurrentLevel == 6)
        {
            GameLevel_6();
        }

        //Game Over
        if (GameManager.Instance.GameStatus == "Loose")
        {
            Time.timeScale = 0f;
            Vehicle.SetActive(false);
            GameOver.SetActive(true);
        }

        //Level Complete
        if (GameManager.Instance.GameStatus == "Win")
        {
            Time.timeScale = 0f;
            Vehicle.SetActive(false);

        }

        // Time running out counts as a loss whatever the objective state, and it also hides the
        // countdown.
        if (GameManager.Instance.CurrentTime <= 0)
        {
            //Loose
            GameManager.Instance.GameStatus = "Loose";
            Time.timeScale = 0f;
            CountDown.SetActive(false);
            Vehicle.SetActive(false);
            GameOver.SetActive(true);
        }
    }
    //Level 1
    private void GameLevel_1()
    {

        // Level 1 is the tutorial. GameTutorial sets "Win" in the same step that takes Objectives
        // from 1 to 0, so both conditions hold together.
        if (GameManager.Instance.GameStatus == "Win")
        {
            if (GameManager.Instance.Objectives == 0)
            {
                UpdateLevel();
                LevelSFX.SetActive(true);
                LevelComplete.SetActive(true);
                ShowAds();
            }
        }
    }

    //Level 2
    private void GameLevel_2()
    {
        // The arrow follows the objective that remains. With 2 left it points at this level's own
        // target (index 1 here); with 1 left it points at Navigation_Targets[0]. While taskStatus
        // is true, or once Objectives is 0, neither branch matches and only the win check runs.
        // Example: RockCheck takes Objectives from 1 to 0, sets taskStatus, and sets "Win" two
        // seconds later, which opens LevelComplete.
        if (GameManager.Instance.Objectives == 2 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[1];
        }
        else if (GameManager.Instance.Objectives == 1 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[0];
        }
        else
        {
            if (GameManager.Instance.GameStatus == "Win")
            {
                if (GameManager.Instance.Objectives == 0)
                {
                    UpdateLevel();
                    LevelComplete.SetActive(true);
                    ShowAds();
                }
            }
        }
    }

    //Level 3
    private void GameLevel_3()
    {
        // Same pattern as level 2, with the level's own target at index 2. Navigation_Targets
        // needs at least six entries for level 6.
        if (GameManager.Instance.Objectives == 2 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[2];
        }
        else if (GameManager.Instance.Objectives == 1 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[0];
        }
        else
        {
            if (GameManager.Instance.GameStatus == "Win")
            {
                if (GameManager.Instance.Objectives == 0)
                {
                    UpdateLevel();
                    LevelComplete.SetActive(true);
                    ShowAds();
                }
            }
        }
    }

    //Level 4
    private void GameLevel_4()
    {
        if (GameManager.Instance.Objectives == 2 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[3];
        }
        else if (GameManager.Instance.Objectives == 1 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[0];
        }
        else
        {
            if (GameManager.Instance.GameStatus == "Win")
            {
                if (GameManager.Instance.Objectives == 0)
                {
                    UpdateLevel();
                    LevelComplete.SetActive(true);
                    ShowAds();
                }
            }
        }
    }

    //Level 5
    private void GameLevel_5()
    {
        if (GameManager.Instance.Objectives == 2 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[4];
        }
        else if (GameManager.Instance.Objectives == 1 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[0];
        }
        else
        {
            if (GameManager.Instance.GameStatus == "Win")
            {
                if (GameManager.Instance.Objectives == 0)
                {
                    UpdateLevel();
                    LevelComplete.SetActive(true);
                    ShowAds();
                }
            }
        }
    }

    //Level 6
    private void GameLevel_6()
    {
        if (GameManager.Instance.Objectives == 2 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[5];
        }
        else if (GameManager.Instance.Objectives == 1 && !GameManager.Instance.taskStatus)
        {
            Nav_Target.target = Navigation_Targets[0];
        }
        else
        {
            if (GameManager.Instance.GameStatus == "Win")
            {
                if (GameManager.Instance.Objectives == 0)
                {
                    UpdateLevel();
                    // The last level shows FinalComplete instead of LevelComplete.
                    FinalComplete.SetActive(true);
                    ShowAds();
                }
            }
        }
    }





    /// <summary>
    /// The instruction's close button. Clearing taskStatus turns the arrow to Navigation_Targets[0]
    /// and lets the level's work count.
    /// </summary>
    public void CloseInstruction()
    {
        Instruction.SetActive(false);
        GameManager.Instance.showInstruction = false;
        GameManager.Instance.taskStatus = false;
    }

    private void UpdateLevel()
    {

        // Called every frame while won, so LevelUpdated limits it to one change per play. The
        // unlock rises only when the played level equals the snapshot and is below 6. Example:
        // snapshot 3 while playing level 3 gives 4; replaying level 2 changes nothing, and level 6
        // never goes past 6.
        if (!GameManager.Instance.LevelUpdated)
        {
            if (Preferences.Instance.Level == lvl)
            {
                Debug.Log("Level Updated");
                if (Preferences.Instance.Level < 6)
                {
                    Preferences.Instance.LevelUnlock = Preferences.Instance.LevelUnlock + 1;
                }
            }
            GameManager.Instance.LevelUpdated = true;
        }

    }

    private void ShowAds()
    {
        CountDown.SetActive(false);
        // Also runs every frame after a win. Without the showAd guard, each frame would add
        // another SceneAds to the "GC" object, and each of those would show an interstitial in its
        // Start.
        if (!GameManager.Instance.showAd)
        {
            GameObject.FindGameObjectWithTag("GC").AddComponent<SceneAds>();
            GameManager.Instance.showAd = true;
        }
    }
}
