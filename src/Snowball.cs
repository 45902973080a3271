/*
 * Records the object's world position, rotation and parent in Awake so that ResetTransform can put
 * them back.
 */
using UnityEngine;

[DisallowMultipleComponent]
public class Snowball : MonoBehaviour
{
    private Vector3 _originalPosition;
    private Quaternion _originalRotation;
    private Transform _originalParent;

    private void Awake()
    {
        _originalPosition = transform.position;
        _originalRotation = transform.rotation;
        _originalParent = transform.parent;
    }

    private void Start()
    {
    }

    public void ResetTransform()
    {
        transform.position = _originalPosition;
        transform.rotation = _originalRotation;
        // Assigning parent keeps the world pose, so the position and rotation restored above
        // survive the reparent.
        transform.parent = _originalParent;
    }
}
