/*
 * Records the name of a touching collider and draws it on screen. Both collision callbacks scan
 * every contact point and store the other collider's name only when it is exactly "Graphics".
 * OnGUI then shows that stored string in a top-left label, which has nothing to show until such a
 * contact occurs.
 */
using UnityEngine;
using System;

[Serializable]
public class navMeshScript : MonoBehaviour
{
	/// <summary>
	/// Keeps the last matched name and is never cleared, so the label still shows it after contact
	/// ends.
	/// </summary>
	private string contactName;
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
        GUI.Label(new Rect(0, 0, 300, 300), contactName);
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        ContactPoint[] contacts = collision.contacts;
        for (int i = 0, count = contacts.Length; i < count; i++)
        {
            // The name check is case-sensitive and exact; other colliders touching the body leave
            // contactName unchanged.
            if (contacts[i].otherCollider.name.Equals("Graphics"))
                contactName = contacts[i].otherCollider.name;
        }
    }

    public virtual void OnCollisionStay(Collision collisionInfo)
    {
        ContactPoint[] contacts = collisionInfo.contacts;
        for (int i = 0, count = contacts.Length; i < count; i++)
        {
            // Repeats the entry check on every physics step while the contact lasts.
            if (contacts[i].otherCollider.name.Equals("Graphics"))
                contactName = contacts[i].otherCollider.name;
        }
    }

    public virtual void Main()
    {
    }
}
