using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Ints, floats and strings go to the matching PlayerPrefs calls; any other type is stored as JSON
/// text.
/// </summary>
public class PlayerPrefsMemory : IDataMemory
{
    /// <summary>
    /// A missing key gives 0, 0f, "" or, for a JSON type, default(T).
    /// </summary>
    public T Get<T>(string key)
    {
        if (typeof(T) == typeof(int))
        {
            return (T)(object)PlayerPrefs.GetInt(key);
        }
        if (typeof(T) == typeof(float))
        {
            return (T)(object)PlayerPrefs.GetFloat(key);
        }
        if (typeof(T) == typeof(string))
        {
            return (T)(object)PlayerPrefs.GetString(key);
        }
        string json = PlayerPrefs.GetString(key);
        if (string.IsNullOrEmpty(json))
        {
            return default(T);
        }
        return JsonConvert.DeserializeObject<T>(json);
    }

    public void Set<T>(string key, T value)
    {
        if (typeof(T) == typeof(int))
        {
            PlayerPrefs.SetInt(key, (int)(object)value);
        }
        else if (typeof(T) == typeof(float))
        {
            PlayerPrefs.SetFloat(key, (float)(object)value);
        }
        else if (typeof(T) == typeof(string))
        {
            PlayerPrefs.SetString(key, (string)(object)value);
        }
        else
        {
            PlayerPrefs.SetString(key, JsonConvert.SerializeObject(value));
        }
    }

    public void Clear(string key)
    {
        PlayerPrefs.DeleteKey(key);
    }

    public void ClearAll()
    {
        PlayerPrefs.DeleteAll();
    }
}
