/*
 * Loads a JSON text asset from a Resources path and maps it onto a serializable class with
 * JsonUtility. SpreadUIData and SpreadUINode describe one such shape: a list of entries with name,
 * global name, pack name and sprite fields.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
public static class ConfigManagerByJson
{

    /// <summary>
    /// 解析json
    /// </summary>
    /// <typeparam name="T">json映射对象类型</typeparam>
    /// <param name="jsonPath">文件路径</param>
    /// <returns>对象</returns>
    public static T AnalysisJson<T>(string jsonPath) where T : class
    {
        // A null or empty path only logs a warning and returns null instead of throwing.
        if (string.IsNullOrEmpty(jsonPath))
        {
            Debug.LogWarning("jsonPath IsNullOrEmpty");
            return null;
        }
        T configObj = null;
        try
        {
            // A missing asset makes Resources.Load return null, so reading .text throws. That
            // error and malformed JSON both surface as the single exception below.
            TextAsset jsonTextAsset = Resources.Load<TextAsset>(jsonPath);
            configObj = JsonUtility.FromJson<T>(jsonTextAsset.text);
        }
        catch (Exception)
        {
            throw new Exception("JSon解析出错！ConfigManagerByJson/AnalysisJson");
        }
        return configObj;
    }
}
public class JsonAnalysis
{

}

[Serializable]
public class SpreadUIData
{
    /// <summary>
    /// JsonUtility fills public fields of [Serializable] classes, so the JSON key must match this
    /// field name.
    /// </summary>
    public List<SpreadUINode> SpreadUIList;
}

[Serializable]
public class SpreadUINode
{
    public string Name;
    public string GlobalName;
    public string Packname;
    public string Sprite;
}
