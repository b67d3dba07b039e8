/*
 * Saves objects as JSON files and loads them back, through one shared instance. Init must run
 * first so paths sit under Application.persistentDataPath.
 */
using System.IO;
using UnityEngine;

public class JsonUtil
{
    private string persistentDataPath;
    public static readonly JsonUtil instance = new JsonUtil();
    private JsonUtil() { }

    public void Init()
    {
        persistentDataPath = Application.persistentDataPath;
    }

    public void Save(string pathName, object data)
    {
        string path = JsonPath(pathName);
        string jsonStr = JsonUtility.ToJson(data);
        // StreamWriter replaces any existing file at this path.
        StreamWriter sw = new StreamWriter(path);
        sw.Write(jsonStr);
        sw.Close();
        Debug.Log("保存成功");
    }

    public T Load<T>(string pathName)
    {
        // 读取的流程
        // 确认文件路径
        string path = JsonPath(pathName);
        // 判断文件是否存在
        if (File.Exists(path))
        {
            StreamReader sr = new StreamReader(path);
            // 读取字符串
            string jsonStr = sr.ReadToEnd();
            sr.Close();
            // 把字符串转化为对象类型
            var dataObj = JsonUtility.FromJson<T>(jsonStr);
            Debug.Log("加载成功");
            return dataObj;
        }
        Debug.Log("文件不存在");
        return default(T);
    }

    public bool isFile(string pathName)
    {
        string path = JsonPath(pathName);
        if (File.Exists(path))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Example: pathName "save" gives &lt;persistentDataPath&gt;/Json_save.json.
    /// </summary>
    public string JsonPath(string pathName)
    {
        return persistentDataPath + "/Json_" + pathName + ".json";
    }
}
