/*
 * Makes a sprite flicker forever: a random number of on-off blinks, each phase lasting
 * _waitBetweenFlickers, then a random pause before the next burst, while a sound plays attached to
 * this transform.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class CLightTube : MonoBehaviour
{
	public int _minTimes;
	public int _maxTimes;

	public float _minWait;
	public float _maxWait;

	public float _waitBetweenFlickers;


	SpriteRenderer _rend;

	// Use this for initialization
	void Start()
	{
		_rend = GetComponent<SpriteRenderer>();
		AudioManager.Inst.PlaySFX("tubomal",true,transform,false,0,0,5);


		StartCoroutine(Flicker());
	}

	IEnumerator Flicker()
	{
		while (true)
		{
			int times = ArrowMath.RandomIntBetween(_minTimes, _maxTimes);
			for (int i = 0; i < times; i++)
			{
				_rend.enabled = true;
				yield return new WaitForSeconds(_waitBetweenFlickers);
				// Each blink ends with the sprite hidden, so it stays dark during the pause.
				_rend.enabled = false;
				yield return new WaitForSeconds(_waitBetweenFlickers);
			}

			yield return new WaitForSeconds(ArrowMath.RandomFloatBetween(_minWait, _maxWait));

		}
	}
}
