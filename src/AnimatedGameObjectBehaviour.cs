using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Base of the units that move step by step (robots and sentinels). The game calls midStep halfway
/// through a step and nextStep at its end; each unit moves between the two frame poses meanwhile.
/// </summary>
public class AnimatedGameObjectBehaviour : MonoBehaviour {
    public Vector3 frameStartPosition;
    public Vector3 frameEndPosition;
    public Quaternion frameStartRotation;
    public Quaternion frameEndRotation;
    public GameObject explosionPrefab;
    public GameObject auraPrefab;
    public List<SecurityWallBehaviour> securityWallsIntersecting = new List<SecurityWallBehaviour>();
    public List<SecurityWallBehaviour> initialSecurityWallsIntersecting = new List<SecurityWallBehaviour>();

    private bool initialPoseKept = false;
    private Vector3 initialLocalPosition;
    private Quaternion initialLocalRotation;

    public virtual void midStep() { }
    public virtual void nextStep() { }

    /// <summary>
    /// Puts the unit back on the pose the level gave it (the first one seen under its tile) and
    /// restores the lasers it overlapped there, since no enter event fires for them again.
    /// </summary>
    public void resetStartAndEndPositions() {
        if (!initialPoseKept) {
            initialLocalPosition = transform.localPosition;
            initialLocalRotation = transform.localRotation;
            initialPoseKept = true;
        }
        transform.localPosition = initialLocalPosition;
        transform.localRotation = initialLocalRotation;
        frameStartPosition = frameEndPosition = transform.position;
        frameStartRotation = frameEndRotation = transform.rotation;
        securityWallsIntersecting = new List<SecurityWallBehaviour>(initialSecurityWallsIntersecting);
    }
}
