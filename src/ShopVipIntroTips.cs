/*
 * Shows a countdown tip for the current section charge offer. On show it looks up the charge
 * state, finds a hero card among the offer's gift goods and starts the timer. The timer's
 * formatter then builds the text from the remaining time, the charge needed and the hero's name.
 */
using System;
using proto;
using UnityEngine;


public class ShopVipIntroTips : DockedTips
{
  public TextMesh Desc;
  public tk2dSlicedSprite Back;
  public UITimerCounter TimerCounter;
  private string _timerFormat;
  private t_section_charge_state state;
  private HeroConfig heroConfig;

  protected override void _Awake()
  {
    base._Awake();
   
    // The formatter and its format are set once here; _SetShow only starts the countdown.
    TimerCounter.Formater = MyTimerFormater;
    TimerCounter.Format = mySingleton<MyLanguageManager>.Instance.GetSysText("shop_vip_intro_tipsformat");;
    _timerFormat = mySingleton<MyLanguageManager>.Instance.GetSysText("shop_vip_intro_tips");
  }

 
  private string MyTimerFormater(TimeSpan timeSpan, string format)
  {
    // Returns empty text until _SetShow has found both a state and a hero config.
    if (state == null || heroConfig == null) return string.Empty;
    string str = string.Format(format, timeSpan.Days, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds);
    str = string.Format(_timerFormat,state.charge_need, str, heroConfig.name).WarpWord(36);
    Back.dimensions = new Vector2(Desc.renderer.bounds.size.x + 50f, Desc.renderer.bounds.size.y + 50f);
    return str;
  }

  protected override void _SetData(ITipData value)
  {
  }

  protected override void _SetShow()
  {
    base._SetShow();
    try
    {
      state = mySingleton<MyChargeManager>.Instance.GetSectionChargeState();
      if (state == null) return;
      GiftConfig config = mySingleton<MyChargeManager>.Instance.GetGiftConfig(state.goods_tid);
      GoodsConfig goodconf = null;
      // The last hero card in the gift's list wins, since each match overwrites goodconf.
      foreach (int goods_id in config.goods_id)
      {
        GoodsConfig goodconst = MyGoodsManager.Instance.GetGoodsConfig(goods_id);
        if (goodconst != null && goodconst.type == GoodsType.HeroCard)
        {
          goodconf = goodconst;
        }
      }
      if (goodconf == null) return;
      heroConfig = mySingleton<MyHeroManager>.Instance.GetHeroConfig(goodconf.other_data);
      if (heroConfig == null) return;
      // Remaining time is the expiry minus the current server time.
      TimerCounter.StartCountDown(state.expire_time - ServerTime.Time);
      Back.dimensions = new Vector2(Desc.renderer.bounds.size.x + 50f, Desc.renderer.bounds.size.y + 50f);
    }
    catch (Exception)
    {
      Debug.LogError("error");
    }
  }
}
