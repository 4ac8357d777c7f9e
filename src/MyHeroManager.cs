/*
 * Loads hero and monster configuration once from the "heroes" collection, and merges the player's
 * owned heroes from server messages into HeroMap. Initialize must run before UpdateHero sees a new
 * hero, because UpdateHero reads HeroConfigMap with the indexer. UpdateHero spots skills that went
 * from empty to set, queues an unlock record, and hooks a scene or per-frame signal so the unlock
 * UI opens later. GetHeroList caches a merged list of config placeholders and owned heroes, and
 * rebuilds it whenever UpdateHero sets _HeroChanged. The class also stores formations and
 * attribute delegates per battle type, and feeds hero red-point detection through the track point
 * system.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using proto;
using model;

public class MyHeroManager : mySingleton<MyHeroManager>
{
	/// <summary>
	/// This equals the highest index of the 131-slot growth arrays, which cover levels 0 to 130.
	/// </summary>
	public const int MAX_HERO_LEVEL = 130;
	
	bool _Initialized = false;

	public readonly Dictionary<int, HeroInfo> HeroMap = new Dictionary<int,HeroInfo>();
	public readonly Dictionary<int, HeroConfig> HeroConfigMap = new Dictionary<int, HeroConfig>();
	public readonly Dictionary<HeroColor, HeroGrowthConfig[]> HeroGrowthConfigMap = new Dictionary<HeroColor, HeroGrowthConfig[]>();
	public readonly Dictionary<int, HeroStarUpgradeConfig> HeroStarConfigMap = new Dictionary<int,HeroStarUpgradeConfig>();
	public readonly Dictionary<int, MonsterConfig> MonsterConfigMap = new Dictionary<int,MonsterConfig>();
	/// <summary>
	/// Holds monster rows from a separate list; GetMonsterToHeroFightInfo reads them when type is
	/// not 1.
	/// </summary>
	public readonly Dictionary<int, MonsterConfig> FirstMonsters = new Dictionary<int,MonsterConfig> ();
	
	/// <summary>
	/// Keys are BattleType values cast to int, and values are the hero ids for each slot.
	/// </summary>
	public readonly Dictionary<int, int[]> HeroFormations = new Dictionary<int, int[]>();
	
	public readonly Dictionary<int, HeroQualiytConsume> HeroQualityMap = new Dictionary<int, HeroQualiytConsume>();
	public readonly Dictionary<int, HeroAwakenConsume> HeroAwakenMap = new Dictionary<int, HeroAwakenConsume>();
	public readonly Dictionary<int, HeroOccupationConsume> HeroOccupationMap = new Dictionary<int, HeroOccupationConsume>();

	/// <summary>
	/// UpdateHero adds one record to this queue for each update that unlocks at least one skill.
	/// </summary>
	public readonly Queue<HeroSkillUnlockData> SkillUnlockDataList = new Queue<HeroSkillUnlockData>();

	readonly Dictionary<int, HeroInfo> _HeroList = new Dictionary<int,HeroInfo>();
	/// <summary>
	/// This starts true, so the first GetHeroList call builds the cache.
	/// </summary>
	bool _HeroChanged = true;

	/// <summary>
	/// Counts the UpdateSignal ticks to skip before the unlock UI may open; it is reset to 2 each
	/// time the handler is hooked.
	/// </summary>
	private int _updateTimes = 2;
	
	#region Delegate
	public delegate proto.p_hero_attr HeroAttrDelegate (int id);
	/// <summary>
	/// Each battle type holds one delegate, and registering again replaces it.
	/// </summary>
	readonly Dictionary<BattleType, HeroAttrDelegate> _heroAttrDelegates = new Dictionary<BattleType, HeroAttrDelegate>();
	readonly Dictionary<BattleType, HeroAttrDelegate> _monsterAttrDelegates = new Dictionary<BattleType, HeroAttrDelegate>();
	#endregion

	public void Initialize ()
	{
		if (!_Initialized) {

			HeroConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<HeroConfigCollection>("heroes");

			InitHeroConig (collection);
			InitMonsterConig (collection);
			InitHeroGrowthConfig (collection);
			InitHeroStarConfig (collection);
			InitFirstMonster(collection);
			InitHeroQualiytConfig(collection);
			InitHeroAwakenConfig(collection);
			InitHeroOccupationConfig(collection);
			
			_Initialized = true;
		}
	}

	void InitFirstMonster(HeroConfigCollection collection)
	{
		foreach (var item in collection.FirstMonsterList) {
			FirstMonsters[item.id] = item;
		}
	}


	public void InitHeroStarConfig (HeroConfigCollection collection)
	{
		foreach (var item in collection.HeroStarUpgradeConfigList) {
			HeroStarConfigMap [item.star] = item;
		}
	}

	public void InitHeroQualiytConfig(HeroConfigCollection collection)
	{
		foreach (var item in collection.HeroQualityConsumeConfig) {
			HeroQualityMap[item.stage] = item;
		}
	}

	public HeroQualiytConsume GetHerQualityInfo(int stage)
	{
		HeroQualiytConsume quality = null;
		HeroQualityMap.TryGetValue (stage, out quality);
		return quality;
	}

	public void InitHeroAwakenConfig(HeroConfigCollection collection)
	{
		foreach (var item in collection.HeroAwakenConsumeConfig) {
			HeroAwakenMap[item.hero_id] = item;
		}

	}

	public HeroAwakenConsume GetHeroAwakenInfo(int heroId)
	{
		HeroAwakenConsume consume = null;
		HeroAwakenMap.TryGetValue (heroId, out consume);
		return consume;
	}

	public void InitHeroOccupationConfig (HeroConfigCollection collection)
	{
		foreach (var item in collection.HeroOccupationConsumeConfig) {
			HeroOccupationMap[item.career] = item;
		}
	}

	public HeroOccupationConsume GetHeroOccupationInfo(int type)
	{
		HeroOccupationConsume consume = null;
		HeroOccupationMap.TryGetValue (type, out consume);
		return consume;
	}

	// Init HeroGrowth for below levels
	public void InitHeroGrowthConfig (HeroConfigCollection collection)
	{
		// Growth rows are grouped by color; the array is only fetched again when the color
		// changes, and the null check forces a lookup for the first row whatever its color.
		HeroColor Color = HeroColor.Purple;
		HeroGrowthConfig[] growthes = null;
		foreach (var item in collection.HeroGrowthConfigList) {
			if (growthes == null || item.color != Color) {
				Color = item.color;
				// If the same color appears again later, TryGetValue returns the existing array,
				// so rows that are not contiguous still merge into it.
				if (!HeroGrowthConfigMap.TryGetValue (Color, out growthes)) {
					// Levels with no row stay null, and GetGrowthConfig returns null for them.
					growthes = new HeroGrowthConfig[ 131 ];
					HeroGrowthConfigMap[Color] = growthes;
				}
			}

			growthes[ item.lv ] = item;
		}
	}

	public void InitHeroConig (HeroConfigCollection collection)
	{
		foreach (var item in collection.HeroConfigList) {
			HeroConfigMap[item.id] = item;
		}
	}

	public void InitMonsterConig (HeroConfigCollection collection)
	{
		foreach (var item in collection.MonsterConfigList) {
			MonsterConfigMap[item.id] = item;
		}
	}
	
	public void InitHeros (m_hero_get_hero_list_toc message)
	{
		// Only logs when heroes are already present; the message is still merged.
		if (HeroMap.Count > 0) {
			Debug.LogError("error list");
		}
		
		UpdateHeros(message.hero_list);
	}
	
	public void UpdateHeros (List<p_hero> heroes)
	{
		foreach (var hero in heroes) {
			UpdateHero(hero);
		}
	}

	public HeroInfo UpdateHero (p_hero hero)
	{
		HeroInfo info = null;
		if (HeroMap.TryGetValue(hero.id, out info)) {
			// check skill update
			if (info.heroData != null && info.heroData.skills.Count == hero.skills.Count) {
				int count = info.heroData.skills.Count;
				p_hero_skill oldSkill, newSkill;

				HeroSkillUnlockData unlockData = null;
				// skill 0 is default attack, no need update
				for (int i=1; i<count; i++) {
					oldSkill = info.heroData.skills[i];
					newSkill = hero.skills[i];

					// A skill counts as unlocked when its id goes from 0 to a positive value, for
					// example slot 2 changing from 0 to 3021.
					if (oldSkill.skill_id == 0 && newSkill.skill_id > 0) {
						// skill unlocked
						if (unlockData == null) {
							unlockData = new HeroSkillUnlockData();
							unlockData.unlockedSkills = new List<int>();
							unlockData.old_hero = info.heroData;
							SkillUnlockDataList.Enqueue (unlockData);

							// 如果在英雄升级场景 战斗场景 则稍后显示新技能界面
							// 其他场景直接显示
							if (Application.loadedLevel == MyBattleManager.BATTLE_LEVEL) {
								_updateTimes = 2;
								MySystemManager.Instance.UpdateSignal.Connect(ShowSkillUnlock);
							} else {
								// Outside the battle scene, the handler waits for a level load;
								// the int overload then switches to per-frame updates once the
								// battle level is loaded.
								MySystemManager.Instance.LevelLoadedSignal.Connect(ShowSkillUnlock); 
							}
						}

						// This runs for each unlocked skill, but it assigns the same info each
						// time.
						unlockData.heroInfo = info;
						unlockData.unlockedSkills.Add (newSkill.skill_id);
					}

				}

			}
			// Dirty flags are set only for existing heroes; a new HeroInfo is created with its
			// data already set.
			info.heroData = hero;
			info.SetHeroDirty();
			info.SetEquipDirty();
		} else {
			info = new HeroInfo();
			info.id = hero.id;
			info.heroData = hero;
			// The indexer throws KeyNotFoundException when hero_tid has no config, so Initialize
			// must have run first.
			info.heroConfig = HeroConfigMap[hero.hero_tid];
			HeroMap[ info.id ] = info;
		}

		// Invalidates the GetHeroList cache and queues the Heroes track point, which runs
		// DetectHeroes.
		_HeroChanged = true;
		mySingleton<MyTrackPointManager>.Instance.EnqueueType(TrackPointType.Heroes);
		return info;
	}

	//从登录场景进来 绑定英雄升级通知
	void ShowSkillUnlock(int level)
	{
		// Other level loads leave this handler connected to LevelLoadedSignal, so it keeps waiting
		// until the battle level loads.
		if (level == MyBattleManager.BATTLE_LEVEL) {
			_updateTimes = 2;
			MySystemManager.Instance.LevelLoadedSignal.Disconnect(ShowSkillUnlock);
			MySystemManager.Instance.UpdateSignal.Connect(ShowSkillUnlock);
		}
	}

	//战斗场景展示新技能界面
	void ShowSkillUnlock(params object[] parameters)
	{
		// Uses post-decrement: with a value of 2, the first tick sees 2 and returns, the second
		// sees 1 and returns, and the third sees 0 and goes on.
		if (_updateTimes-- > 0) return;
		// Returns without disconnecting, so the check repeats on the next tick until the tutorial
		// ends.
		if (mySingleton<MyTutorialManager>.Instance.IsTutoring())
		{
			return;
		}

		// While the top UI on the current layer has an Index below 150, the popup is postponed to
		// a later tick.
		if (mySingleton<MyUIManager>.Instance.UI_Control != null &&
			mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.NumUI > 0 &&
			(int)mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop().Index < 150)
		{
			return;
		}
		
		// Disconnects before showing the UI, so it opens once for each hook.
		MySystemManager.Instance.UpdateSignal.Disconnect(ShowSkillUnlock);
		mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HeroSkillUnlock, 0);
	}
	
	public void InitHeroFormation (m_hero_get_formation_toc message)
	{
		if (message.formation.Count > 0) {
			foreach (var item in message.formation) {
				// Types that are missing from the message keep their earlier formation.
				HeroFormations[item.type] = item.heroid.ToArray();
			}
		}

	}
	
	public void SetHeroFormation (BattleType type, int[] formation)	
	{
		HeroFormations[(int)type] = formation;		
	}
	
	// 根据战斗模式取阵型
	public int[] GetFormation (BattleType type)
	{
		// For a missing or null entry, returns a new 5-slot array of zeros that is not stored, so
		// changes to it are not kept.
		int[] form = HeroFormations.ContainsKey((int)type)? HeroFormations[(int)type] : new int[5];
		if (form == null) form = new int[5];
		return form;
	}
	
	// 获取当前英雄列表
	public Dictionary<int, HeroInfo> GetHeroList ()
	{
		if (_HeroChanged) {

			_HeroChanged = false;

			_HeroList.Clear();
			
			foreach (var kvp in HeroConfigMap) {
				HeroInfo info = new HeroInfo();
				
				// Unowned heroes are keyed by the negated config id, for example config 12 becomes
				// key -12.
				info.id = -kvp.Value.id;
				info.heroConfig = kvp.Value;
				info.heroData = null;
				
				_HeroList.Add(info.id, info);
			}
			
			foreach (var kvp in HeroMap) {
				HeroInfo info = kvp.Value;
				
				// An owned hero replaces its config placeholder; a second owned hero of the same
				// config finds the placeholder already removed, and both stay in the list.
				if (_HeroList.ContainsKey(-info.heroConfig.id)) {
					_HeroList.Remove(-info.heroConfig.id);
				}
				
				_HeroList.Add(info.id, info);
			}
		}
		return _HeroList;
	}

	// 获取英雄
	public HeroInfo getHeroInfo (int id)
	{
		HeroInfo info = null;
		HeroMap.TryGetValue (id, out info);
		return info;
	}
	
	// 获取配置信息
	public HeroConfig GetHeroConfig (int id)
	{
		HeroConfig config = null;
		HeroConfigMap.TryGetValue(id, out config);
		return config;
	}
	
	// 获取升级胚子信息
	public HeroGrowthConfig GetGrowthConfig (HeroColor color, int lv)
	{	
		HeroGrowthConfig config = null;
		HeroGrowthConfig[] growthes = null;
		// Returns null for an unknown color or for lv 131 and above.
		if (HeroGrowthConfigMap.TryGetValue(color, out growthes) && lv < growthes.Length) {
			config = growthes[lv];
		}
		
		return config;
	}
	
	// 获取星级升级胚子信息
	public HeroStarUpgradeConfig GetUpgradeConfig (int star)
	{
		HeroStarUpgradeConfig config = null;
		HeroStarConfigMap.TryGetValue(star, out config);
		
		return config;
	}
	
	public HeroFightInfo GetMonsterToHeroFightInfo (int id, int type=1)
	{
		MonsterConfig mon = null;
		// Type 1 reads MonsterConfigMap and any other value reads FirstMonsters; both use the
		// indexer, so a missing id throws.
		if (type ==  1) {
			mon = MonsterConfigMap[id];
		} else {
			mon = FirstMonsters[id];
		}
		p_hero heroData = new p_hero();
		
		heroData.id = id;
		heroData.att_speed = mon.att_speed; 
		heroData.avatar  = mon.icon;
		heroData.color = (int)mon.color;
		heroData.crit = mon.crit;
		heroData.crit_avoid = mon.crit_avoid;
		heroData.dodge = mon.dodge;
		heroData.energy = 0;
		heroData.energy_recover = mon.energy_recover;
		heroData.exp = mon.exp;
		heroData.exp_max = 10000;
		heroData.hero_tid = 0;
		heroData.hit = mon.hit;
		heroData.hp = mon.hp;
		heroData.hp_recover = mon.hp_recover;
		heroData.level = mon.lv;
		heroData.mag_att = mon.mag_att;
		heroData.mag_break = mon.mag_break;
		heroData.mag_def = mon.mag_def;
		heroData.name = mon.name;
		heroData.phy_att = mon.phy_att;
		heroData.phy_break = mon.phy_break;
		heroData.phy_def = mon.phy_def;
		heroData.row = mon.row;
		heroData.seq = mon.seq;
		heroData.speed = mon.speed;

		// This overwrites the 0 assigned to hero_tid earlier, so the monster's icon is the value
		// that stays.
		heroData.hero_tid = mon.icon;
		heroData.star = mon.star;



		HeroFightInfo fightInfo = new HeroFightInfo();
		fightInfo.icon = mon.icon;
		fightInfo.row = mon.row;
		fightInfo.id = id;
		fightInfo.heroData = heroData;
		fightInfo.attType = mon.att_type;
		fightInfo.skills = mon.skills;
		fightInfo.hpMax = mon.hp;
		fightInfo.mpMax = 1000;
		fightInfo.initMp = mon.energy_init;
		fightInfo.boss_type = mon.boss_type;
		//战斗音效
		fightInfo.sounds = mon.sound_effect.Split(",".ToCharArray());
		fightInfo.skill_first = mon.skill_first;
	
		return fightInfo;
	}
	
	// 注册回调
	public void RegHeroAttrDelegate (BattleType type, HeroAttrDelegate func)
	{
		_heroAttrDelegates[type] = func;
	}
	
	public void RegMonsterAttrDelegate (BattleType type, HeroAttrDelegate func)
	{
		_monsterAttrDelegates[type] = func;
	}
	
	public bool HeroAttDelegateRegistered (BattleType type)
	{
		return _heroAttrDelegates.ContainsKey(type);
	}
	
	
	// 获取属性
	public p_hero_attr GetHeroAttr (BattleType type, int id)
	{
		HeroAttrDelegate func = null;
		p_hero_attr attr = null;
		// Returns null when no delegate is registered for the type.
		if(_heroAttrDelegates.TryGetValue (type, out func)) {
			attr = func(id);
		}
		return attr;	
	}
	
	// 获取怪物属性
	public p_hero_attr GetMonsterAttr (BattleType type, int id)
	{
		HeroAttrDelegate func = null;
		p_hero_attr attr = null;
		if(_monsterAttrDelegates.TryGetValue (type, out func)) {
			attr = func(id);
		}
		return attr;	
	}

	#region 检测系统

	public void InitTrackDetector(){
		// Links the Heroes track point, which UpdateHero queues, to DetectHeroes.
		mySingleton<MyTrackPointManager>.Instance.RegisterDetector(TrackPointType.Heroes , DetectHeroes);
	}
	public bool DetectHeroes(int param = 0){
		bool ret = false;
		// Placeholders without heroData are checked for summoning and owned heroes for star-up;
		// each hit sends a tutorial event, and the result is true if any hero qualifies.
		Dictionary<int, HeroInfo> heroTidDic = GetHeroList();
		foreach(var heroInfo in heroTidDic.Values){
			if(heroInfo.heroData == null){
				if(DetectHeroSummon(heroInfo)){
					mySingleton<MyTutorialManager>.Instance.SendEvent(TutorialEventType.HeroCanSummon, heroInfo.heroConfig.id);
					ret = true;
				}

			}else{
				if(DetectHeroUpgrade(heroInfo)){
					mySingleton<MyTutorialManager>.Instance.SendEvent(TutorialEventType.HeroCanStarUP, heroInfo.heroConfig.id);
					ret = true;
				}
			}

		}

		// A HeroUpdateModel is added on every call, whatever the result.
		mySingleton<MyModelManager>.Instance.AddModel(new HeroUpdateModel());
		return ret;
		
	}
	public bool DetectSkillUpgrade(HeroInfo info){
		return false;
	}

	public bool DetectHeroUpgrade(HeroInfo info){
		bool ret = false;
		// At or above the last materials index the hero cannot star up, so the result stays false.
		if(info.heroData.star < info.heroConfig.materials.Length){
			ret = info.MaterialCurrent >= info.MaterialNeeded;
		}
		
		return ret;
	}
	
	public bool DetectHeroSummon(HeroInfo info){
		
		bool ret = false;
		// Compares the HeroInfo's MaterialCurrent with its MaterialNeeded.
		ret = info.MaterialCurrent >= info.MaterialNeeded;
		return ret;
	}

	#endregion	

}

/// <summary>
/// UpdateHero fills this; heroInfo is the live entry whose heroData already holds the new data.
/// </summary>
public class HeroSkillUnlockData : IGridDataHolder{
	public HeroInfo heroInfo;
	public List<int> unlockedSkills;
	//自动装配用到的原英雄
	public p_hero old_hero;
}

/// <summary>
/// Each wrapper holds one list of config rows under a single field name.
/// </summary>
public class HeroConfigList
{
	public List<HeroConfig> heros;
}

public class MonsterConfigList
{
	public List<MonsterConfig> mons;
}

public class HeroGrowthList
{
	public List<HeroGrowthConfig> rules;
}

public class HeroStarUpgradeList
{
	public List<HeroStarUpgradeConfig> rules;
}

public class HeroQualityList
{
	public List<HeroQualiytConsume> rules;
}

public class HeroAwakenList
{
	public List<HeroAwakenConsume> rules;
}

public class HeroOccupationList
{
	public List<HeroOccupationConsume> rules;
}
