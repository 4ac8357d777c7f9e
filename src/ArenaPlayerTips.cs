/*
 * Fills a floating tip with one arena player's details: _SetData takes an ArenaPlayerTipData,
 * writes its level, name, rank, wins, score and guild into the text meshes, picks the head sprite
 * by avatar id, and hands the heroes list to the Heroes grid.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArenaPlayerTips : FloatingTips
{
	public tk2dClippedSprite Head;
	public TextMesh TextLevel;
	public TextMesh TextName;
	public tk2dTextMesh TextRank;
	public TextMesh TextSuccTimes;
	public TextMesh TextScore;
	public TextMesh TextGuild;
	public GridLayout Heroes;

	protected override void _SetData(ITipData value)
	{
		ArenaPlayerTipData data = value as ArenaPlayerTipData;
		// Any other kind of tip data leaves every field showing what it showed before.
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
		Heroes.SetData(data.heroes);
		// Lays the grid out now rather than waiting for the grid's own LateUpdate.
		Heroes.ManualUpdate();
	}
}

public class ArenaPlayerTipData : ITipData
{
	public int id;
	public string nick;
	public int avatar;
	public int level;
	public int rank;
	public int succ_times;
	public int score;
	public string guild_name;
	public List<IGridDataHolder> heroes;
}
