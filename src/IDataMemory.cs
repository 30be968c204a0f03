using Newtonsoft.Json;
/// <summary>
/// Get&lt;T&gt; and Set&lt;T&gt; are generic per call, so each key is read and written with a
/// caller-chosen type.
/// </summary>
public interface IDataMemory
{
    /// <summary>
    /// 获得键值对，并解析
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <returns></returns>
    T Get<T>(string key);
    /// <summary>
    /// 设置进剧本行数据，并更新本地
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="key"></param>
    /// <param name="value"></param>
    void Set<T>(string key, T value);

    /// <summary>
    /// 清除
    /// </summary>
    void Clear(string key);
    /// <summary>
    /// 全部清除
    /// </summary>
    void ClearAll();


}
