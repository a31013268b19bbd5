// Stand-in for the car-controller asset's vehicle camera: only the framing that the game sets.
using UnityEngine;

public class RCCCarCamera : MonoBehaviour
{
    public float distance;
    public float height;
}
