/*
 * Keeps all shared game state in one lazily created instance of a plain class. It is not a scene
 * object, so its values persist across scene loads until GameControl.Start clears them.
 */
using UnityEngine;

public class GameManager
{
    private static GameManager instance;


    //Attachment
    public bool ActivateAttachment;
    public bool Attach_Object;


    public int RockCount;

    //Movement
    public bool Forward;
    public bool Backward;

    public int CurrentSpeed;
    public int Objectives;
    public int CurrentObj;
    public int Obj_Count;
    public float CurrentTime;
    public string GameStatus;
    public string Attachments;

    public bool taskStatus;
    public bool reward;
    public bool nextMsg;
    public bool LevelUpdated;
    public bool showAd;
    public bool showInstruction;
    public bool isFirstTime;


    /// <summary>
    /// Defaults to level 1 until something else sets it.
    /// </summary>
    public int CurrentLevel = 1;

    #region Built-in Methods

    private GameManager()
    {
    }


    /// <summary>
    /// Creates the instance on first access; the private constructor stops any other copy.
    /// </summary>
    public static GameManager Instance
    {
        get
        {
            if (instance == null)
                instance = new GameManager();
            return instance;
        }
    }
    #endregion
}
