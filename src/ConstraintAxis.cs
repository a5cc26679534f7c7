/*
 * Serializable enum naming the three coordinate axes X, Y and Z.
 */
using UnityEngine;
using System;

[Serializable]
public enum ConstraintAxis
{
	X,
	Y,
	Z
}
