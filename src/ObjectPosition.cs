/*
 * Holds a cameraPivot Transform reference; its Unity message methods have empty bodies.
 */
using System;
using UnityEngine;
[Serializable]
public class ObjectPosition : MonoBehaviour
{
    public Transform cameraPivot;

    public ObjectPosition()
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
    }

    public virtual void Main()
    {
    }
}
