/*
 * Starts the child particle system after _offset seconds, then plays a random drip sound once per
 * system duration, forever.
 */
using System.Collections;

using System.Collections.Generic;

using UnityEngine;



public class CWaterDrops : MonoBehaviour
{
	public float _offset;

	public string[] _sfxGotas;



	// Use this for initialization
	void Start()
    {
		StartCoroutine(Water());
    }

	IEnumerator Water()
	{
		ParticleSystem sys = GetComponentInChildren<ParticleSystem>();
		yield return new WaitForSeconds(_offset);
		sys.Play();
		while (true)
		{
			// The duration is read again on every loop.
			yield return new WaitForSeconds(sys.main.duration);
			AudioManager.Inst.PlaySFX(_sfxGotas[Random.Range(0,_sfxGotas.Length)],false,transform);
		}
	}

}
