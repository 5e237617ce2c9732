/*
 * Creates the player's action set in Awake and shares it through Inst.
 */
using UnityEngine;

public class CInput : MonoBehaviour
{
	public static CInput Inst;

	public CPlayerActions PlayerActionSet;

	private void Awake()
	{
		Inst = this;
		PlayerActionSet = new CPlayerActions();
	}
}
