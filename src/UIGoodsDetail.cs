/*
 * A sliding detail pane for one goods item, used by the backpack and fragments panels. SetDetail
 * stores the item, slides the pane in and calls UpdateInfo. UpdateInfo fills the text fields and,
 * based on the goods type, shows one or two buttons and binds each to a ButtonFunc through
 * SetButtonFunc. Clicks on any of the three buttons go to OnButtonClick, which looks up the bound
 * function and then opens another UI or sends a goods request through the net manager. Show, Hide
 * and Reset move the pane through its UIMoving component, and IsShow reports that component's
 * state.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

public class UIGoodsDetail : MonoBehaviour
{
	public TextMesh Name;
	public UIGoodsItem GoodsIcon;
	public TextMesh Count;
	public TextMesh Property;
    public tk2dSlicedSprite PropertyBg;
	public TextMesh Desc;
	public TextMesh Price;
    public tk2dUIItem ButtonSingle;
    public tk2dUIItem ButtonLeft;
    public tk2dUIItem ButotnRight;
    public UIMoving Moving;

	private GoodsNode _Info;
	private bool _IsShow = false;

	/// <summary>
	/// The member names double as language keys: SetButtonFunc labels a button with GetSysText of
	/// the name. Renaming a member therefore changes which text the button shows.
	/// </summary>
	public enum ButtonFunc
	{
		backpack_sell,
		backpack_use_consumable,
		backpack_equip,
        backpack_compose,
        backpack_box,
        backpack_handbook,
	}

	/// <summary>
	/// Maps each visible button to its current action. UpdateInfo rebinds the buttons on every
	/// call, overwriting earlier entries.
	/// </summary>
	private readonly Dictionary<tk2dUIItem, ButtonFunc> ButtonFuncs = new Dictionary<tk2dUIItem, ButtonFunc>();

	void Awake ()
	{
        // All three buttons share one handler, and the dictionary lookup tells them apart.
        ButtonSingle.OnClickUIItem += OnButtonClick;
		ButtonLeft.OnClickUIItem += OnButtonClick;
		ButotnRight.OnClickUIItem += OnButtonClick;
	}
	
	public void SetDetail(GoodsNode info)
	{
		_Info = info;
		if(_IsShow == false)
			Show();
		UpdateInfo();
	}

	public void SetSingleButton()
	{
		ButtonSingle.gameObject.SetActive (true);
		ButtonLeft.gameObject.SetActive (false);
		ButotnRight.gameObject.SetActive (false);
	}

	public void SetDoubleButton()
	{
		ButtonSingle.gameObject.SetActive (false);
		ButtonLeft.gameObject.SetActive (true);
		ButotnRight.gameObject.SetActive (true);
	}

    private void OnButtonClick(tk2dUIItem item)
    {
		ButtonFunc func;
        // A button that was never bound has no entry, so clicking it does nothing.
        if (ButtonFuncs.TryGetValue(item, out func))
        {
            switch (func)
            {
                case ButtonFunc.backpack_equip:
                    UIConsumableHerolist heroList = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_ConsumableHeroList) as UIConsumableHerolist;
                    heroList.SetGoodsInfo(_Info);
                    break;
                case ButtonFunc.backpack_sell:
                    UIGoodsSell sell = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_GoodsSell) as UIGoodsSell;
                    sell.SetGoodsInfo(_Info);
                    break;
				case ButtonFunc.backpack_use_consumable://使用消耗品
		                // An Exp consumable opens the heroes UI instead of being used directly.
		                // Any other consumable sends a request to use one unit.
		                if(_Info.Config.subtype == (int)GoodsSubType.Consumable_Exp)
						{
							mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Heroes);
						}
                        else
                        {
                            mySingleton<MyNetManager>.Instance.goodsController.UseGoodsConsumables(_Info.Id, 1);
                        }
                    break;
				case ButtonFunc.backpack_compose://物品合成key
                        ComposeConfig compose_config = MyGoodsManager.Instance.GetComposeConfigByMaterialId(_Info.TypeId);
                        // If there is no compose config, nothing happens. A config with max_count
                        // 0 shows the not-enough-materials message instead of requesting one
                        // compose.
                        if (compose_config != null)
                        {
                            if (compose_config.max_count > 0)
                            {
                                mySingleton<MyNetManager>.Instance.goodsController.GoodsCompose(compose_config, 1);
                            }
                            else
                            {
                                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("compose_material_notenough"));
                            }
                        }                
                    break;
                case ButtonFunc.backpack_box://物品使用
					// For subtype 11 the box itself is not used. The code looks up goods whose
					// type id is this config id minus 1000 (for example, 5012 gives 4012). If at
					// least one is owned, it uses the first node of that collection; otherwise it
					// shows the box error text.
					if(_Info.Config.subtype == 11)
					{
						if(MyGoodsManager.Instance.GetCountByTypeID(_Info.Config.id - 1000) > 0)
						{
							GoodsTypeCollection collection = MyGoodsManager.Instance.GetCollection(_Info.Config.id - 1000);
							mySingleton<MyNetManager>.Instance.goodsController.UseBox(collection.List.First.Value.Id);
						}
                        else
                        {
                            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("goods_box_error"));
                        }
					}
					else
					{
						mySingleton<MyNetManager>.Instance.goodsController.UseBox(_Info.Id);
					}
                    break;
                case ButtonFunc.backpack_handbook:
                    // Only equipment opens the handbook; for any other type the click is ignored.
                    if (_Info.Config.type == GoodsType.Equip)
                    {
				        // A new layer is created before the equipment handbook is shown.
				        mySingleton<MyUIManager>.Instance.UI_Control.CreateLayer();
				        UIHandbook_Equip equip_handbook = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Handbook_Equip) as UIHandbook_Equip;
				        equip_handbook.SetData(MyGoodsManager.Instance.GetCollection(_Info.Config.id));
                    }
                    break;
            }
        }
    }

	private void SetButtonFunc(tk2dUIItem button, ButtonFunc func)
	{
        // The button needs a TextMesh somewhere among its children to hold the label.
        TextMesh text = button.GetComponentInChildren<TextMesh>();
        text.text = mySingleton<MyLanguageManager>.Instance.GetSysText(func.ToString());
        ButtonFuncs[button] = func;
	}
	
	private void UpdateInfo()
	{
		// If the item is missing or has a positive HeroID, the pane closes instead of showing
		// details.
		if (_Info == null || _Info.HeroID > 0)
		{
			Hide();
			return;
		}
		
		Name.text = _Info.Config.name;
        // Regex.Unescape turns escape sequences in the config text, such as \n, into real
        // characters before the text is wrapped at 34.
        Desc.text = StringUtil.WarpWord(Regex.Unescape(_Info.Config.desc), 34);
		Price.text = _Info.Config.price.ToString();
        // The stack count appears only for stackable goods (max_overlap above 1). It fills the
        // backpack_count format with the current Number.
        Count.text = _Info.Config.max_overlap > 1 ? string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("backpack_count"), _Info.Number) : string.Empty;

		StringBuilder builder = new StringBuilder();

		// Every branch sets both the property text and the button layout, so the pane always
		// matches the current item's type.
		switch (_Info.Config.type)
		{
            case GoodsType.Equip:
                builder.AppendLine(GameUtility.GetBaseEquipPropDesc(_Info, "{0}+{1}"));

                if (_Info.Config.suit_id > 0)
                {
					// Suit text is added only when suit_id is above 0. Two color formats are
					// passed so the suit description can color its lines two ways.
					builder.AppendLine(mySingleton<MyLanguageManager>.Instance.GetSysText("specified_suitdesc") + GameUtility.GetSuitPropDesc(_Info, null, "<color=#00ff00>{0}</color>", "<color=#888888>{0}</color>"));
                }
                SetDoubleButton();
                SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
                SetButtonFunc(ButotnRight, ButtonFunc.backpack_handbook);
				break;
            case GoodsType.Fragments:
                builder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 34));
                SetDoubleButton();
                SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
                SetButtonFunc(ButotnRight, ButtonFunc.backpack_compose);       
                break;
            case GoodsType.Consumable:
                 // Only HpAndEnergy and Exp consumables get a use button; other consumables can
                 // only be sold.
                 if(_Info.Config.subtype == (int)GoodsSubType.Consumable_HpAndEnergy || _Info.Config.subtype == (int)GoodsSubType.Consumable_Exp)
                 {
                    builder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 34));
                    SetDoubleButton();
                    SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
                    SetButtonFunc(ButotnRight, ButtonFunc.backpack_use_consumable);                   
                 }
                 else
                 {
                    builder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 34));
                    SetSingleButton();
                    SetButtonFunc(ButtonSingle, ButtonFunc.backpack_sell);
                 }
                 break;
            case GoodsType.Box :
                builder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 34));
                SetDoubleButton();
                SetButtonFunc(ButtonLeft, ButtonFunc.backpack_sell);
                SetButtonFunc(ButotnRight, ButtonFunc.backpack_box); 
                break;
            default:
				builder.AppendLine(StringUtil.WarpWord(Regex.Unescape(_Info.Config.attr_desc), 34));
                SetSingleButton();
                SetButtonFunc(ButtonSingle, ButtonFunc.backpack_sell);
                break;
        }

		Property.text = builder.ToString();
        GoodsIcon.SetData(_Info);
	}
	
	public GoodsNode Info
	{
		get
		{
			return _Info;
		}
	}

	public void Show()
	{
        // Showing a pane that is already visible does nothing, so repeated SetDetail calls don't
        // restart the slide.
        if (Moving.IsShow == false)
        {
            Moving.Show();
            Moving.MoveTo(Moving.OriginPosition);
        }
    }
	
	public void Hide()
	{
        // Slides the pane to the absolute x = -1000 and hides it only when the move finishes,
        // through the callback.
        if (Moving.IsShow == true)
        {
            Vector3 position = Moving.OriginPosition;
            position.x = -1000;
            Moving.MoveTo(position, Moving.Hide);
        }
	}

    public void Reset()
    {
        // Unlike Hide, Reset moves 1000 units left of the origin and hides the pane at once,
        // whether it was showing or not. The panels call it at wake and on disposal.
        Vector3 position = Moving.OriginPosition;
        position.x -= 1000;
        Moving.MoveTo(position);
        Moving.Hide();
    }

    public bool IsShow
    {
        get
        {
            return Moving.IsShow;
        }
    }
}
