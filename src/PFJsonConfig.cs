/*
 * Level progress for the physics puzzle, stored as JSON: a list of level and star pairs. Awake
 * picks the file path, using dataPath when IsComputer is set and persistentDataPath otherwise. If
 * no file exists yet, it writes a default one. SetJson reads the whole file, raises one level's
 * stars and writes the file back. LoadJson returns null when the file is absent.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;
using System.Text;

/// <summary>
/// 物理消消乐数据配置
/// </summary>
[System.Serializable]
public class PFJson
{
    //关卡信息
    public List<PFData> PFDatas = new List<PFData>();
}

/// <summary>
/// In the default data, an entry's position in the list equals its Level, starting at 0.
/// </summary>
[System.Serializable]
public class PFData
{
    //关卡
    public int Level;
    //星星
    public int Star;
}

public class PFJsonConfig : Singleton<PFJsonConfig>
{
    public bool IsComputer;

    //存储路径
    string _path;

    private void Awake()
    {
        // _path is set only here, so LoadJson and SetJson depend on Awake having run first.
        if (IsComputer)
        {
            _path = Application.dataPath + "/PFJsonConfig.Json";
        }
        else
        {
            _path = Application.persistentDataPath + "/PFJsonConfig.Json";
        }
        InitJson();
        Debug.Log(LoadJson().PFDatas.Count);
    }

    /// <summary>
    /// 修改Json
    /// </summary>
    public void SetJson(int level, int star)
    {
        PFJson pFJson = LoadJson();
        // level is used directly as a list index. Only a score at least equal to the stored one is
        // written. For a stored 2, a star of 3 saves 3, while a star of 1 writes nothing.
        if (pFJson.PFDatas[level].Star <= star)
        {
            pFJson.PFDatas[level].Star = star;
            SaveJson(pFJson);
        }
    }

    /// <summary>
    /// 加载Json
    /// </summary>
    public PFJson LoadJson()
    {
        if (File.Exists(_path) == false)
        {
            return null;
        }
        return JsonUtility.FromJson<PFJson>(File.ReadAllText(_path));
    }

    /// <summary>
    /// 初始化保存游戏数据
    /// </summary>
    void InitJson()
    {
        if (File.Exists(_path))
            return;
        PFJson pFJson = new PFJson();
        // Creates 15 entries, Level 0 to 14, each starting at 1 star.
        for (int i = 0; i < 15; i++)
        {
            PFData data = new PFData();
            data.Level = i;
            data.Star = 1;
            pFJson.PFDatas.Add(data);
        }
        Debug.Log("初始化数据");
        SaveJson(pFJson);
    }

    /// <summary>
    /// 保存游戏数据
    /// </summary>
    void SaveJson(PFJson pFJson)
    {
        string dataJSon = JsonUtility.ToJson(pFJson);
        //写入文件
        File.WriteAllText(_path, dataJSon, Encoding.UTF8);
        Debug.Log("数据保存成功");
    }
}
