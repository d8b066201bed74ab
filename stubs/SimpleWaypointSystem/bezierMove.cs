// Stand-in for Simple Waypoint System's bezierMove (moving along a path is not rebuilt): a plain
// behaviour, switched on when the helicopter leaves.
using UnityEngine;

namespace SWS
{
    public class bezierMove : MonoBehaviour
    {
    }
}
