/*
 * Slides this object to a world position over three seconds when the boss enters the configured
 * phase. A phase of -1 reacts to every phase change.
 */
using UnityEngine;

public class MoveOnPhaseChange : MonoBehaviour
{

    [SerializeField]
    private int _phaseRequired;

    [SerializeField]
    private Vector3 _destination;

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
            transform.LeanMove(_destination, 3f).setEaseInOutCubic();
        }
    }
}
