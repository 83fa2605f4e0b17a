/*
 * Instantiates a prefab at a given position, keeping the prefab's own rotation.
 */
using UnityEngine;

public static class PrefabLoader
{
    public static GameObject LoadPrefab(GameObject prefab, Vector3 position)
    {
        return Object.Instantiate(prefab, position, prefab.transform.rotation) as GameObject;
    }
}
