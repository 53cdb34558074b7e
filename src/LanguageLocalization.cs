/*
 * Looks up display text by key from a JSON table, and sprites from a language folder under
 * Resources. The language is Chinese for any Chinese system language and English otherwise.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 多语言：按系统语言（中文，否则英文）取文字和图片
/// </summary>
public static class LanguageLocalization
{
    private static Dictionary<string, string> _dicText;

    private static bool IsChinese
    {
        get
        {
            SystemLanguage lang = Application.systemLanguage;
            return lang == SystemLanguage.Chinese || lang == SystemLanguage.ChineseSimplified
                || lang == SystemLanguage.ChineseTraditional;
        }
    }

    private static string Folder
    {
        get { return IsChinese ? "Chinese" : "English"; }
    }

    /// <summary>
    /// 取当前语言的文字，表中没有时返回 key 本身
    /// </summary>
    public static string GetLanguage(string key)
    {
        // The table is filled once, on the first call, with the language current at that moment;
        // GetSprite checks the system language on every call.
        if (_dicText == null)
        {
            _dicText = new Dictionary<string, string>();
            LanguageData data = ConfigManagerByJson.AnalysisJson<LanguageData>("Config/Language");
            bool isChinese = IsChinese;
            foreach (LanguageNode node in data.LanguageList)
            {
                // Indexer assignment means a duplicate Key keeps its last entry instead of
                // throwing.
                _dicText[node.Key] = isChinese ? node.Chinese : node.English;
            }
        }
        string text;
        if (key != null && _dicText.TryGetValue(key, out text))
        {
            return text;
        }
        // A null key or one absent from the table comes back unchanged, so a missing entry shows
        // its key.
        return key;
    }

    /// <summary>
    /// 取当前语言的图片
    /// </summary>
    public static Sprite GetSprite(string name)
    {
        // For example, name "Title" loads English/Title from Resources on a non-Chinese system.
        return Resources.Load<Sprite>(Folder + "/" + name);
    }

    /// <summary>
    /// 取当前语言的界面图片
    /// </summary>
    public static Sprite GetImg(string name)
    {
        return GetSprite(name);
    }
}

/// <summary>
/// 多语言表（Resources/Config/Language.json）
/// </summary>
[Serializable]
public class LanguageData
{
    public List<LanguageNode> LanguageList;
}

[Serializable]
public class LanguageNode
{
    public string Key;
    public string Chinese;
    public string English;
}
