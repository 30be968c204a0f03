/*
 * Saves values by string key through a PlayerPrefsMemory backend. String, int and float are stored
 * as they are, and any other type is stored as a JSON string. Get decodes only Num from JSON and
 * returns a fresh Num when nothing is stored.
 */
using Newtonsoft.Json;
public class DataMgr : NormalSingleton<DataMgr>, IDataMemory
{

    private IDataMemory _dataMemory;

    public DataMgr()
    {
        _dataMemory = new PlayerPrefsMemory();
    }
    public void Clear(string key)
    {
        _dataMemory.Clear(key);
    }

    public void ClearAll()
    {
        _dataMemory.ClearAll();
    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="key"></param>
    /// <typeparam name="T"></typeparam>
    /// <returns></returns>
    public T Get<T>(string key)
    {
        // Num is the only type read back through JSON, matching how Set writes it.
        if (typeof(T) == typeof(Num))
        {
            string str = _dataMemory.Get<string>(key);
            if (string.IsNullOrEmpty(str))
            {
                return (T)(object)new Num();
            }
            else
            {
                return (T)(object)JsonConvert.DeserializeObject<Num>(str);
            }
        }
        else
        {
            return _dataMemory.Get<T>(key);
        }
    }

    /// <summary>
    /// 存储数据
    /// </summary>
    /// <param name="key"></param>
    /// <param name="value"></param>
    /// <typeparam name="T"></typeparam>
    public void Set<T>(string key, T value)
    {
        // Only these three exact types bypass JSON.
        if (typeof(T) == typeof(string) || typeof(T) == typeof(int) || typeof(T) == typeof(float))
        {
            _dataMemory.Set<T>(key, value);
        }
        else
        {
            _dataMemory.Set<string>(key, JsonConvert.SerializeObject(value));
        }
    }
}
