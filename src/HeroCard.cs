/*
 * Builds a hero card from either a live HeroInfo or a bare HeroConfig. The outline sprite, star
 * count and skill icons are set at once. The card art and name art then come from two asset
 * bundles loaded over HTTP, and both sprites are assigned only after both bundles have arrived, at
 * which point OnCardCompleted is raised. Awake shifts renderer sorting by adding SortingOrder to
 * each child renderer's own order and records the originals. Dispose clears the two art sprites
 * and unloads every bundle the loader holds.
 */
using UnityEngine;


using System.Collections.Generic;
using Misc.Networking.Rpc;

public class HeroCard : MonoBehaviour
{
    [SerializeField]	public SpriteRenderer CardSprite;
	[SerializeField]	public SpriteRenderer OutlineSprite;
    [SerializeField]    public SpriteRenderer NameSprite;
    [SerializeField]    public tk2dSprite[]   Skills;
    [SerializeField]    public tk2dSprite[]   Stars;
    [SerializeField]    public int SortingLayerID;
    [SerializeField]    public string SortingLayerName;
	[SerializeField]	public int SortingOrder;

    public event System.Action<HeroCard> OnCardCompleted;

    private Sprite _outlineTexture;
    private string _path_card, _path_name;

    /// <summary>
    /// One loader per card owns both art bundles; OnBundleLoaded asks it whether both paths are
    /// done, and Dispose unloads through it.
    /// </summary>
    private BundleLoaderBase _loader = new BundleLoaderBase() { Connector = new HttpConnector() };
    private HeroConfig _config;
    private HeroInfo _info;

    /// <summary>
    /// Holds each child renderer's own sortingOrder as found when SetSorting ran, so
    /// ResetRendererOrders can reapply base plus SortingOrder without adding the offset twice.
    /// </summary>
    private Dictionary<Renderer, int> _renderToOrder = new Dictionary<Renderer, int>();

    public Vector3 Size
    {
        get
        {
            // Before an outline sprite is loaded the size is Vector3.one. Afterwards it is the
            // sprite's bounds scaled by the outline object's local scale, with z fixed at 1.
            return _outlineTexture == null ? Vector3.one : new Vector3(_outlineTexture.bounds.size.x * OutlineSprite.transform.localScale.x, _outlineTexture.bounds.size.y * OutlineSprite.transform.localScale.y, 1);
        }
    }

    void Awake()
    {
        SetSorting();
    }

    public void SetSorting ()
    {
        // A renderer found at order 2 with SortingOrder 100 ends at 102, and 2 is stored as its
        // base.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        int renderersLength = renderers.Length;
        for (int i = 0; i < renderersLength; ++i) {
            Renderer render = renderers[i];
            _renderToOrder[render] = render.sortingOrder;
            render.sortingLayerID = SortingLayerID;
            render.sortingOrder += SortingOrder;
        }
    }

    /// <summary>
    /// 设置英雄
    /// </summary>
    /// <param name="info"></param>
    public void SetHero(HeroInfo info)
    {
        // Outline, stars and skills are set synchronously; only the art requested by Build arrives
        // later.
        _info = info;
        SetOutline(_info.heroConfig.color);
        SetStar(_info.heroData.star);
        SetSkills(_info);

        _config = info.heroConfig;
        Build();
    }
    /// <summary>
    /// 设置英雄
    /// 为卡牌详细界面使用
    /// </summary>
    /// <param name="config"></param>
    public void SetHero(HeroConfig config)
    {
        SetOutline(config.color);
        SetStar(config.star);
        SetSkills(config);
        _config = config;
        Build();
    }
    /// <summary>
    /// 设置英雄技能图标
    /// </summary>
    /// <param name="info"></param>
    private void SetSkills(HeroInfo info)
    {
        int length = Skills.Length;
        proto.p_hero_skill skill = null;
        for(int i =0;i < length; ++i)
        {
            // Skill slot i reads key i + 1 of heroData.skills, so the first icon shows entry 1.
            // Entries with skill_id 0 or below leave that icon's sprite unchanged.
            skill =  info.heroData.skills[i + 1];
            if(skill.skill_id > 0)
            {
                SkillLvConfigInfo skillInfo = mySingleton<MySkillManager>.Instance.GetSkillConfig(skill.skill_id);
                Skills[i].SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(), "s" + skillInfo.config.icon);
            }
        }
    }
    private void SetSkills(HeroConfig config)
    {
        int length = Skills.Length;
        int skId = 0;
        for (int i = 0; i < length; ++i)
        {
            // Same mapping as the HeroInfo overload, but the ids come from the config's skill
            // list.
            skId = config.skills[i + 1];
            if (skId > 0)
            {
                SkillLvConfigInfo skillInfo = mySingleton<MySkillManager>.Instance.GetSkillConfig(skId);
                Skills[i].SetSprite(mySingleton<MyResourceManager>.Instance.GetSkillAtlas(), "s" + skillInfo.config.icon);
            }
        }
    }
	/// <summary>
	/// 设置外边框颜色
	/// </summary>
	/// <param name="color"></param>
	private void SetOutline (HeroColor color)
	{
        // The previous outline asset is released with Resources.UnloadAsset before the next one is
        // loaded.
        if (_outlineTexture != null)
        {
            Resources.UnloadAsset(_outlineTexture);
            _outlineTexture = null;
        }
		// The asset name ends with the integer value of the hero colour.
		_outlineTexture = Resources.Load<Sprite>(NativePath.Pkg_UIPath + "card/card_outline" + (int)color);
		OutlineSprite.sprite = _outlineTexture;
	}
	/// <summary>
	/// 设置星星
	/// </summary>
	/// <param name="star"></param>
    private void SetStar(int star)
	{
        int count = Stars.Length;
        for (int i = 0; i < count; i++)
        {
            // Shows the first star slots and hides the rest: star 3 with five slots activates
            // slots 0 to 2, and star 0 hides all.
            Stars[i].gameObject.SetActive(i < star);
        }
	}

	private void Build()
	{
        // Both bundle paths come from the config icon, prefixed with the resolved resource root.
        // They are stored so OnBundleLoaded and SetImages can find the bundles again.
        string path_card = "textures/hero_art/" + _config.icon + ".unity3d";
        _path_card = NativePath.GetRealResPath(path_card) + path_card;

        string path_name = "textures/hero_art_name/" + _config.icon + ".unity3d";
        _path_name = NativePath.GetRealResPath(path_name) + path_name;
        _loader.Load(_path_card, OnBundleLoaded);
        _loader.Load(_path_name, OnBundleLoaded);
	}

    private void OnBundleLoaded(object result)
    {
        // Both loads share this callback and may finish in either order, so images are set only on
        // the call that finds both bundles loaded.
        if (_loader.HasLoaded(_path_card) && _loader.HasLoaded(_path_name))
        {
            SetImages();
        }
    }

    private void SetImages()
    {
        // assign texture
        Sprite texture = (Sprite)_loader.Get(_path_card).Load(_config.icon.ToString(), typeof(Sprite));
        CardSprite.sprite = texture;
        texture = (Sprite)_loader.Get(_path_name).Load(_config.icon.ToString(), typeof(Sprite));
        NameSprite.sprite = texture;
        // The name sprite is moved right by half the width of the sprite just assigned.
        NameSprite.transform.localPosition = new Vector3(texture.bounds.size.x * 0.5f,0,0);
        if (OnCardCompleted != null)
        {
            OnCardCompleted(this);
        }
    }

    /// <summary>
    /// Reapplies the current layer and offset from the stored base orders.
    /// </summary>
    private void ResetRendererOrders ()
    {
        Dictionary<Renderer, int>.Enumerator enumerator = _renderToOrder.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Key.sortingLayerID = SortingLayerID;
            enumerator.Current.Key.sortingOrder = SortingOrder + enumerator.Current.Value;
        }
        enumerator.Dispose();
    }

    public void Dispose()
    {
        CardSprite.sprite = null;
        NameSprite.sprite = null;
        // Clearing the sprites before unloading keeps the renderers from holding sprites from the
        // unloaded bundles.
        _loader.UnloadAll(true);
    }
}
