/*
 * Tells whether its named button went down this frame, through Input.
 */
using UnityEngine;

public class CPlayerAction
{
	string _button;

	public CPlayerAction(string button)
	{
		_button = button;
	}

	public bool WasPressed
	{
		get { return Input.GetButtonDown(_button); }
	}
}
