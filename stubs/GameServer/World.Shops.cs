// Stand-in for the game's server: shops, the section charge offer, midas times and pit raids, from the world and the config tables.
using System;
using System.Collections.Generic;
using System.Linq;
using proto;

namespace GameServer
{
	public partial class World
	{
		/// <summary>
		/// The section charge offer: charging charge_goal gold within a period of days gives the gift.
		/// </summary>
		public class SectionCharge
		{
			public int gift;
			public int charge_goal;
			public int charged;
			public int days;
		}

		public List<t_goods_shop_info> shops = new List<t_goods_shop_info>();
		public SectionCharge section_charge;
		public int robpit_challenge_time;

		readonly Random _ShopRandom = new Random();

		/// <summary>
		/// What the login reply carries for the economy: the midas times of the VIP level and the
		/// open section charge offer, which ends with its period.
		/// </summary>
		void ShopsLogin(m_login_toc reply)
		{
			CurrentPlayer.midas_max_times = _GameConfigs.VipConfigList.Find(vip => vip.level == CurrentPlayer.vip_level).midas_times;
			if (section_charge == null || section_charge.charged >= section_charge.charge_goal)
				return;
			int period = section_charge.days * 86400;
			reply.section_charge = new t_section_charge_state
			{
				charge_need = section_charge.charge_goal - section_charge.charged, goods_tid = section_charge.gift,
				expire_time = reply.server_time - reply.server_time % period + period,
			};
		}

		/// <summary>
		/// A shop that vanishes is found anew once its time is over; a due refresh draws new goods
		/// until the next refresh hour of the day.
		/// </summary>
		object On(m_goods_shop_info_tos request)
		{
			ShopConfig config = _GameConfigs.ShopConfigList.Find(item => (int)item.id == request.shop_id);
			if (config == null)
				return new m_goods_shop_info_toc { result = Result.NotFound };
			if (CurrentPlayer.level < config.level)
				return new m_goods_shop_info_toc { result = Result.LevelTooLow };
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			t_goods_shop_info shop = shops.Find(item => item.shop_id == request.shop_id);
			if (shop == null || shop.disappear_time > 0 && shop.disappear_time <= now)
			{
				shops.Remove(shop);
				shop = new t_goods_shop_info { shop_id = request.shop_id, disappear_time = config.disappear_time > 0 ? now + config.disappear_time : 0 };
				shops.Add(shop);
			}
			if (shop.refresh_time <= now)
			{
				shop.shop_goods.Clear();
				foreach (GoodsConfig ware in _GameConfigs.GoodsConfigList.Where(item => item.price > 0 && item.lv <= CurrentPlayer.level).OrderBy(item => _ShopRandom.Next()).Take(6))
					shop.shop_goods.Add(new p_shop_goods { goods_tid = ware.id, num = ware.max_overlap > 1 ? 5 : 1 });
				int day = now - now % 86400;
				int hour = config.refresh_time.FirstOrDefault(h => day + h * 3600 > now, config.refresh_time[0] + 24);
				shop.refresh_time = day + hour * 3600;
			}
			return new m_goods_shop_info_toc { result = Result.Ok, shop_info = shop };
		}

		object On(m_robpit_challenge_tos request)
		{
			RobpitConfigCollection robpit = mySingleton<MyConfigManager>.Instance.GetCollection<RobpitConfigCollection>("robpit");
			int now = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
			m_robpit_challenge_toc reply = new m_robpit_challenge_toc { result = Result.Ok };
			if (!robpit.AwardsConfig.Exists(item => item.tree_id == request.tree_id && item.pit_id == request.pit_id))
				reply.result = Result.NotFound;
			else if (CurrentPlayer.level < robpit.CommonConfig.level)
				reply.result = Result.LevelTooLow;
			else if (now - robpit_challenge_time < robpit.CommonConfig.challenge_cd * 60)
				reply.result = Result.CoolingDown;
			else
			{
				reply.challenge_time = robpit_challenge_time = now;
				reply.seed = _ShopRandom.Next();
			}
			return reply;
		}
	}
}
