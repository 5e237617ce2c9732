/*
 * Fades a cover in when a load transition starts and reports the screen covered once its alpha
 * reaches 1.
 */
using System.Collections;

using UnityEngine;

public class CTransitionManager : MonoBehaviour
{
	public static CTransitionManager Inst;

	public CanvasGroup _cover;

	public float _transitionTime = 1;

	private void Awake()
	{
		Inst = this;
	}

	public void PlayLoadTransition(bool coverScreen, string sceneName, bool loadScene)
	{
		StartCoroutine(Cover());
	}

	IEnumerator Cover()
	{
		while (_cover.alpha < 1)
		{
			// At frames of 1/16 s and a _transitionTime of 1, alpha reaches 1 after 16 frames.
			_cover.alpha += Time.deltaTime / _transitionTime;
			yield return null;
		}
	}

	public bool IsScreenCovered()
	{
		return _cover.alpha >= 1;
	}
}
