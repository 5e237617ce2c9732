using UnityEngine;



public class testAudio : MonoBehaviour
{

	AudioSource _source;

	public float _timeStamp = 0.5f;

	// Use this for initialization
	void Start()
	{
		_source = GetComponent<AudioSource>();

	}

	// Update is called once per frame
	void Update()
	{
		// True only on the frame playback crosses _timeStamp, so TICK logs once per pass.
		if (_source.time >= _timeStamp && _source.time - Time.deltaTime < _timeStamp)
		{
			Debug.Log("TICK");
		}
	}
}
