/*
 * Reuses GameObjects grouped by prefab name instead of reloading them from Resources
 * "Prefab/Pool/". OutPool takes the first stored object for a name, or instantiates a new one on a
 * miss. JoinPool deactivates an object and files it back under its name. initPool prewarms a name
 * with inactive copies. Names in JoinPool drop the last seven characters, which matches the
 * "(Clone)" suffix that Unity appends on Instantiate.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolMgr : NormalSingleton<PoolMgr>
{
    private Dictionary<string, List<GameObject>> pools;
    private static PoolMgr instance;

    public PoolMgr()
    {
        pools = new Dictionary<string, List<GameObject>>();
    }

    public void init()
    {
        // Replacing the dictionary drops the pooled references without destroying those objects.
        pools = new Dictionary<string, List<GameObject>>();
    }

    public GameObject OutPool(string objName, Transform parent)
    {
        if (pools.ContainsKey(objName) && pools[objName].Count > 0)
        {
            GameObject obj = pools[objName][0];
            pools[objName].Remove(obj);
            obj.transform.SetParent(parent);
            obj.transform.localPosition = Vector3.zero;
            obj.SetActive(true);
            return obj;
        }
        else
        {
            // On a miss the prefab is loaded and instantiated. Unlike the pooled path, this one
            // resets scale and does not call SetActive.
            GameObject obj1 = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Pool/" + objName));
            obj1.transform.SetParent(parent);
            obj1.transform.localScale = Vector3.one;
            obj1.transform.localPosition = Vector3.zero;
            return obj1;
        }
    }

    public void initPool(string name,Transform parent,int count)
    {
        for (int i = 0; i < count; i++)
        {
            GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>("Prefab/Pool/" + name));
            obj.transform.SetParent(parent);
            obj.SetActive(false);
            if (pools.ContainsKey(name))
            {
                pools[name].Add(obj);
            }
            else
            {
                pools.Add(name, new List<GameObject>() { obj });
            }
        }
    }

    public void JoinPool(GameObject obj, Transform parent)
    {
        obj.SetActive(false);
        obj.transform.SetParent(parent);
        // String.Substring throws if the name has fewer than seven characters.
        string name = obj.name.Substring(0, obj.name.Length - 7);
        if (pools.ContainsKey(name))
        {
            // An object already in its list is not added twice.
            if (pools[name].Contains(obj))
            {
                obj.transform.SetParent(parent);
                return;
            }

            pools[name].Add(obj);
        }
        else
        {
            pools.Add(name, new List<GameObject>() { obj });
        }
    }
}
