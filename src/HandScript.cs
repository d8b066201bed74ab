/*
 * Holds the rider's hand object, which the game scene builds as an inactive child.
 */
using UnityEngine;

public class HandScript : MonoBehaviour
{
    public GameObject hand;
}
