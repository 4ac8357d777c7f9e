/*
 * Shows one chapter's difficulties in a popup, with the attempts left across them. SetChapter
 * stores the chapter, and nothing is rebuilt while it is null. On activation, the chapter's
 * dungeons are walked from its first node and added to the grid. Each played difficulty's attempts
 * are subtracted from the first dungeon's allowance. The close button and both side masks all
 * close the popup.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class UIDungeonNewDifficulty : UIPopBase
{
	private readonly List<IGridDataHolder> _listData = new List<IGridDataHolder>();
	
	public GridLayout Content;
	
	public tk2dUIItem ButtonClose;
	
	public tk2dUIItem LeftMask;
	
	public tk2dUIItem RightMask;
	
	public TextMesh Desc;
	
	public TextMesh Title;
	
	private LinkedListNode<DungeonChapter> _chapter;
	
	protected override void _Awake()
	{
		ButtonClose.OnClick += new Action(Close);
		LeftMask.OnClick += new Action(Close);
		RightMask.OnClick += new Action(Close);
		Title.text = mySingleton<MyLanguageManager>.Instance.GetSysText("dungeon_difficulity_title");
	}
	
	protected override void _OnActived()
	{
		if (_chapter != null) {
			_listData.Clear();
			int steps = 0;
			// Caps the walk at 100 nodes, whatever the list holds.
			int maxSteps = 100;
			LinkedListNode<DungeonState> played = null;
			LinkedListNode<DungeonState> node = _chapter.Value.First;
			// Example: an allowance of 5 with played difficulties of 2 and 1 attempts leaves 2.
			int timesLeft = node.Value.dungeonConfig.times;
			// The list goes on past this chapter, so the walk stops at the first node that belongs
			// to another chapter.
			while (steps++ < maxSteps && node != null && node.Value.Chapter == _chapter) {
				_listData.Add(node.Value);
				if (node.Value.dungeonState != null) {
					played = node;
					if (played != null && played.Value.dungeonState != null) {
						timesLeft -= played.Value.dungeonState.times;
					}
				}
				node = node.Next;
			}
			node = _chapter.Value.First;
			Content.SetData(_listData, null);
			// Scrolls back to the top on every activation.
			Content.ScrollableArea.Value = 0f;
			Desc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("dungeonentry_timesleft"), timesLeft, _chapter.Value.First.Value.dungeonConfig.times);
		}
	}
	
	public void SetChapter(LinkedListNode<DungeonChapter> chapter)
	{
		_chapter = chapter;
	}
}
