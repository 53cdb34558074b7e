/*
 * Loads the list from the SpreadUI JSON config through ConfigManagerByJson the first time
 * SpreadUIList is read. Every later read returns that cached list.
 */
using System.Collections.Generic;

/// <summary>
/// 更多游戏配置（Resources/Config/SpreadUI.json），只读取一次
/// </summary>
public class UIMoreGameConfig : Singleton<UIMoreGameConfig>
{
    private List<SpreadUINode> _spreadUIList;

    public List<SpreadUINode> SpreadUIList
    {
        get
        {
            if (_spreadUIList == null)
            {
                _spreadUIList = ConfigManagerByJson.AnalysisJson<SpreadUIData>("Config/SpreadUI").SpreadUIList;
            }
            return _spreadUIList;
        }
    }
}
