using UnityEngine;

/// <summary>
/// A plain-class singleton like GameManager. LevelUnlock is kept in PlayerPrefs, so it outlives the
/// app session; Level is the level being played, as GameManager holds it.
/// </summary>
public class Preferences
{
    private static Preferences instance;


    /// <summary>
    /// The highest unlocked level, 1 until a level is won.
    /// </summary>
    public int LevelUnlock
    {
        get { return PlayerPrefs.GetInt("LevelUnlock", 1); }
        set { PlayerPrefs.SetInt("LevelUnlock", value); }
    }

    public int Level
    {
        get { return GameManager.Instance.CurrentLevel; }
    }

    #region Built-in Methods

    private Preferences()
    {
    }


    public static Preferences Instance
    {
        get
        {
            if (instance == null)
                instance = new Preferences();
            return instance;
        }
    }
    #endregion
}
