/*
 * Main dungeon map panel, with Normal, Elite and Evil tabs. It shows one chapter view at a time in
 * _current, built through UIFactory. Switching tabs loads that type's current chapter. The side
 * buttons or a swipe move to the neighbouring chapter, with the old view sliding out and the new
 * one sliding in. UpdateDungeonModule picks the chapter to show on activation, preferring a state
 * given by SetQuery. The panel also acts as a tutorial activator and points triggers at the Elite
 * tab or at a map node.
 */
using System;
using System.Collections.Generic;
using Holoville.HOTween;
using UnityEngine;

public class UIDungeons : UIPanelBase, ITutorialActivator, IDungeonModule, ITabbed
{
	public UISwipeDetector SwipeDetector;
	
	public tk2dUIToggleButtonGroup TabButton;
	
	public tk2dBaseSprite BackNormal;
	
	public tk2dBaseSprite BackElite;
	
	public GameObject ButtonElite;
	
	public GameObject ButtonEvil;
	
	public GameObject Prefab_Arrow;
	
	public UIQueryDungeonsHand Prefab_Hand;
	
	private bool _activated = false;
	
	/// <summary>
	/// Slide distance. Left and right positions are minus and plus 905 on x.
	/// </summary>
	private Vector2 Size = new Vector2(905f, 485f);
	
	/// <summary>
	/// Set by SetQuery. It is handed to every new chapter view and takes priority when
	/// UpdateDungeonModule picks a chapter.
	/// </summary>
	private DungeonState _queryState;
	
	public tk2dUIItem[] Masks;
	
	public GameObject Container;
	
	public tk2dUIItem LeftButton;
	
	public tk2dUIItem RightButton;
	
	private Vector3 LeftPosition {
		get {
			return new Vector3(-Size.x, 0f);
		}
	}
	
	private Vector3 RightPosition {
		get {
			return new Vector3(Size.x, 0f);
		}
	}
	
	private DungeonType _type;
	
	private UIDungeonChapter _current;
	
	private UIDungeonChapter GetChapter(LinkedListNode<DungeonChapter> chapter)
	{
		// Builds a fresh view, adds the arrow and hand helpers only if the view lacks them, and
		// places it at the Container origin.
		GameObject chapterObject = UIFactory.Instance.CreateDungeonChapter(chapter.Value);
		UIDungeonChapter view = chapterObject.GetComponent<UIDungeonChapter>();
		if (view.Map.Arrow == null && Prefab_Arrow != null) {
			view.Map.Arrow = (UnityEngine.Object.Instantiate(Prefab_Arrow) as GameObject);
			view.Map.Arrow.transform.parent = view.Map.transform;
			view.Map.Arrow.SetActive(false);
		}
		if (view.Map.Hand == null && Prefab_Hand != null) {
			view.Map.Hand = (UnityEngine.Object.Instantiate(Prefab_Hand) as UIQueryDungeonsHand);
			view.Map.Hand.transform.parent = view.Map.transform;
			view.Map.Hand.transform.localPosition = Vector3.zero;
			view.Map.Hand.gameObject.SetActive(false);
		}
		view.transform.parent = Container.transform;
		view.transform.localPosition = Vector3.zero;
		chapterObject.SetActive(true);
		return view;
	}
	
	protected override void _Awake()
	{
		base._Awake();
		LeftButton.OnClick += new Action(OnLeftClick);
		RightButton.OnClick += new Action(OnRightClick);
		SwipeDetector.OnSwipe += new Action<Vector3>(OnSwipe);
		// OnChange is subscribed only after the first index and backgrounds are set, so this setup
		// does not run OnTabChange.
		TabButton.SelectedIndex = 0;
		if (BackNormal != null) {
			BackNormal.gameObject.SetActive(TabButton.SelectedIndex == 0);
		}
		if (BackElite != null) {
			BackElite.gameObject.SetActive(TabButton.SelectedIndex == 1);
		}
		TabButton.OnChange += new Action<tk2dUIToggleButtonGroup>(OnTabChange);
	}
	
	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}
	
	protected override void _OnActived()
	{
		base._OnActived();
		UpdateDungeonModule();
		mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
		_activated = true;
	}
	
	protected override void _SetShow()
	{
		base._SetShow();
	}
	
	/// <summary>
	/// Syncs the tab and _type without loading a chapter. The tab index is the type minus one,
	/// matching OnTabChange, where index 0 is Normal.
	/// </summary>
	private void SwichDungeonTypeNoEvent(DungeonType type)
	{
		if (_type != type) {
			TabButton.OnChange -= new Action<tk2dUIToggleButtonGroup>(OnTabChange);
			TabButton.SelectedIndex = (int)(type - 1);
			_type = type;
			TabButton.OnChange += new Action<tk2dUIToggleButtonGroup>(OnTabChange);
		}
	}
	
	/// <summary>
	/// Unlike the no-event version, this also loads the type's current chapter. The handler is
	/// detached while the index changes, so OnTabChange does not re-enter.
	/// </summary>
	private void SwitchDungeonType(DungeonType type)
	{
		if (_type != type) {
			_type = type;
			TabButton.OnChange -= new Action<tk2dUIToggleButtonGroup>(OnTabChange);
			TabButton.SelectedIndex = (int)(type - 1);
			TabButton.OnChange += new Action<tk2dUIToggleButtonGroup>(OnTabChange);
			SetToCurrent(type);
		}
	}
	
	private void SetToCurrent(DungeonType type)
	{
		SetChapter(GetCurrentChapter(type));
	}
	
	public void SetChapter(int id, DungeonType type)
	{
		SetChapter(mySingleton<MyDungeonManager>.Instance.GetChapter(id, type));
	}
	
	private void SetChapter(LinkedListNode<DungeonChapter> chapter)
	{
		UIDungeonChapter previous = _current;
		int direction = 0;
		if (_current != null) {
			// Requests are dropped while the current view is still tweening.
			if (!_current.TweenCompleted) {
				return;
			}
			// Moving to the previous chapter slides the old view out right and the new one in from
			// the left. Moving to the next does the mirror. Any other jump removes the old view in
			// place and shows the new one without sliding.
			if (_current.Chapter.Previous == chapter) {
				_current.Remove(RightPosition);
				direction = 1;
			}
			else if (_current.Chapter.Next == chapter) {
				_current.Remove(LeftPosition);
				direction = -1;
			}
			else {
				_current.Remove(_current.transform.localPosition);
			}
			_current = null;
		}
		_current = GetChapter(chapter);
		if (_current != null) {
			_current.SetQuery(_queryState);
			_current.SetChapter(chapter);
			if (previous != null && direction != 0) {
				_current.Show((direction != -1) ? LeftPosition : RightPosition);
			}
			else {
				_current.Show();
			}
		}
		// Right is offered only when a next chapter exists and the last dungeon of this chapter
		// has been played.
		LeftButton.gameObject.SetActive(_current.Chapter.Previous != null);
		RightButton.gameObject.SetActive(_current.Chapter.Next != null && _current.Chapter.Value.Last.Value.dungeonState != null);
	}
	
	public override void Dispose()
	{
		// Only a panel that showed a chapter is reset. It goes to the Normal tab without events,
		// with the normal background opaque and the elite one hidden and transparent.
		if (_current != null) {
			_current.RemoveFromView();
			_current = null;
			SwichDungeonTypeNoEvent(DungeonType.Normal);
			if (BackNormal != null) {
				BackNormal.gameObject.SetActive(true);
				BackNormal.color = Color.white;
			}
			if (BackElite != null) {
				BackElite.gameObject.SetActive(false);
				BackElite.color = new Color(1f, 1f, 1f, 0f);
			}
		}
		mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
		base.Dispose();
		_activated = false;
	}
	
	protected override void _OnDeactived()
	{
		base._OnDeactived();
		mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
	}
	
	private void OnTabChange(tk2dUIToggleButtonGroup tabButton)
	{
		// Pending fades are killed before new ones start, so a quick tab change cannot leave a
		// half-faded background.
		if (BackElite != null) {
			HOTween.Kill(BackElite);
		}
		if (BackNormal != null) {
			HOTween.Kill(BackNormal);
		}
		switch (tabButton.SelectedIndex) {
		case 0:
			if (BackElite != null) {
				// The faded-out background is deactivated only once its fade finishes.
				HOTween.To(BackElite, 0.01f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).OnComplete(delegate() {
					BackElite.gameObject.SetActive(false);
				}));
			}
			if (BackNormal != null) {
				BackNormal.gameObject.SetActive(true);
				HOTween.To(BackNormal, 0.01f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)));
			}
			SwitchDungeonType(DungeonType.Normal);
			break;
		case 1:
			if (BackElite != null) {
				BackElite.gameObject.SetActive(true);
				HOTween.To(BackElite, 0.01f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 1f)));
			}
			if (BackNormal != null) {
				HOTween.To(BackNormal, 0.01f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f)).OnComplete(delegate() {
					BackNormal.gameObject.SetActive(false);
				}));
			}
			SwitchDungeonType(DungeonType.Elite);
			break;
		// The Evil tab leaves both backgrounds as they are.
		case 2:
			SwitchDungeonType(DungeonType.Evil);
			break;
		}
	}
	
	private void OnSwipe(Vector3 swipe)
	{
		// Swipes need more than 15 units of x. A right swipe goes to the previous chapter and a
		// left swipe to the next.
		if (swipe.x > 15f) {
			OnLeftClick();
		}
		else if (swipe.x < -15f) {
			OnRightClick();
		}
	}
	
	private void OnLeftClick()
	{
		if (LeftButton.gameObject.activeInHierarchy) {
			SetChapter(_current.Chapter.Previous);
		}
	}
	
	private void OnRightClick()
	{
		if (RightButton.gameObject.activeInHierarchy) {
			// The next chapter is refused with a message while the player is below its Level_Min.
			if (_current.Chapter.Next.Value.Level_Min > mySingleton<PlayerInfo>.Instance.level) {
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("dungeonchapter_levelmsg"), _current.Chapter.Next.Value.Level_Min));
			}
			else {
				SetChapter(_current.Chapter.Next);
			}
		}
	}
	
	public void UpdateDungeonModule()
	{
		if (_type == DungeonType.None) {
			return;
		}
		ButtonElite.SetActive(GetCurrentChapter(DungeonType.Elite) != null);
		ButtonEvil.SetActive(GetCurrentChapter(DungeonType.Evil) != null);
		LinkedListNode<DungeonChapter> currentChapter = GetCurrentChapter(_type);
		// A new chapter is chosen when there is no view, or before first activation when the shown
		// chapter is one behind the current one or of another type. Otherwise the same chapter is
		// rebuilt to refresh it.
		if (_current == null || (!_activated && (_current.Chapter == currentChapter.Previous || _current.Chapter.Value.Type != _type))) {
			if (_queryState != null) {
				SetChapter(_queryState.Chapter);
			}
			else {
				SetChapter(currentChapter);
			}
		}
		else {
			SetChapter(_current.Chapter);
		}
	}
	
	/// <summary>
	/// Uses the next dungeon of the type, or the current one when there is no next. It steps back
	/// one chapter if that chapter's Level_Min is above the player's level, so the result is null
	/// when there is no previous chapter.
	/// </summary>
	public LinkedListNode<DungeonChapter> GetCurrentChapter(DungeonType type)
	{
		LinkedListNode<DungeonChapter> chapter;
		LinkedListNode<DungeonState> dungeon = mySingleton<MyDungeonManager>.Instance.GetDungeonNext(type);
		if (dungeon == null) {
			dungeon = mySingleton<MyDungeonManager>.Instance.GetDungeonCurrent(type);
		}
		chapter = dungeon.Value.Chapter;
		if (chapter.Value.Level_Min > mySingleton<PlayerInfo>.Instance.level) {
			chapter = chapter.Previous;
		}
		return chapter;
	}
	
	public TutorialActivatorID ActivatorID {
		get {
			return TutorialActivatorID.Dungeons;
		}
	}
	
	public bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e)
	{
		// A feature-enabled event points the trigger at the second tab, Elite.
		if (e.Type == TutorialEventType.FeatureEnabled) {
			TutorialTrigger_UI eliteTrigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
			eliteTrigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
			eliteTrigger.UIItem = TabButton.ToggleBtns[1].uiItem;
			mySingleton<MyTutorialManager>.Instance.RegisterTrigger(eliteTrigger);
			return true;
		}
		TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>(TutorialTriggerType.UI);
		trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig(config.items[0]);
		UIDungeonChapterNode_Base node = null;
		using (List<UIDungeonChapterNode_Base>.Enumerator enumerator = _current.Map.Nodes.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				// Otherwise the trigger's param is matched against dungeon ids on the shown map.
				if (enumerator.Current.Data.Value.dungeonConfig.id == trigger.TriggerConfig.param) {
					node = enumerator.Current;
					break;
				}
			}
		}
		// With no matching node, the tutorial check is retried after a delay and the trigger is
		// not registered.
		if (node == null) {
			mySingleton<MyTutorialManager>.Instance.DelayRefresh(10);
			return false;
		}
		trigger.UIItem = node.UIItem;
		mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
		return true;
	}
	
	public void DeactiveTutorialUI()
	{
	}
	
	public void SetTab(int index)
	{
		SwitchDungeonType((DungeonType)(index + 1));
	}
	
	public void SetQuery(DungeonState state)
	{
		// The query is stored first so that the chapter views built below receive it.
		_queryState = state;
		SwitchDungeonType(state.Chapter.Value.Type);
		SetChapter(_queryState.Chapter);
	}
}
