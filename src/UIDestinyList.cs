/*
 * Popup that lists destiny awards by tab, where the tab index plus one is the award type. Each tab
 * change sets the description and a title sprite named destiny_title_ plus that number, then
 * rebuilds the grid; Refresh reruns the handler and runs on every activation.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UIDestinyList : UIPopBase
{
    /// <summary>
    /// 宣言
    /// </summary>
    public TextMesh Desc;
    /// <summary>
    /// 选项卡
    /// </summary>
    public tk2dUIToggleButtonGroup TabBtn;
    /// <summary>
    /// 标题图片
    /// </summary>
    public tk2dSprite Title;
    /// <summary>
    /// 列表
    /// </summary>
    public GridLayout Grid;

    List<IGridDataHolder> _awardList = new List<IGridDataHolder>();
    protected override void _Awake()
    {
        base._Awake();
        TabBtn.OnChange += TabBtn_OnChange;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        Refresh();
    }

    public override void Dispose()
    {
        base.Dispose();
        _awardList.Clear();
        Grid.Clear();
    }
    void TabBtn_OnChange(tk2dUIToggleButtonGroup obj)
    {
        Desc.text = Regex.Unescape(mySingleton<MyActivityManage>.Instance.DestinyConfig[TabBtn.SelectedIndex + 1].content);
        Title.SetSprite("destiny_title_" + (TabBtn.SelectedIndex + 1).ToString());
        DestinyAwardConfig config = null;
        _awardList.Clear();
        Grid.Clear();
        // Walks the state list, so only awards with both a state entry and a config appear,
        // filtered to the selected type; e.g. tab 0 keeps type 1.
        foreach (KeyValuePair<int, proto.t_destiny_award_state> pair in mySingleton<MyActivityManage>.Instance.DestinyStateList)
        {
            if (mySingleton<MyActivityManage>.Instance.DestinyAwardConfig.TryGetValue(pair.Key, out config))
            {
                if (config.type == (TabBtn.SelectedIndex + 1))
                {
                    _awardList.Add(config);
                }
            }
        }
        Grid.SetData(_awardList, null);
    }

    public void Refresh()
    {
        TabBtn_OnChange(null);
    }
}
