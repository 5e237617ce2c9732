/*
 * Marks an object with its item kind and reads its renderer's sprite.
 */
using UnityEngine;

public class CKeyItem : MonoBehaviour
{
	public ItemType _itemType;

	public Sprite GetSprite()
	{
		return GetComponent<SpriteRenderer>().sprite;
	}
}
