/*
 * At scene start, sets Player to the Vehicle reference when CurrentLevel is 1 to 6. Every branch
 * assigns the same object; any other level value leaves Player null.
 */
using UnityEngine;

public class ObjectResetter : MonoBehaviour
{
    

    private GameObject Player;

    public GameObject Vehicle;

    #region Built-in Methods

    void Start()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            Player = Vehicle;
        }
        if (GameManager.Instance.CurrentLevel == 2)
        {
            Player = Vehicle;
        }
        if (GameManager.Instance.CurrentLevel == 3)
        {
            Player = Vehicle;
        }
        if (GameManager.Instance.CurrentLevel == 4)
        {
            Player = Vehicle;
        }
        if (GameManager.Instance.CurrentLevel == 5)
        {
            Player = Vehicle;
        }
        if (GameManager.Instance.CurrentLevel == 6)
        {
            Player = Vehicle;
        }
    }

    #endregion
}
