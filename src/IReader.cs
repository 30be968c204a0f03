using System;
using Newtonsoft.Json;
public interface IReader
{
    /// <summary>
    /// 字符索引器，从Reader结点中得到名称为key的Reader结点
    /// </summary>
    /// <param name="key">结点名称</param>
    /// <returns>Reader结点</returns>
    /// 
    IReader this[string key] { get; }

    /// <summary>
    /// 数值索引器，从Reader结点中得到索引为key的Reader结点
    /// </summary>
    /// <remarks>数值索引等效于用数值构成的字符串作为字符索引</remarks>
    /// <param name="key">结点名称</param>
    /// <returns>Reader结点</returns>
    IReader this[int key] { get; }

    /// <summary>
    /// The node's value arrives as T through callBack instead of as a return value.
    /// </summary>
    void Get<T>(Action<T> callBack);
    void SetData(object data);
}
