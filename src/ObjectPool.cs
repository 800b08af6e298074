using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out copies of the prefabs by name and keeps returned ones for reuse.
/// </summary>
public class ObjectPool : MonoBehaviour
{
    public static ObjectPool instance;

    public GameObject[] objectPrefabs;

    private List<GameObject> pooledObjects = new List<GameObject>();

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// A pooled copy when there is one, else a new copy unless onlyPooled; null when neither.
    /// </summary>
    public GameObject GetObjectForType(string objectType, bool onlyPooled, Vector3 position)
    {
        GameObject obj = pooledObjects.Find(o => o.name == objectType);
        if (obj != null)
        {
            pooledObjects.Remove(obj);
        }
        else if (!onlyPooled)
        {
            GameObject prefab = System.Array.Find(objectPrefabs, p => p.name == objectType);
            if (prefab != null)
            {
                obj = Instantiate(prefab);
                obj.name = objectType;
            }
        }

        if (obj == null)
        {
            return null;
        }

        obj.transform.parent = null;
        obj.transform.position = position;
        obj.SetActive(true);
        return obj;
    }

    /// <summary>
    /// Only copies of the prefabs are kept (a split wall's second half names the WallHolder as its root).
    /// An object already in the pool is left alone, so a coin wall found once per coin is pooled once.
    /// </summary>
    public void PoolObject(GameObject obj)
    {
        if (pooledObjects.Contains(obj) || System.Array.Find(objectPrefabs, p => p.name == obj.name) == null)
        {
            return;
        }

        obj.SetActive(false);
        obj.transform.parent = transform;
        pooledObjects.Add(obj);
    }

    public void EmptyObjectPool()
    {
        for (int i = 0; i < pooledObjects.Count; i++)
        {
            Destroy(pooledObjects[i]);
        }
        pooledObjects.Clear();
    }
}
