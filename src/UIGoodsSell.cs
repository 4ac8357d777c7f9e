/*
 * A sell dialog for one goods node. SetGoodsInfo must run first, because every handler reads
 * _info. The left and right buttons adjust the quantity, and holding one repeats the step from
 * FixedUpdate. Max selects the whole stack, and Sell sends the quantity to the shop through the
 * net manager.
 */
using UnityEngine;

public class UIGoodsSell : UIPopBase
{
    public UIGoodsItem Icon;
    public TextMesh GoodsName;
    public TextMesh Text_Price;
    public TextMesh Text_PriceTotal;
    public TextMesh Text_GoodsName;
    public TextMesh Text_SellNumber;

    public tk2dUIItem ButtonLeft;
    public tk2dUIItem ButtonRight;
    public tk2dUIItem ButtonMax;
    public tk2dUIItem ButtonSell;
    public tk2dUIItem ButtonClose;
	
	private GoodsNode _info;
	private tk2dUIItem _currentDownButton;
    private int _number;
    private int _step;
	
	protected override void _Awake()
	{
		base._Awake();
		ButtonLeft.OnDownUIItem += OnButtonDown;
		ButtonRight.OnDownUIItem += OnButtonDown;
		ButtonLeft.OnUpUIItem += OnButtonUp;
		ButtonRight.OnUpUIItem += OnButtonUp;
		
		ButtonClose.OnClick += OnCloseClick;
		ButtonMax.OnClick += OnMaxClick;
		ButtonSell.OnClick += OnSellClick;
	}
	
	private void OnCloseClick()
	{
		Close();
	}
	
	private void OnMaxClick()
	{
        _number = this._info.Number;
		UpdatePrice();
	}
	
	private void OnSellClick()
	{
        if (_number > 0 && _number <= this._info.Number)
        {
            mySingleton<MyNetManager>.Instance.goodsController.Shop_Sell(this._info.Id, this._number);
        }
	}

    private void OnButtonDown(tk2dUIItem item)
    {
        if (_currentDownButton == null)
        {
            // The first press arms a 20-step delay before auto-repeat begins.
            _step = 20;
        }
        _currentDownButton = item;
        if (_currentDownButton == ButtonLeft)
        {
            // The quantity stays between 1 and the owned Number.
            _number = Mathf.Max(1, _number - 1);
        }
        else
        {
            _number = Mathf.Min(this._info.Number, _number + 1);
        }
        UpdatePrice();
    }

    private void OnButtonUp(tk2dUIItem item)
    {
        _currentDownButton = null;
    }
	
	private void UpdatePrice()
	{
        this.Text_SellNumber.text = this._number + "/" + this._info.Number;
        // The total is the unit price times the quantity; for example, price 50 and 3 units gives
        // 150.
        Text_PriceTotal.text = (this._info.Config.price * _number).ToString();
	}

    private void FixedUpdate()
    {
        if (_currentDownButton != null)
        {
            // While a button is held, the 21st fixed step repeats the press. After that it repeats
            // every 5th step, because _step restarts at 4 and counts down to 0.
            if (_step <= 0)
            {
                OnButtonDown(_currentDownButton);
                _step = 4;
            }
            else
            {
                _step--;
            }
        }
    }

	public void SetGoodsInfo(GoodsNode info)
	{
		this._info = info;
		 // Consumables of subtype 14 start at the full stack; everything else starts at 1.
		 _number = info.Config.type == GoodsType.Consumable && info.Config.subtype == 14 ? this._info.Number : 1;
		Icon.SetData(info);
        this.Text_GoodsName.text = StringUtil.WarpWord(info.Config.name, 18);
        this.Text_Price.text = _info.Config.price.ToString();
		UpdatePrice();
	}
}
