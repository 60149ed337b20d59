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
    /// 打印协议内容：字符串和整数打印其值，表和数组只打印条数（SpObject不提供键的遍历）
    /// </summary>
    public static void DumpObject(SpObject obj)
    {
        if (obj.AsTable() != null)
        {
            Debug.Log("SpObject: " + obj.Count + " items");
        }
        else
        {
            Debug.Log("SpObject: " + (obj.AsString() ?? obj.AsLong().ToString()));
        }
    }
}
