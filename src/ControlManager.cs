/*
 * Holds the two control animators, reachable through instance, which the first ControlManager to
 * wake sets.
 */
using UnityEngine;

public class ControlManager : MonoBehaviour
{
    public static ControlManager instance;

    public Animator controlsAnimator;
    public Animator cycleControlsAnimator;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }
}
