/*
 * Empty MonoBehaviour whose Unity callbacks and Main all do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class tests : MonoBehaviour
{
	public tests()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void OnGUI()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
