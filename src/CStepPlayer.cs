/*
 * Plays one random footstep sound each time OnTriggerStep is called.
 */
using UnityEngine;



public class CStepPlayer : MonoBehaviour
{
	public string[] steps;

	public bool _simple = true;



	// Use this for initialization
	void Start()
    {
		
    }


	public void OnTriggerStep()
	{

		if (!_simple)
		{

			// Non-simple mode picks clips 0–7 about 90% of the time and clips 8–15 otherwise, so
			// steps needs at least 16 entries.
			if (Random.value * 100 > 10)
			{

				AudioManager.Inst.PlaySFX(steps[Random.Range(0, 8)], false, transform);
			}
			else
			{
				AudioManager.Inst.PlaySFX(steps[Random.Range(8, 16)], false, transform);
			}
		}
		else
		{
			AudioManager.Inst.PlaySFX(steps[Random.Range(0, steps.Length)],false,transform);
		}

	}
}
