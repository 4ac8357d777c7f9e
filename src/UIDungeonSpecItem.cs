/*
 * Tile for a weekday material chapter. Awake resolves the chapter and fills the drop grid. Refresh
 * runs on enable, on the material panel's activation and when the cooldown timer ends. It greys
 * the tile on days the chapter is closed and restarts the countdown. Clicks open the difficulty
 * popup only on open days.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDungeonSpecItem : MonoBehaviour
{
	public DungeonType Type;
	
	public int ChapterID;
	
	public tk2dUIItem UIItem;
	
	public tk2dSprite Image;
	
	public UITimerCounter Timer;
	
	public GridLayout Drops;
	
	private LinkedListNode<DungeonChapter> _dungeonChapter;
	
	private void Awake()
	{
		_dungeonChapter = mySingleton<MyDungeonManager>.Instance.GetChapter(ChapterID, Type);
		UIItem.OnClick += new Action(OnItemClick);
		List<IGridDataHolder> goods = new List<IGridDataHolder>();
		HashSet<int> seen = new HashSet<int>();
		// Collects at most three distinct positive drop ids, across the chapter's difficulties in
		// list order.
		for (LinkedListNode<DungeonState> node = _dungeonChapter.Value.First; node != null && node.Value.Chapter == _dungeonChapter; node = node.Next) {
			int[] drops = node.Value.dungeonConfig.drops;
			foreach (int id in drops) {
				// HashSet.Add returns false for an id already taken, so duplicates are skipped.
				if (id > 0 && seen.Add(id)) {
					goods.Add(MyGoodsManager.Instance.GetGoodsConfig(id));
				}
				// The inner break stops this dungeon's drops, and the outer check stops the walk.
				if (goods.Count >= 3) {
					break;
				}
			}
			if (goods.Count >= 3) {
				break;
			}
		}
		Drops.SetData(goods, null);
	}
	
	private void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		DungeonState dungeonState = null;
		if (_dungeonChapter != null && (dungeonState = _dungeonChapter.Value.First.Value) != null) {
			DateTime dateTime = GameUtility.GetDateTime(ServerTime.Time);
			// DayOfWeek gives Sunday as 0. Mapping it to 7 makes open_week hold 1 to 7 for Monday
			// to Sunday.
			int dayOfWeek = (int)dateTime.DayOfWeek;
			if (dayOfWeek == 0) {
				dayOfWeek = 7;
			}
			SetAvailable(Array.IndexOf(dungeonState.dungeonConfig.open_week, dayOfWeek) >= 0);
		}
		else {
			SetAvailable(false);
		}
		SetCooldown();
	}
	
	private void SetCooldown()
	{
		int steps = 0;
		int maxSteps = 100;
		LinkedListNode<DungeonState> latest = null;
		LinkedListNode<DungeonState> node = _dungeonChapter.Value.First;
		while (steps++ < maxSteps && node != null && node.Value.Chapter == _dungeonChapter) {
			if (node.Value.dungeonState != null) {
				// Keeps the played difficulty with the greatest last_finish_time, since only the
				// latest finish drives the cooldown.
				if (latest == null || latest.Value.dungeonState == null || latest.Value.dungeonState.last_finish_time < node.Value.dungeonState.last_finish_time) {
					latest = node;
				}
			}
			node = node.Next;
		}
		node = _dungeonChapter.Value.First;
		int timesLeft = node.Value.dungeonConfig.times;
		int seconds = 0;
		if (latest != null && latest.Value.dungeonState != null) {
			timesLeft -= latest.Value.dungeonState.times;
			// Example: finished at 1000 with cd 600 and server time 1300 gives 300 seconds left.
			// Zero or less hides the timer.
			seconds = latest.Value.dungeonState.last_finish_time + latest.Value.dungeonConfig.cd - ServerTime.Time;
		}
		if (seconds > 0) {
			Timer.gameObject.SetActive(true);
			Timer.StartCountDown(seconds, 0, OnTimerDown, null);
		}
		else {
			Timer.Stop();
			Timer.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// When the countdown ends, Refresh runs again and hides the timer.
	/// </summary>
	private void OnTimerDown(object obj)
	{
		Refresh();
	}
	
	private void SetAvailable(bool value)
	{
		if (value) {
			// Full saturation and value show the tile normally. Saturation 0 with value 0.6 shows
			// it grey and dimmed.
			Image.renderer.material.SetFloat("_Sat", 1f);
			Image.renderer.material.SetFloat("_Val", 1f);
		}
		else {
			Image.renderer.material.SetFloat("_Sat", 0f);
			Image.renderer.material.SetFloat("_Val", 0.6f);
		}
	}
	
	private void OnItemClick()
	{
		DungeonState dungeonState = null;
		if (_dungeonChapter != null && (dungeonState = _dungeonChapter.Value.First.Value) != null) {
			DateTime dateTime = GameUtility.GetDateTime(ServerTime.Time);
			int dayOfWeek = (int)dateTime.DayOfWeek;
			if (dayOfWeek == 0) {
				dayOfWeek = 7;
			}
			if (Array.IndexOf(dungeonState.dungeonConfig.open_week, dayOfWeek) >= 0) {
				UIDungeonNewDifficulty popup = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_DungeonNewDifficulty) as UIDungeonNewDifficulty;
				popup.SetChapter(_dungeonChapter);
			}
		}
	}
}
