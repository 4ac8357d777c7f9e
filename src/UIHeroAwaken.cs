/*
 * Popup that shows a hero's awakening. One panel shows the current icon, frame, quality, level and
 * stars, next to a preview that uses a target colour from the awaken_condition game config, along
 * with a grid of awakening tasks. setData stores the hero and fills both panels. UpdateList runs
 * on activation and on task or hero updates; it refills the task grid and shows either the awaken
 * button or the explain button. Confirming the awaken sends one request listing the required goods
 * and then closes the popup.
 */
using proto;
using System.Collections.Generic;

using UnityEngine;


public class UIHeroAwaken : UIPopBase, ITaskModule
{
    public GridLayout content;
    /* -------前进度面板-------*/
    public tk2dBaseSprite HeroIcon;
    public tk2dBaseSprite HeroIconColor;
    public TextMesh HeroLevel;
    public UIStars HeroStars;
    public TextMesh HeroQualityLabel;
    /* -------后进度面板-------*/
    public tk2dBaseSprite NewHeroIcon;
    public tk2dBaseSprite NewHeroIconColor;
    public TextMesh NewHeroLevel;
    public UIStars NewHeroStars;
    public TextMesh NewHeroQualityLabel;

    private HeroInfo _hero;
    private int[] ConfigurationList;
    public tk2dUIItem BtnAwaken;
    public tk2dUIItem BtnExplain;
    private HeroAwakenConsume AwakenHeroInfo;
    private List<IGridDataHolder> _dataList = new List<IGridDataHolder>();

    protected override void _Awake()
    {
        base._Awake();
        BtnAwaken.OnClick += onClickAwaken;
        BtnExplain.OnClick += onClickExplain;
    }

    protected override void _OnActived()
    {
        base._OnActived();
        UpdateList();
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
    }

    public override void Dispose()
    {
        base.Dispose();
    }

    public void UpdateTaskModule()
    {

        UpdateList();
    }

    public void UpdateList()
    {
        // _hero must already be set by setData, because activation runs this method.
        HeroAwakenConsume taskInfo = mySingleton<MyHeroManager>.Instance.GetHeroAwakenInfo(_hero.heroData.avatar);
        // task_list has its first and last character dropped before splitting on commas: a value
        // like "[3,7]" becomes "3,7" and then the ids "3" and "7".
        string taskIds = taskInfo.task_list.Substring(1, taskInfo.task_list.Length - 2);
        Debug.Log("taskID : " + taskIds);
        string[] strTask = taskIds.Split(',');
        mySingleton<MyTaskManager>.Instance.GetAwakenTaskList(_dataList, TaskType.Awaken, strTask);
        content.SetData(_dataList, null);

        AwakenHeroInfo = mySingleton<MyHeroManager>.Instance.GetHeroAwakenInfo(_hero.heroData.avatar);

        bool state = false;

        // The awaken button needs an empty task list, and only then are the goods checked.
        if (_dataList.Count == 0)
        {
            state = true;
        }

        HeroAwakenConsume info = mySingleton<MyHeroManager>.Instance.GetHeroAwakenInfo(_hero.heroData.avatar);
        if (state)
        {
            for (int i = 0; i < info.goods_tid.Length; i++)
            {
                // Each slot with a nonzero goods type needs at least goods_num items in its
                // collection. A single slot that falls short hides the awaken button and shows the
                // explain button instead.
                if (info.goods_tid[i] != 0)
                {
                    GoodsTypeCollection collection = MyGoodsManager.Instance.GetCollection(info.goods_tid[i]);
                    if (collection.Count < info.goods_num[i])
                    {
                        state = false;
                    }
                }
            }
        }
        BtnAwaken.gameObject.SetActive(state);
        BtnExplain.gameObject.SetActive(!state);
    }

    public void UpdateHeroAwaken()
    {
       
        UpdateList();
    }

    public void setData(IGridDataHolder data)
    {
        _hero = data as HeroInfo;

        string json = mySingleton<MyConfigManager>.Instance.GetGameConfig("awaken_condition");
        json = GameUtility.ReplaceJSONArray(json);
        // Index 3 of this array supplies the colour for the preview frame and quality label; the
        // preview keeps the current level and stars.
        int[] configList = LitJson.JsonMapper.ToObject<int[]>(json);

        HeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _hero.heroConfig.icon);
        HeroIconColor.SetSprite("hero_icon_frame_" + (ushort)_hero.heroData.color);
        HeroQualityLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + _hero.heroData.color);
        HeroLevel.text = _hero.heroData.level.ToString();
        HeroStars.SetValueWithoutAnimation(_hero.heroData.star);
        HeroStars.SortingOrder = 210;

        NewHeroIcon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _hero.heroConfig.icon);
        NewHeroIconColor.SetSprite("hero_icon_frame_" + configList[3]);
        NewHeroQualityLabel.text = mySingleton<MyLanguageManager>.Instance.GetSysText("hero_color_" + configList[3]);
        NewHeroLevel.text = _hero.heroData.level.ToString();
        NewHeroStars.SetValueWithoutAnimation(_hero.heroData.star);
        NewHeroStars.SortingOrder = 210;
    }

    public void onClickAwaken()
    {
        // The confirm text uses the first goods amount and the hero name; nothing is sent unless
        // OK is chosen.
        mySingleton<MyUIManager>.Instance.ShowMessageBox(string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("hero_quality_tint"), AwakenHeroInfo.goods_num[0], _hero.heroConfig.name), UIMessageBoxType.OkCancel, (type) =>
        {
            if (type == UIMessageBoxConfirmType.OK)
            {
                m_hero_revolution_tos tos = new m_hero_revolution_tos();
                tos.hero_id = _hero.id;
                for (int i = 0; i < AwakenHeroInfo.goods_num.Length; i++)
                {
                    if (AwakenHeroInfo.goods_num[i] != 0)
                    {
                        GoodsTypeCollection collection = MyGoodsManager.Instance.GetCollection(AwakenHeroInfo.goods_tid[i]);
                        // Each needed goods type adds the id of the first item in its collection,
                        // with the configured amount.
                        tos.goods_list.Add(new p_goods_list() { goods_id = collection.List.First.Value.Id, num = AwakenHeroInfo.goods_num[i] });
                    }
                }
                mySingleton<MyNetManager>.Instance.heroController.HeroAwaken(tos);
                // Closes the popup through the same path as a mask click.
                _OnMaskClick();
            }
        });
    }

    public void onClickExplain()
    {
        UIHeroAwakenIntro intro = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_HeroAwakenIntro) as UIHeroAwakenIntro;
        // The intro popup receives the same hero this popup was given.
        intro.setData(_hero);
    }
}
