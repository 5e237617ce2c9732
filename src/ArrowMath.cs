using UnityEngine;

public static class ArrowMath
{
	public static int RandomIntBetween(int min, int max)
	{
		// Unity's int Range leaves out its upper end.
		return Random.Range(min, max + 1);
	}

	public static float RandomFloatBetween(float min, float max)
	{
		return Random.Range(min, max);
	}
}
