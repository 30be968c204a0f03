/*
 * Declares path-based loading of prefabs, sprites and text assets, with an optional prefab parent.
 */
using System;
using Object = UnityEngine.Object;

public interface ILoader
{
    UnityEngine.GameObject LoadPrefab(string path, UnityEngine.Transform parent = null);
    UnityEngine.Sprite LoadImage(string path);
    UnityEngine.TextAsset LoadText(string path);

}
