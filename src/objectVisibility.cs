/*
 * Shows or hides an object by switching every Renderer on it and its active children on or off;
 * inactive children are skipped.
 */
using UnityEngine;
using System;

[Serializable]
public class objectVisibility : MonoBehaviour
{
	public objectVisibility()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void ToggleVisibility(bool b)
	{
		Renderer[] children = this.gameObject.GetComponentsInChildren<Renderer>();
		foreach (Renderer childRenderer in children)
		{
			childRenderer.enabled = b;
		}
	}

	public virtual void Main()
	{
	}
}
