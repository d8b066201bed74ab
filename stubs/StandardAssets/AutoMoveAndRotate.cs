// Stand-in for Standard Assets' AutoMoveAndRotate: turns its transform by rotateDegreesPerSecond.value
// each frame.
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class AutoMoveAndRotate : MonoBehaviour
    {
        public Vector3andSpace rotateDegreesPerSecond = new Vector3andSpace();

        void Update()
        {
            transform.rotation = transform.rotation * Quaternion.Euler(rotateDegreesPerSecond.value * Time.deltaTime);
        }

        public class Vector3andSpace
        {
            public Vector3 value;
        }
    }
}
