/*
 * Each frame copies targetTransform's position onto this object, and its forward direction too
 * when faceForward is set; Start caches this object's own Transform.
 */
using UnityEngine;
using System;
[Serializable]
public class FollowTransform : MonoBehaviour
{
    public Transform targetTransform;
    public bool faceForward;
    private Transform thisTransform;

    public FollowTransform()
    {
    }

    public virtual void Start()
    {
        thisTransform = this.transform;
    }

    public virtual void Update()
    {
        thisTransform.position = targetTransform.position;
        if (faceForward)
        {
            thisTransform.forward = targetTransform.forward;
        }
    }

    public virtual void Main()
    {
    }
}
