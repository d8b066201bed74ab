// Stand-in for Realistic Car Controller (vehicle physics is not rebuilt): the follow camera keeps
// TPSDistance behind and TPSHeight above its car, looking at it; the car controller is a plain behaviour.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public Transform playerCar;
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;

    void LateUpdate()
    {
        if (!playerCar)
            return;
        transform.position = playerCar.position - playerCar.forward * TPSDistance + Vector3.up * TPSHeight;
        transform.LookAt(playerCar.position);
    }
}

public class RCC_CameraConfig : MonoBehaviour
{
    public float distance = 6f;
    public float height = 2f;
}

public class RCC_CarControllerV3 : MonoBehaviour
{
}
