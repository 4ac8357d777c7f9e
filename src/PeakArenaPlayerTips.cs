/*
 * Shows an arena player's avatar, level, name, rank, wins, score, guild and three hero line-ups.
 * Label captions are localized once in _Awake; _SetData fills the values each time and pushes each
 * hero list into its grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class PeakArenaPlayerTips : FloatingTips
{
    public tk2dClippedSprite Head;
    public TextMesh TextLevel;
    public TextMesh TextName;
    public tk2dTextMesh TextRank;
    public TextMesh TextSuccTimes;
    public TextMesh TextScore;
    public GridLayout Heroes1;
    public GridLayout Heroes2;
    public GridLayout Heroes3;
    public TextMesh TextGuild;
    public TextMesh Label_Score;
    public TextMesh Label_Rank;
    public TextMesh Label_Wins;


    protected override void _Awake()
    {
        base._Awake();
        Label_Score.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arenatip_label_score");
        Label_Rank.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arenatip_label_rank");
        Label_Wins.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arenatip_label_wins");
    }


    protected override void _SetData(ITipData value)
    {
        PeakArenaPlayerTipData data = value as PeakArenaPlayerTipData;
        // A null or foreign data type returns early, leaving the previous player's values on
        // screen.
        if (data == null)
        {
            return;
        }
        Head.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + data.avatar);
        TextLevel.text = data.level.ToString();
        TextName.text = data.nick;
        TextRank.text = data.rank.ToString();
        TextSuccTimes.text = data.succ_times.ToString();
        TextScore.text = data.score.ToString();
        TextGuild.text = data.guild_name;
        // Every grid gets SetData followed by ManualUpdate; the three lists are handled the same
        // way and independently of each other.
        Heroes1.SetData(data.heroes1);
        Heroes1.ManualUpdate();

        Heroes2.SetData(data.heroes2);
        Heroes2.ManualUpdate();

        Heroes3.SetData(data.heroes3);
        Heroes3.ManualUpdate();
    }
}

/// <summary>
/// Holder for one player's values; heroes1 to heroes3 are the lists handed to the three grids.
/// </summary>
public class PeakArenaPlayerTipData : ITipData
{
    public int id;
    public string nick;
    public int avatar;
    public int level;
    public int rank;
    public int succ_times;
    public int score;
    public string guild_name;
    public List<IGridDataHolder> heroes1;
    public List<IGridDataHolder> heroes2;
    public List<IGridDataHolder> heroes3;
}
