// Stand-in for the PlayerPrefsX helper script: bools kept over PlayerPrefs as the ints 1 and 0.
using UnityEngine;

public class PlayerPrefsX
{
    public static bool GetBool(string name)
    {
        return PlayerPrefs.GetInt(name) == 1;
    }
}
