/*
 * Shows an item type's sprite on this object's Image and tags the preview with that type for later
 * lookup.
 */
using UnityEngine;

using UnityEngine.UI;

public class CItemPreview : MonoBehaviour
{
    Image _img;

    public ItemType _type;

	private void Awake()
	{
		_img = GetComponent<Image>();
	}

	public void Setup(ItemType type, Sprite preview)
    {
        _type = type;
		if(_img == null)
		{
			_img = GetComponent<Image>();
		}

		_img.sprite = preview;
    }
}
