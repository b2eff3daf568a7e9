using UnityEngine;

public static class InputHandler
{
	/// <summary>
	/// The frame's touches.
	/// </summary>
	public static Touch[] Touches
	{
		get { return Input.touches; }
	}
}
