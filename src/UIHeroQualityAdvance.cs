/*
 * Popup for advancing a hero's quality. It shows the hero's frame, level, stars and quality name
 * beside the same hero at the next stage, with a progress bar for the required material. setData
 * must run first, because it stores the hero, the cost entry and the material collection that the
 * button handlers read. The quality button asks for confirmation in a message box and then sends
 * an upgrade request. The explain button opens an intro popup for the same hero.
 */
using proto;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIHeroQualityAdvance : UIPopBase
{
    HeroInfo hero;

    public tk2dBaseSprite HeroIcon;
    public tk2dBaseSprite HeroIconColor;
    public TextMesh HeroLevel;
    public UIStars HeroStars;
    public TextMesh HeroQualityLabel;

    public tk2dBaseSprite NewHeroIcon;
    public tk2dBaseSprite NewHeroIconColor;
    public TextMesh NewHeroLevel;
    public UIStars NewHeroStars;
    public TextMesh NewHeroQualityLabel;
    public TextMesh Fightingforce;
    public tk2dUIProgressBar _HeroAdvanceProgressBar;
    public TextMesh ProgressbarLabel;

    public tk2dUIItem BtnExplain;
    public tk2dUIItem BtnGetStone;
    public tk2dUIItem BtnQuality;
    protected override void _Awake()
    {
        base._Awake();
        BtnExplain.OnClick += OnBtnExplain;
        BtnQuality.OnClick += OnBtnQuality;
        BtnGetStone.OnClick += onGetStone;
    }
    /// <summary>
    /// Cached by setData for OnBtnQuality; both stay null until setData has run.
    /// </summary>
    GoodsTypeCollection collection;
    HeroQualiytConsume taskQuality;
    protected override void _OnActived()
    {
        base._OnActived();
        UpdateList();
    }
    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
    }
    public void UpdateList()
    {
    }
    public void UpdateHeroQualityAdvance()
    {
		UpdateList ();
            
	}
    public void setData(IGridDataHolder data)
    {
        // Only the first material slot of the cost entry is used, both here and in OnBtnQuality.
        int goodsIndex = 0;
         // data must be a HeroInfo; any other holder leaves hero null and the next line throws.
         hero = data as HeroInfo;
        // The cost entry is looked up by the hero's current color, and its next_stage supplies the
        // frame and quality name of the New* widgets.
        taskQuality = mySingleton<MyHeroManager>.Instance.GetHerQualityInfo(hero.heroData.color);
        collection = MyGoodsManager.Instance.GetCollection(taskQuality.goods_tid[goodsIndex]);
        _stone.SetSprite(collection.Config.icon.ToString());
        ProgressbarLabel.text = string.Format("{0}/{1}", collection.Count, taskQuality.goods_num[goodsIndex].ToString());
        // The bar is clamped: 12 owned of 10 needed shows 1, while 3 of 10 gives 0.3.
        if (taskQuality.goods_num[goodsIndex] <= collection.Count)
        {
            _HeroAdvanceProgressBar.Value = 1f;
        }
        else
        {
            _HeroAdvanceProgressBar.Value = (float)collection.Count / (float)taskQuality.goods_num[goodsIndex];
        }

        HeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + hero.heroConfig.icon);
        HeroIconColor.SetSprite("hero_icon_frame_" + (ushort)hero.heroData.color);
        HeroLevel.text = hero.heroData.level.ToString();
        HeroStars.SetValueWithoutAnimation(hero.heroData.star);
        HeroStars.SortingOrder = 210;

		
        HeroQualityLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + hero.heroData.color.ToString());

        // The new panel reuses the icon, level and stars, and takes only the frame and quality
        // name from next_stage.
        NewHeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + hero.heroConfig.icon);
        NewHeroIconColor.SetSprite("hero_icon_frame_" + (ushort)taskQuality.next_stage);
        NewHeroLevel.text = hero.heroData.level.ToString();
        NewHeroStars.SetValueWithoutAnimation(hero.heroData.star);
        NewHeroStars.SortingOrder = 210;

        NewHeroQualityLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + taskQuality.next_stage.ToString());
    }

    public void OnBtnExplain()
    {
        UIHeroQualityIntro introui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HeroQualityIntro) as UIHeroQualityIntro;
        introui.setData(hero);
    }
    public void OnBtnQuality()
    {
        // This is the same test as the progress bar, so a full bar leads to confirmation and
        // anything less only shows a hint text.
        if (taskQuality.goods_num[0] <= collection.Count)
        {
            mySingleton<MyUIManager>.Instance.ShowMessageBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_quality_tint"), taskQuality.goods_num[0], hero.heroConfig.name), UIMessageBoxType.OkCancel, (type) =>
            {
                if (type == UIMessageBoxConfirmType.OK)
                {
                    proto.m_hero_upgrade_stage_tos tos = new proto.m_hero_upgrade_stage_tos();
                    tos.hero_id = hero.id;
                    // The request names the Id of the first entry in the collection and the full
                    // required count.
                    tos.goods_list.Add(new p_goods_list() { goods_id = collection.List.First.Value.Id, num = taskQuality.goods_num[0] });
                    mySingleton<MyNetManager>.Instance.heroController.HeroQualityAdvance(tos);
                    // The popup closes right after sending and does not wait for a reply.
                    _OnMaskClick();
                }
            });
        }
        else
        {
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_starup_material_tint"));
        }
    }

    public tk2dBaseSprite _stone;
    public void onGetStone()
    {
    }
}
