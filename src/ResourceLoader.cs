/*
 * Implements ILoader on Unity's Resources folder. Prefabs are instantiated under an optional
 * parent, while sprites and text assets are returned as loaded.
 */
using UnityEngine;

public class ResourceLoader : ILoader
{
    public GameObject LoadPrefab(string path, Transform parent = null)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        // A missing prefab logs its path and returns null.
        if (prefab == null)
        {
            Debug.Log("路径" + path + "不存在");
            return null;
        }else
        {
            return GameObject.Instantiate(prefab, parent);
        }
    }

    public Sprite LoadImage(string path)
    {
       return Resources.Load<Sprite>(path);
    }

    public TextAsset LoadText(string path)
    {
        return Resources.Load<TextAsset>(path);
    }
}
