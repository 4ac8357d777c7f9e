/*
 * Map button for one chapter. A click opens the difficulty popup for that chapter, but only when
 * the chapter exists and its first dungeon state is not null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIDungeonNewItem : MonoBehaviour
{
	public int cid;
	
	public DungeonType Type;
	
	public tk2dUIItem UIItem;
	
	public tk2dSprite Image;
	
	private LinkedListNode<DungeonChapter> _dungeonChapter;
	
	private void Awake()
	{
		// The chapter is resolved once here, so later changes to cid or Type have no effect.
		_dungeonChapter = mySingleton<MyDungeonManager>.Instance.GetChapter(cid, Type);
		UIItem.OnClick += new Action(OnItemClick);
	}
	
	private void OnItemClick()
	{
		DungeonState dungeonState = null;
		if (_dungeonChapter != null && (dungeonState = _dungeonChapter.Value.First.Value) != null) {
			UIDungeonNewDifficulty popup = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_DungeonNewDifficulty) as UIDungeonNewDifficulty;
			popup.SetChapter(_dungeonChapter);
		}
	}
}
