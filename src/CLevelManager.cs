/*
 * Holds the player object, reached through Inst once Awake has run.
 */
using UnityEngine;

public class CLevelManager : MonoBehaviour
{
	public static CLevelManager Inst;

	public GameObject _player;

	private void Awake()
	{
		Inst = this;
	}
}
