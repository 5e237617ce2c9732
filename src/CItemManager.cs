/*
 * Loads each prefab under Resources/Items/ at Awake and indexes it by its CKeyItem type. Other
 * code reaches it through the static Inst to fetch an item's component or to spawn a copy at a
 * position.
 */
using System.Collections.Generic;

using UnityEngine;

public class CItemManager : MonoBehaviour
{
    public static CItemManager Inst;

    public Dictionary<ItemType, GameObject> _items;



    private void Awake()
    {
        Inst = this;
        _items = new Dictionary<ItemType, GameObject>();

        GameObject[] items = Resources.LoadAll<GameObject>("Items/");
        for (int i = 0; i < items.Length; i++)
        {
            CKeyItem item = items[i].GetComponent<CKeyItem>();
			Debug.Log("ASDASD "+item._itemType);

            // If two prefabs share a type, the first one loaded is kept and the rest are skipped.
            if(_items.ContainsKey(item._itemType))
                continue;
            
                

            _items.Add(item._itemType, item.gameObject);
        }
    }

    public CKeyItem GetItem(ItemType type)
    {
        return _items[type].GetComponent<CKeyItem>();

    }

    public void SpawnItem(ItemType type, Vector3 pos)
    {

        GameObject item = GameObject.Instantiate(_items[type]);
        item.transform.position = pos;
    }
}
