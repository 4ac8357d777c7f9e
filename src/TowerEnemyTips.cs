/*
 * Shows a tower stage's enemy team: avatar, name, level and a grid of its heroes, each paired with
 * its hero config and tower monster attributes. The fight button opens the embattle screen with
 * EnterBattle as its callback and hides the tip; the chosen heroes are later sent with the stage's
 * config id.
 */
using proto;
using System.Collections.Generic;
using UnityEngine;

public class TowerEnemyTips : FloatingTips
{
	public tk2dClippedSprite Avatar;
	public TextMesh Text_Name;
	public TextMesh Text_Level;

    public TextMesh CloseText;
    public tk2dUIItem ButtonClose;
    public tk2dUIItem ButtonFight;

    public GridLayout Heroes;

    private TowerStageInfo _data;
    /// <summary>
    /// Reused across calls: cleared and refilled in _SetData, then handed to the grid.
    /// </summary>
    private List<IGridDataHolder> _list = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();

        ButtonClose.OnClick += OnCloseClick;
        ButtonFight.OnClick += OnFightClick;

        CloseText.text = mySingleton<MyLanguageManager>.Instance.GetSysText("system_close");
    }

    void OnCloseClick()
    {
        Hide();
    }

    void OnFightClick()
    {
        UIEmbattle view = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle) as UIEmbattle;
        view.SetEmbattle(BattleType.Tower, EnterBattle);
        Hide();
    }

    void EnterBattle(int[] heroes)
    {
        // No request is sent if no stage was set.
        if (_data != null)
        {
            mySingleton<MyNetManager>.Instance.towerController.EnterTowerBattle(_data.config.id, heroes, BattleType.Tower);
        }
    }
    protected override void _SetData(ITipData value)
    {
		_data = value as TowerStageInfo;
		if (_data == null)
		{
			return;
		}

		// Fighting is offered only when this stage's index is the manager's StageIndex and its
		// stage state is Current.
		ButtonFight.gameObject.SetActive(_data.index == mySingleton<MyTowerManager>.Instance.StageIndex && mySingleton<MyTowerManager>.Instance.StageState == (int)MyTowerManager.StageStates.Current);
		
        Avatar.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.team.avatar);
        Text_Name.text = _data.team.nick;
        Text_Level.text = "Lv." + _data.team.level;

        _list.Clear();

        for (int i = 0, imax = _data.team.hero_list.Count; i < imax; i++)
        {
            var hero = _data.team.hero_list[i];
            var config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(hero.hero_tid);
            // Attributes are looked up by the hero's own id, while the config uses hero_tid.
            var attr = mySingleton<MyHeroManager>.Instance.GetMonsterAttr(BattleType.Tower, hero.id);
            _list.Add(new TowerEnemyHeroData()
            {
                data = hero,
                config = config,
                attr = attr
            });
        }

        Heroes.SetData(_list);
    }
}
