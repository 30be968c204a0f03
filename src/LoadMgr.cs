/*
 * Forwards prefab, text and image loads to an ILoader, which the constructor sets to a
 * ResourceLoader.
 */
using UnityEngine;

public class LoadMgr : NormalSingleton<LoadMgr>
{
    private ILoader _loader;

    public LoadMgr()
    {
        _loader = new ResourceLoader();
    }

    public GameObject LoadPrefab(string path, Transform parent = null)
    {
        return _loader.LoadPrefab(path,parent);
    }

    public TextAsset LoadText(string path)
    {
        return _loader.LoadText(path);
    }

    public Sprite LoadImage(string path)
    {
        return _loader.LoadImage(path);
    }

    public Sprite LoadDragonImg(int lv)
    {
        // Levels above the max wrap around, and multiples map to the max. Max+1 gives 1, and 2*max
        // gives max.
        if (lv > GameConst.MAX_DEFENDER_TYPE)
        {
            lv %= GameConst.MAX_DEFENDER_TYPE;
            lv = lv == 0 ? GameConst.MAX_DEFENDER_TYPE : lv;
        }
        return _loader.LoadImage(("UI/Defender/" + lv));
    }
}
