/*
 * Plain classes whose lowercase property names match the keys of the JSON they are filled from, so
 * Newtonsoft maps them by name; WebVisitor is filled by ViewLoading from its web response.
 */
using UnityEngine;

public class WX_Data
{
    public string access_token {get; set; }
    public int expires_in { get; set; }
    public string refresh_token { get; set; }
    public string openid{ get; set; }
    public string scope{ get; set; }
    public string unionid{ get; set; }
}

/// <summary>
/// Same token fields as WX_Data, without unionid.
/// </summary>
public class WX_RefreshData
{
    public string access_token { get; set; }
    public int expires_in { get; set; }
    public string refresh_token { get; set; }
    public string openid{ get; set; }
    public string scope{ get; set; }
}
public class WX_Code
{
    public int errcode { get; set; }
    public string errmsg { get; set; }
}
public class WX_UserInfo
{
    public string openid { get; set; }
    public string nickname {get;set; }
    public int sex {get;set; }
    public string province { get; set; }
    public string city { get; set; }
    public string country { get; set; }
    public string headimgurl { get; set; }
    public string[] privilege { get; set; }
    public string unionid { get; set; }
}
/// <summary>
/// Wraps a Req_txDataInfo in data next to errno and errmsg.
/// </summary>
public class Req_txData
{
    public int errno { get; set; }
    public string errmsg { get; set; }
    public  Req_txDataInfo data { get; set; }
}

public class Req_txDataInfo
{
    public int status { get; set; }
    public string msg { get; set; }
    public int n { get; set; }
}
/// <summary>
/// ViewLoading reads only status from it.
/// </summary>
public class WebVisitor
{
	public int status { get; set; }
}
