/*
 * When the boss enters the configured phase, or any phase if it is -1, this sinks the object to
 * local Y -9 over five seconds while tilting it on Z over three.
 */
using UnityEngine;

public class ShakeAndSinkPlatforms : MonoBehaviour
{
    [SerializeField]
    private int _phaseRequired;

    [SerializeField]
    private float _rotation;

    private void Start()
    {
        Boss.onSwitchPhase += StartSinkingSequence;
    }

    private void OnDestroy()
    {
        Boss.onSwitchPhase -= StartSinkingSequence;
    }

    private void StartSinkingSequence(int phase) 
    {
        if (_phaseRequired == -1 || _phaseRequired == phase)
        {
            transform.LeanMoveLocalY(-9, 5).setEaseInCubic();
            transform.LeanRotateZ(_rotation, 3).setEaseInCubic();
        }
    }
}
