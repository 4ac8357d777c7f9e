/*
 * Shows one hero's details and sends its button clicks to other screens. The details are name,
 * level, experience, battle force, star stones, equipment slots and an animated avatar. SetHero is
 * the central entry point: it compares the incoming data with the p_hero snapshot from the
 * previous call to play equip-on and power-up effects, then refreshes slots, texts, stars and
 * sprites. Its last step, getHeroAwakenOrQualityDemand, picks the advance button's mode and caches
 * the thresholds that OnHeroAdvanceBtnClick checks, so that click depends on SetHero having run
 * first. The avatar is loaded separately through LoadAvatar, possibly after an asset bundle
 * download, and is released by ClearAvatar or a reset.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using LitJson;

using proto;

public class UIHeroes_Details : UIMovingSubBase, IHeroesSubPanel
{
    /// <summary>
    ///  Õº—¯Œƒµµ
    /// </summary>
    public tk2dUIItem Btn_Handbook;
    /// <summary>
    /// ‘ˆº”¬„∂œÕºœÿ
    /// </summary>
    public tk2dUIItem Btn_AddStones;
    /// <summary>
    /// ¡©æß∞¥≈•
    /// </summary>
    public tk2dUIItem Btn_QualityAdvance;
    /// <summary>
    /// ¡©æß∞¥≈•Œƒ◊÷(»“µ®Ω˚Ω¯–ﬁµ»º∂/¡©æß≥ÊÕ)
    /// </summary>
    public TextMesh Btn_QualityAdvance_Label;

    /// <summary>
    /// True puts the advance button in quality mode and false in awaken mode;
    /// getHeroAwakenOrQualityDemand sets it on every SetHero.
    /// </summary>
    private bool Btn_TypeQuality;

    /// <summary>
    /// ¡©æß≤ªΩ´¿Ì”…Ã· æ
    /// </summary>
    public FloatingTips QualityTips;
    /// <summary>
    /// Runtime copy of the QualityTips prefab made in Awake; only this copy is shown or fed data.
    /// </summary>
    private FloatingTips _QualityTips;

    /// <summary>
    /// Ω˚Ω¯–ﬁµ»º∂Ãıº˛
    /// </summary>
    private int[] AwakenDemand;

    /// <summary>
    /// ¡©æß…˝◊ﬂLVLVÃıº˛
    /// </summary>
    private HeroQualiytConsume QualityDemand;

    public tk2dSprite HeroNameFrame;

    public tk2dUIProgressBar StoneProgress;

    public TextMesh Text_HeroName;
    public TextMesh Text_Level;
    public TextMesh Text_Score;
    public TextMesh Text_Exp;
    public TextMesh Text_Stones;

    public UIStars Stars;
    public UIHeroDetails_GoodsItem[] HeroEquips;
    public HeroDetailSubUI[] SubUIList;
    public GameObject AvatarContainer;
    public tk2dUIItem AvatarUIItem;
    public tk2dSprite HeroType;
    public UITextEffect Prefab_Effect;
    /// <summary>
    /// –«º∂
    /// </summary>
    private bool _staranimation;

    private HeroInfo _HeroInfo;

    /// <summary>
    /// Snapshot of the hero data from the previous SetHero call, kept so the next call can compare
    /// equipment ids and battle force; _SetReset clears _HeroInfo but leaves this snapshot.
    /// </summary>
    private p_hero _HeroData;

    private Hero _heroAvatar;
    /// <summary>
    /// Icon id recorded when the avatar is created, passed back to DestroyUnitAnim when it is
    /// released.
    /// </summary>
    private int _avatarID;

    /// <summary>
    /// Slots keyed by EquipSubType; equipment list index i is looked up under key i + 10, so index
    /// 0 needs a slot of subtype 10, and a missing key makes the dictionary indexer throw.
    /// </summary>
    private Dictionary<int, UIHeroDetails_GoodsItem> _HeroEquipsPool = new Dictionary<int, UIHeroDetails_GoodsItem>();

    public event Action<UIHeroDetails_GoodsItem> OnSelected;
    /// <summary>
    /// Private relay assigned to every slot's OnClick; it forwards clicks to the public OnSelected
    /// event.
    /// </summary>
    private event Action<UIHeroDetails_GoodsItem> OnEquipClick;

    void Awake()
    {
        OnEquipClick += OnHeroEquipClick;

        Btn_Handbook.OnClick += OnHandbookClick;
        Btn_AddStones.OnClick += OnAddStoneClick;
        Btn_QualityAdvance.OnClick += OnHeroAdvanceBtnClick;

        Btn_TypeQuality = true;

        // The clone is parented to this panel's parent rather than the panel itself, placed 200
        // units to the left and hidden until ShowHeroQualityInfo.
        this._QualityTips = Instantiate(this.QualityTips) as HeroQualityTips;
        this._QualityTips.transform.parent = this.transform.parent;
        this._QualityTips.transform.localPosition = new Vector3(-200,0,0);
        this._QualityTips.Hide();

        // Slots with the same EquipSubType overwrite each other, so the last one in HeroEquips
        // wins; OnClick is assigned, replacing any earlier handler on the slot.
        for (int i = 0, len = HeroEquips.Length; i < len; i++)
        {
            UIHeroDetails_GoodsItem item = HeroEquips[i];
            _HeroEquipsPool[item.EquipSubType] = item;
            item.OnClick = OnEquipClick;
        }
        AvatarUIItem.OnClick += OnAvatarClick;
    }
    void OnTrackDetect(TrackPointType type)
    {
        // Only the Heroes track type refreshes the equipment slots, which re-reads the currently
        // shown hero's equips.
        if (type == TrackPointType.Heroes)
        {
            if(_HeroInfo != null && _HeroInfo.heroData != null)
                SetEquips(_HeroInfo.heroData.equips);
        }
    }
    protected override void _OnEnable()
    {
        base._OnEnable();
        // The subscription lives only while the panel is enabled and is removed again in
        // _OnDisable.
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect += OnTrackDetect;
    }
    protected override void _OnDisable()
    {
        base._OnDisable();
        mySingleton<MyTrackPointManager>.Instance.OnTrackDetect -= OnTrackDetect;
    }
    void OnAddStoneClick()
    {
        if (_HeroInfo != null)
        {
            int star_max;
            if (_HeroInfo.heroData.star < _HeroInfo.heroConfig.materials.Length)
            {
                star_max = _HeroInfo.heroConfig.materials[_HeroInfo.heroData.star];
            }
            else
            {
                star_max = 0;
            }
            // Opens the hero handbook on a fresh layer and switches it to its gain view for the
            // current hero.
            mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
            var ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Hero, 0) as UIHandbook_Hero;
            ui.SetData(_HeroInfo);
            ui.ShowGain();

        }
    }
    protected override void _SetReset()
    {
        base.gameObject.SetActive(true);
        // Clearing the star-animation flag makes the next SetHero snap the stars without
        // animating.
        _staranimation = false;
        _HeroInfo = null;
        ClearAvatar();
    }
    void OnAvatarClick()
    {
        if (_heroAvatar != null)
        {
            // Random.Range with ints excludes the upper bound, so animation indices 1 through 8
            // can play.
            _heroAvatar.PlayByIndex(UnityEngine.Random.Range(1, 9));
        }
    }

    void OnHandbookClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
        var ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Hero, 0) as UIHandbook_Hero;
        ui.SetData(_HeroInfo);
    }

    void OnHeroEquipClick(UIHeroDetails_GoodsItem item)
    {
        if (OnSelected != null)
        {
            OnSelected(item);
        }
    }

    /// <summary>
    /// π¶ƒ‹¥‹¿Ì£¨”…¬„µ≤Œƒ◊÷
    /// </summary>
    void OnHeroAdvanceBtnClick()
    {
        // Quality mode: an Orange hero only gets a tip, a hero that meets QualityDemand's star and
        // level opens the advance screen, and anything else shows the requirement tips.
        if (this.Btn_TypeQuality)
        {
            if (this._HeroInfo.heroData.color == (int)HeroColor.Orange)
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_evolve_tips"));
            }
            else if (this._HeroInfo.heroData.star >= this.QualityDemand.need_star && this._HeroInfo.heroData.level >= this.QualityDemand.need_level)
            {
                UIHeroQualityAdvance ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HeroQualityAdvance, 0) as UIHeroQualityAdvance;
                ui.setData(_HeroInfo);
            }
            else
            {
                this.ShowHeroQualityInfo(_HeroInfo.heroData);
            }
        }
        else
        {
            // Awaken mode needs level at least AwakenDemand[0], star at least AwakenDemand[1] and
            // a color exactly Orange; otherwise only a tip text is shown.
            if (this._HeroInfo.heroData.star >= this.AwakenDemand[1] && this._HeroInfo.heroData.level >= this.AwakenDemand[0] && this._HeroInfo.heroData.color == (int)HeroColor.Orange)
            {
                UIHeroAwaken ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HeroAwaken, 0) as UIHeroAwaken;
                ui.setData(_HeroInfo);
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_awake_tips"));
            }
        }
    }

    public void SetHero(HeroInfo info)
    {
        // The comparison effects run only when a previous snapshot exists and the new data is for
        // the same hero id.
        if (info != null && _HeroData != null)
        {
            if (_HeroData.id == info.heroData.id)
            {
                // Walks the previous equip count and indexes the new list with the same i, playing
                // one effect on the first slot whose id changed to a positive id; for example old
                // ids [0,5,0] and new ids [0,5,7] stop at i = 2, slot key 12.
                for (int i = 0, len = _HeroData.equips.Count; i < len; i++)
                {
                    if (_HeroData.equips[i].id != info.heroData.equips[i].id && info.heroData.equips[i].id > 0)
                    {
                        UIHeroDetails_GoodsItem item = _HeroEquipsPool[i + 10];
                        if (item != null)
                        {
                            UIEffect effect = UIFactory.Instance.CreateUIEffect(UIEffectType.hero_equipon);
                            effect.Play(item.transform, new Vector3(0, 0, 0));
                        }
                        break;
                    }
                }

                // Floats the battle-force gain above the avatar; going from 1200 to 1350 formats
                // 150 into the herodetail_powerup text.
                if (_HeroInfo != null && info.heroData.battle_force > _HeroData.battle_force && _HeroData.id == _HeroInfo.heroData.id)
                {
                    int power = info.heroData.battle_force - _HeroData.battle_force;
                    UITextEffect effect = Instantiate(Prefab_Effect) as UITextEffect;
                    effect.transform.parent = AvatarContainer.transform;
                    effect.transform.localPosition = new Vector3(50, 100, 0);
                    effect.Show(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("herodetail_powerup"), power));
                }
                // Switching to a different HeroInfo id clears the flag so the new hero's stars
                // snap instead of animating.
                if (_HeroInfo == null || _HeroInfo.id != info.id)
                {
                    _staranimation = false;
                }
            }
        }
        // From here on info must be non-null, and it becomes the new snapshot for the next
        // comparison.
        _HeroInfo = info;
        _HeroData = _HeroInfo.heroData;
        SetEquips(_HeroInfo.heroData.equips);
        SetTexts(_HeroInfo);
        Stars.MaxValue = 5;
        // The first display after a reset or hero switch sets stars without animation and arms the
        // flag; later refreshes of the same hero animate star changes.
        if (_staranimation)
        {
            Stars.SetValue(_HeroInfo.heroData.star);
        }
        else
        {
            _staranimation = true;
            Stars.SetValueWithoutAnimation(_HeroInfo.heroData.star);
        }
        if (_HeroInfo != null)
        {
            HeroType.SetSprite("hero_type_" + (int)_HeroInfo.heroConfig.cicon);
        }
        HeroNameFrame.SetSprite("herodetail_name_frame_" + (UInt16)info.heroConfig.color);
        // The advance button is hidden only for colors above Orange.
        if (_HeroInfo.heroData.color > (int)HeroColor.Orange)
        {
            Btn_QualityAdvance.gameObject.SetActive(false);
        }
        else
        {
            Btn_QualityAdvance.gameObject.SetActive(true);
        }
        // Must run after _HeroInfo is assigned, because it reads the hero's star, level and color.
        getHeroAwakenOrQualityDemand();
    }

    public void LoadAvatar()
    {
        if (_HeroInfo != null)
        {
            // The cache is checked by icon id, but a download is requested by config id, with
            // SetAvatar as the completion callback.
            if (UnitFactory.Instance.IsCache(_HeroInfo.heroConfig.icon))
            {
                SetAvatar();
            }
            else
            {
                UnitFactory.Instance.AssetBundleDownload(_HeroInfo.heroConfig.id, GameUtility.AssetBundleType.Unit, SetAvatar);
            }
        }
    }

    public void ClearAvatar()
    {
        if (_heroAvatar != null)
        {
            UnitFactory.Instance.DestroyUnitAnim(_heroAvatar.gameObject, _avatarID);
            _heroAvatar = null;
        }
    }

    /// <summary>
    /// Clears any existing avatar first so only one exists, and creates nothing when the panel is
    /// inactive in the hierarchy, which covers a download finishing after the panel was hidden.
    /// </summary>
    void SetAvatar(UnitResource resource = null)
    {
        ClearAvatar();
        if (gameObject.activeInHierarchy)
        {
            var avatarGameObejct = UnitFactory.Instance.CreateUnitAnim(_HeroInfo.heroConfig.id);
            if (avatarGameObejct == null)
            {
                return;
            }
            _avatarID = _HeroInfo.heroConfig.icon;
            _heroAvatar = avatarGameObejct.GetComponent<Hero>();
            _heroAvatar.transform.parent = AvatarContainer.transform;
            _heroAvatar.transform.localPosition = Vector3.zero;
            // Doubles the avatar's size and sets a fixed layer, sorting layer and order on the
            // avatar and its inner bone-animation object so it renders with the panel.
            _heroAvatar.transform.localScale = new Vector3(2f, 2f, 1f);
            GameObject internalHero = _heroAvatar.GetComponentInChildren<SmoothMoves.BoneAnimation>().gameObject;
            _heroAvatar.gameObject.layer = 8;
            internalHero.gameObject.layer = 8;
            internalHero.renderer.sortingLayerID = 1;
            internalHero.renderer.sortingOrder = 3;
            _heroAvatar.PlayByName("idle");
        }
    }

    void SetEquips(List<p_hero_equip> equips)
    {
        UIHeroDetails_GoodsItem slot;
        p_hero_equip equip;
        // Only as many slots as the list has entries are updated; slots beyond its length keep
        // their old data.
        for (int i = 0, l = equips.Count; i < l; ++i)
        {
            slot = _HeroEquipsPool[i + 10];
            equip = equips[i];
            slot.SetData(equip);
        }
    }

    void SetTexts(HeroInfo info)
    {
        Text_HeroName.text = info.heroConfig.name;
        Text_Exp.text = info.heroData.exp + "/" + info.heroData.exp_max;
        Text_Level.text = info.heroData.level.ToString();
        Text_Score.text = info.heroData.battle_force.ToString();
        // materials is indexed by the current star to get the stones needed for the next star;
        // with star 2, materials [10,20,50] and 30 stones held, it shows "30/50" and a 0.6 bar.
        if (info.heroData.star < info.heroConfig.materials.Length)
        {
            int star_max = info.heroConfig.materials[info.heroData.star];
            int star_current = MyGoodsManager.Instance.GetCountByTypeID(info.heroConfig.star_goods);
            Text_Stones.text = star_current + "/" + star_max;
            // A requirement of zero shows a full bar instead of dividing by zero.
            StoneProgress.Value =  star_max == 0 ? 1 : (float)star_current / star_max;
        }
        else
        {
            // A star count at or beyond the materials length means no further requirement, so it
            // shows MAX with a full bar.
            Text_Stones.text = "MAX";
            StoneProgress.Value = 1;
        }
    }

    public void SetHeroUpgrade(HeroInfo info, p_hero lastData, p_hero currentData)
    {
        // Plays the upgrade effect 100 units above the avatar container's origin.
        UIEffect effect = UIFactory.Instance.CreateUIEffect(UIEffectType.hero_upgrade);
        effect.Play(AvatarContainer.transform, new Vector3(0, 100, 0));
    }

    protected override void _RefreshSubUI()
    {
        base._RefreshSubUI();
        if (_HeroInfo != null)
        {
            // Re-applies the current hero; because the ids match, the star animation flag stays
            // set and star changes animate.
            SetHero(_HeroInfo);
        }
    }

    public void ClearSelect()
    {
        if (OnSelected != null)
        {
            // Invoking OnSelected with null tells listeners that no slot is selected.
            OnSelected(null);
        }
    }

    public HeroInfo Info { get { return this._HeroInfo; } }

    // ¬√ÊÀµ√˜£¨–ﬁ¡¶µ»º∂œ‘ æ√ÊAO»ı¡©æß£¨v1.5.1◊¢ Õµ˚’˚ƒ€¿Ô
    #region         

    /// <summary>
    /// ªÒ»°Ω˚Ω¯/¡©æß’‰÷µ
    /// </summary>
    void getHeroAwakenOrQualityDemand()
    {
        // QualityOrAwaken text is split on commas, with entry 0 used as the quality label and
        // entry 1 as the awaken label; awaken_condition is parsed as a JSON int array read as
        // [level, star], and QualityDemand is then refreshed for the hero's current color.
        string[] lines_btn_text = mySingleton<MyLanguageManager>.Instance.GetSysText("QualityOrAwaken").Split(new char[] { ',' });
        string AwakenString = mySingleton<MyConfigManager>.Instance.GetGameConfig("awaken_condition");

        AwakenString = GameUtility.ReplaceJSONArray(AwakenString);
        AwakenDemand = JsonMapper.ToObject<int[]>(AwakenString);
        // ÕºœÿŒ¥¬˙◊„£¨µ»º∂Œ¥¬˙◊„£¨‘⁄Œª¬÷°¢¡©æß–°”⁄5°™Ω˚Ω¯◊¥Ã¨œ‘ æ°∞¡©æß°±£¨∑Ò‘Úœ‘ æ°∞Ω˚Ω¯°±
        if (this._HeroInfo.heroData.star >= this.AwakenDemand[1] && this._HeroInfo.heroData.level >= AwakenDemand[0] && this._HeroInfo.heroData.color >= (int)HeroColor.Orange)
        {
            this.Btn_QualityAdvance_Label.text = lines_btn_text[1];
            this.Btn_TypeQuality = false;
        }
        else
        {
            this.Btn_QualityAdvance_Label.text = lines_btn_text[0];
            this.Btn_TypeQuality = true;
        }
        // ◊€∫œ–Ë«Û”…¬„“ªΩ≈◊‘◊©
        this.QualityDemand = mySingleton<MyHeroManager>.Instance.GetHerQualityInfo(this._HeroInfo.heroData.color);
    }

    /// <summary>
    /// œ‘ æ¡©æß–Ë«Ûœÿ◊”
    /// </summary>
    public void ShowHeroQualityInfo(p_hero p)
    {
        // The tips panel is shown before its data is set and always uses the current hero,
        // whatever p is passed.
        HeroQualityTipsData data = new HeroQualityTipsData();
        data.Hero = this._HeroInfo;
        this._QualityTips.Show();
        this._QualityTips.SetData(data);
    }
    #endregion
}
