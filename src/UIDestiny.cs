/*
 * Panel that shows the localized destiny text on each activation, opens the destiny list from its
 * button and closes when its mask is clicked.
 */
using UnityEngine;

public class UIDestiny : UIPanelBase
{
    /// <summary>
    /// 领取按钮
    /// </summary>
    public tk2dUIItem Button;
    /// <summary>
    /// 宣言
    /// </summary>
    public TextMesh Desc;

    protected override void _Awake()
    {
        base._Awake();
        Button.OnClick += Button_OnClick;
    }

    protected override void _OnActived()
    {
        base._OnActived();

        Desc.text = mySingleton<MyLanguageManager>.Instance.GetSysText("destiny_desc");
    }

    protected override void _OnMaskClick()
    {
        base._OnMaskClick();
        Close();
    }

    void Button_OnClick()
    {
        mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_DestinyList);
    }
}
