/*
 * Maps item types to child objects of a character and toggles their visibility; Start hides them
 * all.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class CharacterItems : MonoBehaviour
{
    [System.Serializable]
    public class Data
    {
        public GameObject Item;
        public ItemType Type;
    }

    [SerializeField] private List<Data> _data;

    private void Start()
    {
        HideItems();
    }

    public void HideItems()
    {
        foreach(var el in _data)
            el.Item.SetActive(false);
    }

    public void ShowItem(ItemType type)
    {
        // Only the first entry with a matching type is shown. An unlisted type shows nothing, and
        // other entries keep their current state.
        var item = _data.FirstOrDefault(el => el.Type == type);

        if(item != null)
            item.Item.SetActive(true);
    }

    /// <summary>
    /// Returns the first active visual in list order, skipping null entries.
    /// </summary>
    public bool TryGetActiveItemVisual(out GameObject visual)
    {
        visual = null;

        foreach (var el in _data)
        {
            if (el.Item == null || !el.Item.activeSelf)
                continue;

            visual = el.Item;
            return true;
        }

        return false;
    }
}
