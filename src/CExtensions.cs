/*
 * Reads the RectTransform of a component or object, and copies a Color with its alpha replaced.
 */
using UnityEngine;

public static class CExtensions
{
	public static RectTransform rectTransform(this Component component)
	{
		return component.GetComponent<RectTransform>();
	}

	public static RectTransform rectTransform(this GameObject gameObject)
	{
		return gameObject.GetComponent<RectTransform>();
	}

	public static Color WithAlpha(this Color color, float alpha)
	{
		color.a = alpha;
		return color;
	}
}
