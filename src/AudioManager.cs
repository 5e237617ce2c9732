/*
 * Plays named effects through a pool of sources, reusing one that has stopped or adding a new one,
 * and stops the music source; Awake must run first to create the pool.
 */
using System.Collections.Generic;

using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager Inst;

	public AudioClip[] _clips;

	public AudioSource _music;

	List<AudioSource> _sources;

	private void Awake()
	{
		Inst = this;
		_sources = new List<AudioSource>();
	}

	public void PlaySFX(string name, bool loop, Transform target, bool is2D = false, float time = 0, float minDistance = 1, float maxDistance = 500)
	{
		AudioSource source = _sources.Find(s => !s.isPlaying);
		if (source == null)
		{
			source = new GameObject("SFX").AddComponent<AudioSource>();
			_sources.Add(source);
		}
		source.transform.position = target.position;
		// A name with no matching clip leaves clip null.
		source.clip = System.Array.Find(_clips, c => c.name == name);
		source.loop = loop;
		source.spatialBlend = is2D ? 0 : 1;
		source.minDistance = minDistance;
		source.maxDistance = maxDistance;
		source.Play();
		source.time = time;
	}

	public void StopMusic()
	{
		_music.Stop();
	}
}
