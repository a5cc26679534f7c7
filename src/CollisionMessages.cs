/*
 * Shows a small history box, label and button while objectTransf's position lies inside this
 * object's collider bounds, testing it again on every OnGUI pass.
 */
using System;
using UnityEngine;
[Serializable]
public class CollisionMessages : MonoBehaviour
{
    public Transform objectTransf;

    public CollisionMessages()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
        // Inclusive on every axis, so a position exactly on a face counts as inside; the test uses
        // the world-space axis-aligned box, not the collider's exact shape.
        if (this.collider.bounds.min.x <= objectTransf.position.x && this.collider.bounds.min.y <= objectTransf.position.y && this.collider.bounds.min.z <= objectTransf.position.z && this.collider.bounds.max.x >= objectTransf.position.x && this.collider.bounds.max.y >= objectTransf.position.y && this.collider.bounds.max.z >= objectTransf.position.z)
        {
            GUI.Box(new Rect(10f, 10f, 100f, 90f), "History");
            GUI.Label(new Rect(10f, 25f, 100f, 90f), "here is the history of this building");
            GUI.Button(new Rect(10f, 50f, 100f, 90f), "Button");
        }
    }

    public virtual void Main()
    {
    }
}
