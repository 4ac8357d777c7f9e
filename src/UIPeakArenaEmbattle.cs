/*
 * Lets the player pick hero line-ups for a sequence of peak arena battle types, one left-tab page
 * per type, from a hero grid that can be filtered by row. SetEmbattle receives the types and a
 * callback, seeds one saved formation per type and loads the first page. Switching the left tab
 * first saves the shown line-up through Execute, and refuses the switch if the line-up is empty.
 * Picked heroes are cloned from the grid template into bucket slots and sorted by config seq. A
 * dirty flag makes Update redraw the grid, the slot positions and the summed force, and choose
 * whether Start, OK or Next shows. Once the last page is confirmed the callback gets every
 * line-up; closing without that asks the peak arena controller for fresh info.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIPeakArenaEmbattle : UIPanelBase, ITutorialActivator
{
	/// <summary>
	/// Points at the most recently enabled instance; it is assigned in _OnEnable.
	/// </summary>
	public static UIPeakArenaEmbattle Current;
	
	public tk2dUIToggleButtonGroup TabGroup;
	public tk2dUIToggleButtonGroup LeftGroup;
	public tk2dUIItem StartButton;
	public tk2dUIItem OKButton;
	public tk2dUIItem NextButton;
	public GridLayout Content;
	public GameObject HeroContainer;
	public Transform[] BucketPosition;
	public tk2dSprite[]        BucketHalos;
	public TextMesh Score;

	public TextMesh Label_Score;
	public TextMesh Label_OK;
	/// <summary>
	/// Last line-up built by Execute, padded with zeros up to the number of bucket slots.
	/// </summary>
	int[] _HeroIdList;
	BattleType[] _battleTypes;
	/// <summary>
	/// One hero-id array for each entry of _battleTypes, in the same order; this is the array
	/// handed to the callback.
	/// </summary>
	int[][] _result;

    /// <summary>
    /// Every hero the manager owns, rebuilt and sorted in _OnEnable; the grid is given a filtered
    /// copy.
    /// </summary>
    List<IGridDataHolder> _HeroList = new List<IGridDataHolder>();
    /// <summary>
    /// Clones standing in the formation slots, kept sorted by config seq so that entry i sits at
    /// BucketPosition[i].
    /// </summary>
    List<UIEmbattleHero> _BucketHeroes = new List<UIEmbattleHero>();

	EmbattleCallback _Callback;

    /// <summary>
    /// Dirty flag polled by Update; it starts true so the first frame draws.
    /// </summary>
    bool _Change = true;
	bool _countIncludeBattled;

    protected override void _Awake()
    {
        base._Awake();
		TabGroup.OnChange += OnTabChange;
		StartButton.OnClick += OnStartButtonClick;
		OKButton.OnClick += OnStartButtonClick;
		NextButton.OnClick+= OnNextClick;
		// Grid refresh is driven by Update through _Change rather than by the grid itself.
		Content.AutoUpdate = false;
		Score.text = string.Empty;
		Label_Score.text =  mySingleton<MyLanguageManager>.Instance.GetSysText("system_label_score");
		Label_OK.text = mySingleton<MyLanguageManager>.Instance.GetSysText("system_ok");
	}

	void OnNextClick()
	{
		// Clamped to the last battle type because GetBattleType only maps left-tab indices of
		// _battleTypes.
		LeftGroup.SelectedIndex = Mathf.Min(_battleTypes.Length - 1, LeftGroup.SelectedIndex + 1);
	}
	
	/// <summary>
	/// Left-tab index whose line-up the bucket shows. SelectedIndex has already moved by the time
	/// OnLeftTabChange runs, so Execute saves to this index instead.
	/// </summary>
	int lastIndex = 0;
	void OnLeftTabChange(tk2dUIToggleButtonGroup obj)
	{
		// Saves the line-up still on screen to the previous page; an empty bucket shows a hint and
		// the tab snaps back.
		if(!Execute(false))
		{
			obj.SelectedIndex = lastIndex;
			return;
		}
		lastIndex = obj.SelectedIndex;
		// The bucket is cleared before loading, or the new page's heroes would be added on top of
		// the old ones and be blocked by the slot limit.
		RemoveAllBucketHeroes();
		ApplyFormation( mySingleton<MyHeroManager>.Instance.GetFormation(BattleType) );
		_Change = true;
	}
	
	protected override void _OnMaskClick()
	{
		base._OnMaskClick();
		Close();
	}
    protected override void _OnEnable()
    {
        base._OnEnable();
        Current = this;

        // Rebuilt from the manager on each enable, so newly gained heroes and level changes are
        // picked up.
        _HeroList.Clear();
        foreach (HeroInfo info in mySingleton<MyHeroManager>.Instance.HeroMap.Values)
            _HeroList.Add(info);
        // Higher level comes first, ties go by ascending config id: levels 30 and 25 put the 30
        // first; two level-30 heroes with ids 5 and 9 put 5 first.
        _HeroList.Sort(delegate(IGridDataHolder x, IGridDataHolder y)
						{
			                HeroInfo xinfo = x as HeroInfo;
		                    HeroInfo yinfo = y as HeroInfo;
							int result = yinfo.heroData.level - xinfo.heroData.level;
							if(result == 0)
			                	result = xinfo.heroConfig.id - yinfo.heroConfig.id;
							return result;
			            }
			        );
		
		OnTabChange();
    }
    protected override void _OnDisable()
    {
        base._OnDisable();
        RemoveAllBucketHeroes();
        _HeroList.Clear();
		// Back to the unfiltered tab for the next opening.
		TabGroup.SelectedIndex = 0;
		_Change = true;
    }
    protected override void _OnActived()
    {
        base._OnActived();
		// The reset happens before subscribing, so it does not pass through OnLeftTabChange and
		// save a line-up.
		LeftGroup.SelectedIndex = 0;
		lastIndex = 0;
		LeftGroup.OnChange += OnLeftTabChange;
		mySingleton<MyTutorialManager>.Instance.RegisterTutorialUI(this);
    }
	
    protected override void _OnDeactived()
    {
        base._OnDeactived();
		// Unsubscribed first so the reset below does not run the save step.
		LeftGroup.OnChange -= OnLeftTabChange;
		mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
		lastIndex = 0;
		LeftGroup.SelectedIndex = 0;
    }
	bool excuted = false;
    public override void Dispose ()
    {
        base.Dispose ();
		LeftGroup.OnChange -= OnLeftTabChange;
		mySingleton<MyTutorialManager>.Instance.UnregisterTutorialUI(this);
		lastIndex = 0;
		LeftGroup.SelectedIndex = 0;
		// excuted is set only when the callback fires; otherwise the panel closed without
		// confirming, and the controller is asked for the peak arena info again.
		if(!excuted)
			mySingleton<MyNetManager>.Instance.peakArenaController.GetInfo();
    }

    void Update()
    {
        if (_Change)
        {
            _Change = false;

            // Redraws once per change: grid, slot positions and force total, then the button:
            // Start on Attack_3, OK on Defend_3, Next on every other page.
            Content.Refresh();
			LayoutBucketHeroes();
			
			if (BattleType == BattleType.PeakArena_Attack_3)
			{
				this.StartButton.gameObject.SetActive (true);
				this.NextButton.gameObject.SetActive (false);
				this.OKButton.gameObject.SetActive (false);
			}else if(BattleType == BattleType.PeakArena_Defend_3)
			{
				this.StartButton.gameObject.SetActive (false);
				this.NextButton.gameObject.SetActive (false);
				this.OKButton.gameObject.SetActive (true);
			}else{
				this.StartButton.gameObject.SetActive (false);
				this.NextButton.gameObject.SetActive (true);
				this.OKButton.gameObject.SetActive (false);
			}
        }
    }
    void OnTabChange(tk2dUIToggleButtonGroup tab = null)
    {
        List<IGridDataHolder> filterResult = _HeroList.FindAll(DataFilter);
        Content.SetData(filterResult, null);
        _Change = true;
    }
    void _OnListHeroClick(UIEmbattleHero heroItem)
    {
		// A hero with no attribute record for this battle type counts as fit; one with a record
		// needs hp above zero.
		proto.p_hero_attr attr = mySingleton<MyHeroManager>.Instance.GetHeroAttr(BattleType, heroItem.HeroInfo.id);
		if(attr == null || attr.hp > 0)
			AddBucketHero(heroItem);
    }
    void _OnBucketHeroClick(UIEmbattleHero heroItem)
    {
        RemoveBucketHero(heroItem);
    }
    void OnStartButtonClick()
    {
		Execute(true);
    }
	bool Execute(bool callback)
	{
		// Rejects an empty line-up with a hint; OnLeftTabChange relies on this false result to
		// undo the tab switch.
		if(_BucketHeroes.Count <= 0)
		{
			mySingleton<MyUIManager>.Instance.UI_TextTint.Show ( mySingleton<MyLanguageManager>.Instance.GetSysText("embattle_select_tint"));
			return false;
        }

        // Ids fill the first slots and zeros fill the rest: five slots and heroes 11, 12, 13 give
        // [11, 12, 13, 0, 0].
        int maxCount = BucketPosition.Length;
        _HeroIdList = new int[maxCount];
        int index = 0;
        foreach (UIEmbattleHero hero in _BucketHeroes)
        {
            _HeroIdList[index++] = hero.HeroInfo.id;
        }
        for (; index < maxCount; index++)
        {
            _HeroIdList[index] = 0;
        }
		// Saved under the type at lastIndex, which is still the page being edited while the left
		// tab is changing.
		mySingleton<MyHeroManager>.Instance.SetHeroFormation(GetBattleType(lastIndex), _HeroIdList);
		// The new array replaces this page's entry in _result, so the callback receives the latest
		// line-up of each page.
		int slot = Array.IndexOf(_battleTypes, GetBattleType(lastIndex));
		if(slot >= 0)
			_result[slot] = _HeroIdList;
		
        // Fires only when saving the last page: with three types only slot 2 passes, so Start
        // pressed on an earlier page just saves.
        if (callback && (_Callback != null && slot >= _result.Length - 1))
		{
			excuted = true;
			_Callback(_result);
		}
		return true;
	}
    
    bool DataFilter(IGridDataHolder data)
    {
        HeroInfo info = data as HeroInfo;
                                
        // Tab 0 keeps every hero; any other tab keeps heroes whose config row equals the tab
        // index.
        if(TabGroup.SelectedIndex == 0
		    || info.heroConfig.row == TabGroup.SelectedIndex)
            return true;
		
        return false;
    }
	

    void ShowHalo()
    {
    }
	
	
	/// <summary>
	/// A hero counts as taken if another page's saved formation holds its heroData.id, or if the
	/// current bucket holds a clone with the same id; this keeps one hero off two pages at once.
	/// </summary>
	public bool BucketHeroExists(HeroInfo info)
	{
		BattleType type = BattleType;
		foreach(BattleType t in _battleTypes)
		{
			if(t == type)
				continue;
			int[] ids = mySingleton<MyHeroManager>.Instance.GetFormation(t);
			if( Array.IndexOf(ids, info.heroData.id) >= 0 )
				return true;
		}
		foreach( UIEmbattleHero hero in _BucketHeroes)
		{
			if(hero.HeroInfo.id == info.id)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// With no index, an out-of-range left selection is reset to 0 and the first type is returned.
	/// An index inside _battleTypes picks that entry, and any other index falls back to the current
	/// selection.
	/// </summary>
	BattleType GetBattleType(int index = -1)
	{
		if(index < 0)
		{
			if(LeftGroup.SelectedIndex < 0 ||  LeftGroup.SelectedIndex >= _battleTypes.Length)
			{
				LeftGroup.SelectedIndex = 0;
				return _battleTypes[0];
			}
		}
		if(index >= 0 && index < _battleTypes.Length)
			 return _battleTypes[index];
		return _battleTypes[LeftGroup.SelectedIndex];
	}
	
    void AddBucketHero(UIEmbattleHero hero)
    {
		// Refuses heroes already placed, and any hero once every slot is filled.
		if(BucketHeroExists(hero.HeroInfo))
			return;
        if (_BucketHeroes.Count >= BucketPosition.Length)
            return;

        // The bucket holds a fresh clone of the grid template, so the grid's own item stays in the
        // list.
        UIEmbattleHero added = UnityEngine.Object.Instantiate(Content.Template) as UIEmbattleHero;
			
        added.SetData(hero.HeroInfo);
        added.IsBucketHero = true;

        _BucketHeroes.Add(added);
        // Sorting by seq after each add decides which slot each hero takes.
        _BucketHeroes.Sort(BucketHeroComparar);

        _Change = true;
    }
    
	/// <summary>
	/// Same checks as the overload above, but taking a HeroInfo directly so ApplyFormation can fill
	/// the bucket without grid items.
	/// </summary>
	void AddBucketHero(HeroInfo hero)
    {
		if(BucketHeroExists(hero))
			return;
        if (_BucketHeroes.Count >= BucketPosition.Length)
            return;

        UIEmbattleHero added = UnityEngine.Object.Instantiate(Content.Template) as UIEmbattleHero;
			
        added.SetData(hero);
        added.IsBucketHero = true;

        _BucketHeroes.Add(added);
        _BucketHeroes.Sort(BucketHeroComparar);

        _Change = true;
    }

    void RemoveBucketHero(UIEmbattleHero hero)
    {
        // Only clones owned by the bucket are destroyed; layout and force total are redone at
        // once, and again by Update through _Change.
        if (_BucketHeroes.Contains(hero))
        {
            _BucketHeroes.Remove(hero);
            UnityEngine.Object.Destroy(hero.gameObject);
            LayoutBucketHeroes();
        }

        _Change = true;
    }

    void RemoveAllBucketHeroes()
    {
        // Does not set _Change; callers that need a redraw set it themselves.
        foreach (UIEmbattleHero hero in _BucketHeroes)
        {
            UnityEngine.Object.Destroy(hero.gameObject);
        }
        _BucketHeroes.Clear();
    }

    int BucketHeroComparar(UIEmbattleHero herox, UIEmbattleHero heroy)
    {
        // Ascending seq, using the difference of the two ints as the comparison result.
        return herox.HeroInfo.heroConfig.seq - heroy.HeroInfo.heroConfig.seq;
    }

    /// <summary>
    /// Parents each clone under HeroContainer at its slot and shows the summed battle_force: forces
    /// 1200 and 800 show 2000.
    /// </summary>
    void LayoutBucketHeroes()
    {
        int count = _BucketHeroes.Count;
        int force = 0;
        for (int i = 0; i < count; i++)
        {
            UIEmbattleHero hero = _BucketHeroes[i];
            Vector3 pos = BucketPosition[i].position;
            hero.transform.parent = HeroContainer.transform;
            hero.transform.position = pos;
            force += hero.HeroInfo.heroData.battle_force;
        }
        Score.text = force.ToString();
    }
	void ApplyFormation(int[] heroes)
    {
		// Walks _HeroList so only owned heroes are placed; the add checks skip duplicates and stop
		// at the slot count, and the seq sort decides the slots.
		foreach (HeroInfo info in _HeroList)
        {
            int index = Array.IndexOf(heroes, info.id);
            if (index >= 0)
            {
                AddBucketHero(info);  
            }

        }
		
		// Sets the buttons at once, as Update does, so they match the page before the next frame.
		if (BattleType == BattleType.PeakArena_Attack_3)
		{
			this.StartButton.gameObject.SetActive (true);
			this.NextButton.gameObject.SetActive (false);
			this.OKButton.gameObject.SetActive (false);
		}else if(BattleType == BattleType.PeakArena_Defend_3)
		{
			this.StartButton.gameObject.SetActive (false);
			this.NextButton.gameObject.SetActive (false);
			this.OKButton.gameObject.SetActive (true);
		}else{
			this.StartButton.gameObject.SetActive (false);
			this.NextButton.gameObject.SetActive (true);
			this.OKButton.gameObject.SetActive (false);
		}
    }
	/// <summary>
	/// Type of the current left-tab page, through GetBattleType with no index.
	/// </summary>
	public BattleType BattleType {
		get {
			return GetBattleType();
		}
	}
	
	int HERO_COUNT = 0;
	public void SetEmbattle(BattleType[] types, EmbattleCallback callback)
	{
		// One line-up for each of the at most three types, each starting as that type's saved
		// formation.
		_result = new int[types.Length][];
		_battleTypes = types;
		lastIndex = 0;
		for(int i = 0; i < types.Length; i++)
		{
			_result[i] = mySingleton<MyHeroManager>.Instance.GetFormation( types[i] );
		}
		_Callback = callback;
		_Change = true;
		excuted = false;
		// Loads page 0 into the bucket; lastIndex was reset above, so the next Execute saves to
		// the same page.
		ApplyFormation( mySingleton<MyHeroManager>.Instance.GetFormation( GetBattleType(0) ));
	}
	
	#region ITutorialActivator
	public TutorialActivatorID ActivatorID {
		get {
			return TutorialActivatorID.Embattle;
		}
	}
	
	/// <summary>
	/// For the first three grid items, registers a UI tutorial trigger on each hero not yet placed
	/// whose step is unfinished, taking step ids from config.items in order; the fourth step points
	/// at StartButton. config.items is read at indices 0 to 3.
	/// </summary>
	public bool ActiveTutorialUI (TutorialConfig config, TutorialEvent e)
	{
		int index = 0;
		if(!mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger( config.items[index] ) )
		{
			UIEmbattleHero heroItem = Content.Items[index] as UIEmbattleHero;
			if(!BucketHeroExists(heroItem.HeroInfo))
			{
				TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>( TutorialTriggerType.UI );
				trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig( config.items[index] );
				trigger.UIItem = heroItem.UIItem;
				mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
			}
		}
		 
		index++;
		if( Content.Items.Count > index && !mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger( config.items[index] ) )
		{
			UIEmbattleHero heroItem = Content.Items[index] as UIEmbattleHero;
			if(!BucketHeroExists(heroItem.HeroInfo))
			{
				TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>( TutorialTriggerType.UI );
				trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig( config.items[index] );
				trigger.UIItem = heroItem.UIItem;
				mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
			}
		}
		
		index++;
		if( Content.Items.Count > index && !mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger( config.items[index] ) )
		{
			UIEmbattleHero heroItem = Content.Items[index] as UIEmbattleHero;
			if(!BucketHeroExists(heroItem.HeroInfo))
			{
				TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>( TutorialTriggerType.UI );
				trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig( config.items[index] );
				trigger.UIItem = heroItem.UIItem;
				mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
			}
		}
		
		index++;
		if( !mySingleton<MyTutorialManager>.Instance.IsFinishedTrigger( config.items[index] ) )
		{
			TutorialTrigger_UI trigger = mySingleton<MyTutorialManager>.Instance.CreateTrigger<TutorialTrigger_UI>( TutorialTriggerType.UI );
			trigger.TriggerConfig = mySingleton<MyTutorialManager>.Instance.GetTutorialTriggerConfig( config.items[index] );
			trigger.UIItem = StartButton;
			mySingleton<MyTutorialManager>.Instance.RegisterTrigger(trigger);
		}
		return true;
	}
	
	public void DeactiveTutorialUI ()
	{
	}
	#endregion
	#region delegate
	/// <summary>
	/// Receives _result: one hero-id array per battle type, in the order given to SetEmbattle.
	/// </summary>
	public delegate void EmbattleCallback(int[][] heroes);
	#endregion
}
