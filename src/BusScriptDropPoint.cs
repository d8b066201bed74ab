/*
 * Activates one of two groups of scene objects, plus that group's follow camera, when called with
 * a numeric id.
 */
using UnityEngine;

public class BusScriptDropPoint : MonoBehaviour
{
    public GameObject heliMemFollowCam, groundMemFollowCam;
    public GameObject[] heliMembers, groundMembers;

    private void OnTriggerEnter(Collider obj)
    {
        if(obj.name == "Drop Stopper For Heli")
        {
        }
    }

    /// <summary>
    /// With id 1, every heli member and the heli follow camera are switched on. With id 2, the same
    /// happens for the ground group. Any other id changes nothing.
    /// </summary>
    public void EnableMembers(int id)
    {
        if(id == 1)
        {
            for (int i = 0; i < heliMembers.Length; i++)
            {
                heliMembers[i].SetActive(true);
            }
            heliMemFollowCam.SetActive(true);
        }

        else if(id == 2)
        {
            for (int i = 0; i < groundMembers.Length; i++)
            {
                groundMembers[i].SetActive(true);
            }
            groundMemFollowCam.SetActive(true);
        }
    }
}
