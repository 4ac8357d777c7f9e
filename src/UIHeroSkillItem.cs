/*
 * Grid cell for one hero skill slot. DoSetData fills it from a UISkillItem: a learned skill shows
 * its upgrade cost and lock state, and an empty slot shows its unlock conditions. When the same
 * skill is rebound at a higher level, the cell replays an upgrade effect. A docked SkillTips is
 * created lazily and receives the same skill on every bind. Button clicks are forwarded to OnClick
 * with this cell.
 */
using System;
using proto;
using UnityEngine;

public class UIHeroSkillItem : UIGridItem
{
	public tk2dSprite Icon;

	public TextMesh Name;
	public TextMesh Level;

	public TextMesh Cost;

	public TextMesh EmptyDesc;

	public tk2dUIItem Button;

	public UnityEngine.GameObject ButtonMask;

	public UnityEngine.GameObject CostIcon;

	public UnityEngine.GameObject Skilled;
	public UnityEngine.GameObject Unskilled;

	private UISkillItem _info;
	public UISkillItem SkillItem{get{return _info;}}

	public tk2dUIItem UIItem;
	private SkillTips _tip;
	private UIEffect _effect;

	private void Awake()
	{
		Button.OnClick += OnButtonClick;
		GetTips ().Register (UIItem);
	}

	/// <summary>
	/// Creates the tip once, parented to this cell at x -160; later calls return the same instance.
	/// </summary>
	private SkillTips GetTips()
	{
		if (_tip == null) {
			_tip = UIFactory.Instance.CreateTipInstance<SkillTips>(TipsType.Docked);
			_tip.transform.parent = transform;
			_tip.transform.localPosition = new UnityEngine.Vector3(-160f,0f);
		}
		return _tip;
	}

	private void OnButtonClick()
	{
		if(OnClick != null)
		{
			OnClick(this);
		}
	}

	protected override void DoSetData (IGridDataHolder data)
	{
		// The previous binding is kept only to detect a level increase for the effect below.
		UISkillItem old = _info;
		_info = data as UISkillItem;

		// A null or non-UISkillItem holder leaves the cell showing its earlier contents.
		if (_info == null) {
			return;
		}

		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(),"s"+ _info.skill_config.config.icon);

		Name.text = _info.skill_config.config.name;
		Level.text = "Lv."+ _info.skill_config.lv;
		GetTips ().SetData (new SkillTipData(){ skill_config = _info.skill_config,hero = _info.heroInfo});
		// Reset to white so that a red cost from an earlier bind does not carry over.
		Cost.color = UnityEngine.Color.white;

		if(_info.skill_data != null)
		{
			SkillLvConfigInfo lvInfo = mySingleton<MySkillManager>.Instance.GetSkillConfig(_info.skill_config.next_id);

			// No next-level config means the skill is at its maximum level, so the cell is masked
			// and shows the max text without a cost icon.
			if(lvInfo == null)
			{
				ButtonMask.SetActive(true);
				CostIcon.SetActive(false);
				Cost.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_skill_max_tint");
			}else
			{
				// If the next level needs a higher hero level, the cell is masked but the cost
				// still shows. In both branches the cost turns red when it exceeds the player's
				// coin.
				if(lvInfo.player_lv > _info.heroInfo.heroData.level)
				{
					ButtonMask.SetActive(true);
					CostIcon.SetActive(true);
					Cost.color = lvInfo.coin> mySingleton<PlayerInfo>.Instance.coin? UnityEngine.Color.red:UnityEngine.Color.white;
					Cost.text = lvInfo.coin.ToString();
				}else
				{	
					ButtonMask.SetActive(false);
					CostIcon.SetActive(true);
					Cost.color = lvInfo.coin> mySingleton<PlayerInfo>.Instance.coin? UnityEngine.Color.red:UnityEngine.Color.white;
					Cost.text = lvInfo.coin.ToString();
				}			
			}

			Skilled.SetActive(true);
			Unskilled.SetActive(false);
		}else
		{
			int openlv,openhero;
			// Index is zero-based, so slot 0 asks for the unlock config of skill 1.
			mySingleton<MySkillManager>.Instance.GetSkillUnlockConfig(Index+1,out openlv,out openhero);

			EmptyDesc.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("herodetail_unskilled"),openlv,openhero);
			Skilled.SetActive (false);
			Unskilled.SetActive (true);
		}

		// Below player level 15 the button, mask and cost are hidden. From 15 up, the mask keeps
		// the state set above.
		if (mySingleton<PlayerInfo>.Instance.level < 15) {
			Button.gameObject.SetActive (false);
			ButtonMask.SetActive(false);
			Cost.gameObject.SetActive (false);
		} else {
			Button.gameObject.SetActive (true);
			Cost.gameObject.SetActive (true);
		}
		//Effect
		if(old != null && old.skill_config.config.id == _info.skill_config.config.id && old.skill_config.lv < _info.skill_config.lv)
		{
			if(_effect != null)
			{
				_effect.Destroy();
				_effect = null;
			}
			_effect = UIFactory.Instance.CreateUIEffect(UIEffectType.skill_upgrade);
			_effect.Play(Icon.transform,new UnityEngine.Vector3(0f,0f,0f));
		}

	}
	
}
