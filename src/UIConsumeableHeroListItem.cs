/*
 * Grid row for one hero in the goods popup. For equip goods it shows the hero's six equip slots,
 * and a click sends an equip request. For consumables it shows an experience bar and lets the
 * player pick a use count by tapping or holding. Counts are bounded by remaining stock and by the
 * uses needed to reach the level cap, and are committed to the popup through SetUsedCount on
 * release or click. Each count drives a preview: SetExp turns it into a target level and bar
 * fraction, and ProgressViewUpdate moves the bar toward that target frame by frame, rolling over
 * once per level gained.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIConsumeableHeroListItem : UIGridItem
{
    [SerializeField] public tk2dUIItem UIItem;
    [SerializeField] public TextMesh HeroName;
    [SerializeField] public TextMesh HeroLevel;
    [SerializeField] public tk2dSprite HeroIcon;
    [SerializeField] public tk2dBaseSprite HeroColor;
    [SerializeField] public tk2dSprite HeroType;
    [SerializeField] public tk2dUIProgressBar Progress;
    [SerializeField] public GridLayout Equips;
    [SerializeField] public TextMesh TextCount;
    [SerializeField] public UIStars Stars;
    private HeroInfo _Info;
    private bool _isDown;
    private float _downtimer;
    /// <summary>
    /// Frame countdown between repeated increments while the row is held.
    /// </summary>
    private int _times;
    private bool _isHiding;
    private Color _showColor;
    private Color _hideColor;
    private int _count;
    /// <summary>
    /// Count already committed to the popup when the press began; _count minus this is what the
    /// current press has added.
    /// </summary>
    private int _currentCount;
    private int _currentExp;
    private int _currentLevel;
    private int _maxLevel;
    private int _maxCount;
    private int _levelExp;
    private int _levelExpMax;
    /// <summary>
    /// Target and currently drawn bar fractions; the drawn value climbs toward the target in
    /// ProgressViewUpdate.
    /// </summary>
    private float _toProgress;
    private float _nowProgress;
    /// <summary>
    /// Set when _count rises, so the next frame recomputes experience and the bar target.
    /// </summary>
    private bool _countChanged;
    /// <summary>
    /// Level currently displayed; it lags _currentLevel and catches up one step per full bar.
    /// </summary>
    private int _level;
    private readonly List<IGridDataHolder> _equipsData=new List<IGridDataHolder>();
    private Vector2 _downPosition;

    void Awake()
    {
        UIItem.OnDown += OnItemDown;
        UIItem.OnUp += OnItemUp;
        UIItem.OnClick += OnItemClick;
        // The count text starts fully transparent. _showColor and _hideColor keep its colour with
        // alpha 1 and alpha 0.
        _showColor = TextCount.color;
        _showColor.a = 0;
        _hideColor = _showColor;
        TextCount.color = _showColor;
        _showColor.a = 1;
    }

    /// <summary>
    /// 设置等级上限
    /// </summary>
    private void SetLevelMax()
    {
        _maxLevel = mySingleton<PlayerInfo>.Instance.hero_level;
    }

    /// <summary>
    /// 设置数量上限
    /// </summary>
    private void SetCountMax()
    {
        _maxCount = 0;
        int exp = _Info.heroData.exp;
        int level = _Info.heroData.level;
        int max = 0;
        // Sums the growth exp of every level from the current one up to _maxLevel, stopping early
        // at a missing config. It then subtracts the exp already held and divides by the exp per
        // use, rounding up: needs of 100 and 150 with 40 held and 50 per use give ceil(210 / 50) =
        // 5.
        while (level <= _maxLevel)
        {
            HeroGrowthConfig config = mySingleton<MyHeroManager>.Instance.GetGrowthConfig(_Info.heroConfig.color, level);
            if (config==null)
            {
                break;
            }
            max += config.exp;
            level++;
        }
        max -= exp;
        if (max > 0)
        {
            _maxCount = Mathf.CeilToInt((float)max / UIConsumableHerolist.Instance.GoodsInfo.Config.other_data);
            if (float.IsNaN(_maxCount))
            {
                _maxCount = 0;
            }
        }
        
    }

    #region 物品点击
    private void OnItemClick()
    {
        // Equip goods skip all counting; a click sends the equip request for this hero straight
        // away.
        if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Equip)
        {
            mySingleton<MyNetManager>.Instance.heroController.EquipOn(UIConsumableHerolist.Instance.GoodsInfo.Id, _Info.id);
        }
    else if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Consumable)
    {
        // A tap counts one use and commits it to the list immediately; a hold has counted its own.
        if (_count == _currentCount)
        {
            CountUp();
        }
        UIConsumableHerolist.Instance.SetUsedCount(_Info.id, _count);
        _isDown = false;
        _isHiding = true;
    }
}
    #endregion

    #region 物品按压
    private void OnItemDown()
    {
        if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Consumable)
        {
            // Repeating starts only after half a second of holding. The count is seeded from what
            // the popup already records for this hero.
            _downtimer = 0.5f;
            _isDown = true;
            
            _count = UIConsumableHerolist.Instance.GetUsedCount(_Info.id);
            _currentCount = _count;
            TextCount.color = _showColor;
            _isHiding = false;
            TextCount.text = string.Empty;
            _times = 0;
            _downPosition = Input.mousePosition;
            

        }
        else if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Equip)
        {
            
        }
    }

    private void OnItemUp()
    {
        if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Consumable)
        {
            // Release commits whatever the press added and starts fading the count text.
            UIConsumableHerolist.Instance.SetUsedCount(_Info.id, _count);
            _isDown = false;
            _isHiding = true;


        }
    }
    #endregion

    #region 数量改变
    private bool CountUp()
    {
        // Number already excludes committed uses, so only this press's uncommitted part is
        // subtracted. Number 3 with 2 committed and _count 4 leaves 1, so one more use is allowed.
        if (UIConsumableHerolist.Instance.GoodsInfo.Number - (_count - _currentCount) > 0)
        {
            _count++;
            // A count above the level-cap limit is pulled back, reported with a tint, and the
            // method returns false.
            if (_count>_maxCount)
            {
                _count = _maxCount;
                // 显示Tint 该物品已经满了
                if (mySingleton<MyUIManager>.Instance.UI_TextTint != null)
                {
                    mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_usetint1"));
                }
                return false;
            }
            TextCount.text = "x" + _count;
            _countChanged = true;
            ShowUsingEffect();
            return true;
        }

        // Stock is exhausted here: the current count stays shown and the tint names the goods.
        if (_count > 0)
        {
            TextCount.text = "x" + _count;
        }
        if (mySingleton<MyUIManager>.Instance.UI_TextTint != null)
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(
                string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_usetint2"), UIConsumableHerolist.Instance.GoodsInfo.Config.name)); 
        }
        return false;
    }
    #endregion

    #region 设置经验
    /// <summary>
    /// 设置当前经验
    /// </summary>
    private void SetExp()
    {
        // Experience is treated as progress within the current level: pending uses times exp per
        // use, plus the hero's exp.
        _currentExp = _count * UIConsumableHerolist.Instance.GoodsInfo.Config.other_data + _Info.heroData.exp;
        int exp = _currentExp;
        int level = _Info.heroData.level;
        // 当前等级经验值
        _levelExp = exp;
        // 当前等级最大经验值
        _levelExpMax = _Info.heroData.exp_max;
        // Each pass removes one level's requirement and moves up only if something is left. 40 exp
        // plus 2 uses of 50 is 140; level 5 needing 100 leaves 40, so the result is level 6 with
        // 40 of its 150. A remainder of exactly zero stays on the same level with a full bar.
        while (exp > 0)
        {
            // 获得此等级的配置数据
            HeroGrowthConfig config = mySingleton<MyHeroManager>.Instance.GetGrowthConfig(_Info.heroConfig.color, level);
            if (config==null)
            {
                // 无法找到当前等级的信息
                if (mySingleton<MyUIManager>.Instance.UI_TextTint != null)
                {
                    mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_usetint1"));
                }
                Debug.Log("英雄等级已达最高（玩家等级已达最高）--无当前等级的成长配置");
                // A missing growth config means the level can go no higher; _levelExpMax 0 makes
                // SetProgress show a full bar.
                _levelExpMax = 0;
                break;
            }
            _levelExpMax = config.exp;
            _levelExp = exp;
            exp = exp - config.exp;
            if (exp>0)
            {
                level++;
            }
        }

        // Past the player cap the preview stops at _maxLevel with a full bar.
        if (level <= _maxLevel)
        {
            _currentLevel = level;

        }
        else if (level > _maxLevel)
        {
            _currentLevel = _maxLevel;
            _levelExp = _levelExpMax;
        }
    }
    #endregion

    #region 进度条逻辑
    /// <summary>
    /// 经验条渐变， 升级时经验条播放满格动画
    /// </summary>
    private void ProgressViewUpdate()
    {
        // 逐渐显示当前进度
        if (_nowProgress != _toProgress)
        {
            // The bar moves 0.02 per frame, so a run from empty to full takes 50 frames.
            _nowProgress += 0.02f;
            Progress.Value = _nowProgress;
            if (_nowProgress >=_toProgress)
            {
                _nowProgress = _toProgress;
                // A full bar while the displayed level is behind the target counts as one level
                // gained. The bar restarts at 0, and SetProgress picks the next target using the
                // new displayed level.
                if (Mathf.Approximately(_toProgress,1))
                {
                    // 达到上限，升级
                    if (_level < _currentLevel)
                    {
                        _nowProgress = 0;
                        _level++;
                        HeroLevel.text = _level.ToString();
                        ShowLevelUpEffect();
                        SetExp();
                        SetProgress();
                    }
                }
                // A count change that arrives mid-animation is applied once the current target is
                // reached.
                if (_countChanged)
                {
                    SetExp();
                    SetProgress();
                    _countChanged = false;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else if(_countChanged)
        {
            SetExp();
            SetProgress();
            _countChanged = false;
        }
    }

    /// <summary>
    /// 设置进度眼格式
    /// </summary>
    private void SetProgress()
    {
        // While the displayed level trails the computed level, the bar aims for full and restarts
        // from empty if it is already there. Otherwise it aims for the exp within the level over
        // that level's requirement.
        if (_level < _currentLevel)
        {
            _toProgress = 1;
            if (_nowProgress >= _toProgress)
            {
                _nowProgress = 0;
            }
        }
        else if (_levelExpMax > 0)
        {
            _toProgress = (float)_levelExp / _levelExpMax;
        }
        else
        {
            _toProgress = 1;
        }
    }
    #endregion

    #region 特效
    /// <summary>
    /// 展示 增加 数量表现
    /// </summary>
    private void ShowUsingEffect()
    {
        
    }

    private void ShowLevelUpEffect()
    {
        Debug.Log("升级啦");
    }
    #endregion


    public HeroInfo Hero { get { return _Info; } }

    void  Update ()
    {
        if (UIConsumableHerolist.Instance.GoodsInfo==null)
        {
            return;
        }
        if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Consumable)
        {
            ProgressViewUpdate();
            // 按住事件
            if (_isDown)
            {
                // After the half-second delay, _times counts 20 down to 0, so a held press adds
                // one use every 21 frames; the rate follows the frame rate, not time.
                if (_downtimer > 0)
                {
                    _downtimer -= Time.deltaTime;
                }
                else
                {
                    if (_times-- <= 0)
                    {
                        _times = 20;
                        CountUp();
                    }
                }
            }
                // 滑出
            else if (_isHiding)
            {
                // Each frame moves the count text colour part of the way toward transparent.
                TextCount.color = Color.Lerp(TextCount.color, _hideColor, Time.deltaTime * 3);
                if (Mathf.Approximately(_showColor.a, 0))
                {
                    _isHiding = false;
                }
            }
        }
	}

    protected override void DoSetData(IGridDataHolder data)
    {
        _Info = data as HeroInfo;
        HeroName.text = _Info.heroConfig.name;
        HeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetArtMiniAtlas(), "art" + _Info.heroConfig.id);
        // The outline colour is looked up by the integer value of the hero colour.
        HeroColor.color = OutlineColors.hero[(int)_Info.heroConfig.color];
        HeroType.SetSprite("hero_type_" + (int)_Info.heroConfig.cicon);
        HeroLevel.text = _Info.heroData.level.ToString();
        Stars.MaxValue = 5;
        Stars.SetValueWithoutAnimation(_Info.heroData.star);
        if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Consumable)
        {
            SetLevelMax();
            SetCountMax();
            // Displayed and target level start equal, so the bar stays still until the count
            // changes.
            _currentLevel = _level = _Info.heroData.level;
            if (_Info.heroData.exp_max > 0)
            {
                // exp_max 0 shows a full bar.
                _nowProgress =(float) _Info.heroData.exp / _Info.heroData.exp_max;
            }
            else
            {
                _nowProgress = 1;
            }
            _toProgress = _nowProgress;
            _count = UIConsumableHerolist.Instance.GetUsedCount(_Info.id);
            _currentExp = _Info.heroData.exp;

            Progress.Value = _toProgress;
            HeroLevel.text = _level.ToString();
            Progress.gameObject.SetActive(true);
            Equips.gameObject.SetActive(false);
        }
        else if (UIConsumableHerolist.Instance.GoodsInfo.Config.type == GoodsType.Equip)
        {
            Progress.gameObject.SetActive(false);
            Equips.gameObject.SetActive(true);

            _equipsData.Clear();
            proto.p_hero_equip equip = null;
            int i = 0;
            // Exactly six equip slots are read from heroData.equips, and each is wrapped with the
            // hero for the equip grid.
            int count = 6;
            while (i < count)
            {
                equip = _Info.heroData.equips[i];
                i++;
                _equipsData.Add(new HeroEquipHolder { equip = equip, hero = _Info });
            }
            Equips.SetData(_equipsData, null);
            
        }

    }
}
