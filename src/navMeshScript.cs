using UnityEngine;
using System;

[Serializable]
public class navMeshScript : MonoBehaviour
{
	/// <summary>
	/// Holds the name of the last contacted collider named "Graphics"; it is never cleared, so the
	/// label keeps showing it after contact ends.
	/// </summary>
	private string v;
    public navMeshScript()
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
        GUI.Label(new Rect(0, 0, 300, 300), v);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] it = collision.contacts;
        for (int i = 0, goal = it.Length; i < goal; i++)
        {
            // The name check is case-sensitive and exact; other colliders touching the body leave
            // v unchanged.
            if (it[i].otherCollider.name.Equals("Graphics"))
                v = it[i].otherCollider.name;
        }
    }

    public virtual void OnCollisionStay(Collision collisionInfo)
    {
        // Same check as on entry, repeated each physics step while contact lasts.
        ContactPoint[] it = collisionInfo.contacts;
        for (int i = 0, goal = it.Length; i < goal; i++)
        {
            if (it[i].otherCollider.name.Equals("Graphics"))
                v = it[i].otherCollider.name;
        }
    }

    public virtual void Main()
    {
    }
}
