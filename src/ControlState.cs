using UnityEngine;
using System;
using UnityEngine.UI;

/// <summary>
/// Steps of touch input, from waiting for the first finger through moving, zooming or rotating.
/// </summary>
[Serializable]
public enum ControlState
{
	WaitingForFirstTouch,
	WaitingForSecondTouch,
	MovingCharacter,
	WaitingForMovement,
	ZoomingCamera,
	RotatingCamera,
	WaitingForNoFingers
}
