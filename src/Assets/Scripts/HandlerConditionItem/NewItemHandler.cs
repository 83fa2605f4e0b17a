/*
 * Keeps each item's condition in PlayerPrefs as an integer. An unset key reads as 0, which is
 * Null.
 */
using UnityEngine;

namespace Assets.Scripts.HandlerConditionItem
{
    public static class NewItemHandler
    {
        public static ItemCondition CheckItem(string key)
        {
            return (ItemCondition)PlayerPrefs.GetInt(key, 0);
        }

        public static void SetItem(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }
    }
}
