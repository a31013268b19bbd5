// Stand-in for Unity's standard SmoothLookAt camera script: only the target that the game sets.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
}
