using UnityEngine;

/// <summary>
/// 日志工具
/// </summary>
public class Util
{
    public static void Log(string str)
    {
        Debug.Log(str);
    }

    /// <summary>
    /// 打印协议内容
    /// </summary>
    public static void DumpObject(SpObject obj)
    {
        Debug.Log("SpObject: " + obj);
    }
}
