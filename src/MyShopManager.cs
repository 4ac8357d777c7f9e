/*
 * Keeps shop states sent by the server, together with the shop configs from the "game" config,
 * inside a lazily created Unity component. SetShopInfo creates or updates a pool entry, marks it
 * dirty and reschedules a coroutine that removes the shop with the earliest nonzero disappear time
 * once that time has passed. A repeating timer, aligned to the minute, requests fresh data for
 * dirty shops whose refresh time has passed. ShopDiscover requests a newly found shop's data. In
 * the main scene it shows the shop tint at once; elsewhere the tint waits until the main scene
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using sydaLio;
using Misc.Core.Signals;

using UnityEngine;
using proto;

public class MyShopManager : MonoBehaviour {
    public static MyShopManager _instance;
    public static MyShopManager Instance {
        get {
            if (_instance == null) {
                _instance = Framework.CreateComponent<MyShopManager>(true);
            }
            return _instance;
        }
    }

    public static void DisposeInstance() {
        if (_instance != null) {
            // Destroys the component rather than its GameObject. Clearing the field lets Instance
            // create a new component.
            GameObject.Destroy(_instance);
            _instance = null;
        }
    }

    private bool _initialized;

    private ShopInfo _infoToDisappear;
    private ShopID _shopDiscoverd;

    private readonly Dictionary<ShopID, ShopInfo> _shopPool = new Dictionary<ShopID, ShopInfo>();
    private readonly Dictionary<ShopID, ShopConfig> _shopConfigPool = new Dictionary<ShopID, ShopConfig>();

    public void Initialize() {
        if (!_initialized) {
            var configCollection = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
            var configCount = configCollection.ShopConfigList.Count;

            for (int i = 0; i < configCount; ++i) {
                var config = configCollection.ShopConfigList[i];
                _shopConfigPool[config.id] = config;
            }

            _initialized = true;

            // 定期刷新商品显示
            var start = 60 - ServerTime.Time % 60 + 1;
            InvokeRepeating("InvokedTimerUpdate", start, 60);
        }
    }

    public ShopConfig GetShopConfig(ShopID id) {
        ShopConfig config = null;
        _shopConfigPool.TryGetValue(id, out config);
        return config;
    }

    public ShopInfo SetShopInfo(t_goods_shop_info shopData) {
        ShopInfo info = null;

        ShopID shop_id = (ShopID)shopData.shop_id;

        // A new entry looks up its config once; later updates only replace ShopData.
        if (!_shopPool.TryGetValue(shop_id, out info)) {
            info = new ShopInfo() {
                Id = shop_id
            };

            info.Config = GetShopConfig(shop_id);

            _shopPool.Add(shop_id, info);
        }

        info.ShopData = shopData;

        // Being dirty lets the minute timer request the shop again once its refresh time has
        // passed.
        info.IsDirty = true;
        if (info.ShopData != null && info.ShopData.disappear_time > 0 && SceneBuildingControl.Instance != null) {
            SceneBuildingControl.Instance.CheckBuildings();
        }

        CheckDisapperTime();

        return info;
    }

    void OnLevelWasLoaded(int level_id) {
        if (level_id == (int)MySystemManager.LevelLevel.Scene) {
            if (_shopDiscoverd == ShopID.None) {
                return;
            }

            SceneBuildingControl.Instance.CheckBuildings();
            var ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Shop_MysteryTint) as UIMysteryShopTint;
            ui.SetShop(_shopDiscoverd);

            // Clearing the pending id means the tint is shown only once per discovery.
            _shopDiscoverd = ShopID.None;
        }
    }

    void ShopDisappear(ShopID id) {
        _shopPool.Remove(id);

        // Records the removal as a ShopInfoModel carrying this id.
        mySingleton<MyModelManager>.Instance.AddModel(new model.ShopInfoModel { ShopID = id }, false);

        SceneBuildingControl.Instance.CheckBuildings();
    }

    public void ShopDiscover(ShopID id) {
        mySingleton<MyNetManager>.Instance.goodsController.GetShopInfo((int)id);

        if (Application.loadedLevel == (int)MySystemManager.LevelLevel.Scene) {
            var ui = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Shop_MysteryTint) as UIMysteryShopTint;
            ui.SetShop(id);

            SceneBuildingControl.Instance.CheckBuildings();
        } else {
            // Only the most recently discovered id is kept for the next main scene load.
            _shopDiscoverd = id;
        }
    }

    public bool ShopAvailable(ShopID shopID) {
        ShopInfo info = null;
        if (_shopPool.TryGetValue(shopID, out info)) {
            // A disappear_time of zero means the shop does not expire. With a disappear_time of
            // 500, a query at 500 removes the shop and returns false.
            if (info.ShopData.disappear_time != 0 && info.ShopData.disappear_time <= ServerTime.Time) {
                ShopDisappear(shopID);
                return false;
            }
            return true;
        }

        return false;
    }

    /// <summary>
    /// Schedules the shop that disappears first; each call's coroutine replaces the earlier ones.
    /// </summary>
    void CheckDisapperTime() {
        var maxTime = 0;
        ShopInfo shopToDisappear = null;

        var infos = _shopPool.Values;
        foreach (var info in infos) {
            if (info.ShopData.disappear_time > 0) {
                // Keeps the smallest positive disappear_time: with 300 and 200, shop 200 is
                // chosen.
                if (maxTime == 0 || maxTime > info.ShopData.disappear_time) {
                    maxTime = info.ShopData.disappear_time;
                    shopToDisappear = info;
                }
            }
        }

        if (shopToDisappear != null) {
            _infoToDisappear = shopToDisappear;

            StopAllCoroutines();
            // Waits until that moment: a target of 200 at time 150 gives a 50 second wait.
            StartCoroutine(InvokeCheckDisappear(maxTime - ServerTime.Time));
        }
    }

    IEnumerator InvokeCheckDisappear(float seconds) {
        yield return new WaitForSeconds(seconds);

        // Checked again after the wait because ShopData may have been replaced meanwhile.
        // Afterwards the next earliest shop is scheduled.
        if (_infoToDisappear != null && _infoToDisappear.ShopData.disappear_time <= ServerTime.Time && _infoToDisappear.ShopData.disappear_time > 0) {
            ShopDisappear(_infoToDisappear.Config.id);
            _infoToDisappear = null;
        }

        CheckDisapperTime();
    }

    void InvokedTimerUpdate() {
        foreach (var shop in _shopPool.Values) {
            if (shop.ShopData == null) {
            } else if (shop.IsDirty && shop.ShopData.refresh_time <= ServerTime.Time) {
                // The flag is cleared before the request, so each SetShopInfo leads to at most one
                // timer request.
                shop.IsDirty = false;
                mySingleton<MyNetManager>.Instance.goodsController.GetShopInfo((int)shop.Id);
            }
        }
    }

    public ShopInfo GetShopInfo(ShopID id) {
        ShopInfo info = null;

        // An unknown shop triggers a request and returns null. A known shop past its refresh time
        // triggers a request but still returns the cached info.
        if (!_shopPool.TryGetValue(id, out info)) {
            mySingleton<MyNetManager>.Instance.goodsController.GetShopInfo((int)id);
        } else if (info.ShopData != null && info.ShopData.refresh_time <= ServerTime.Time) {
            info.IsDirty = false;

            mySingleton<MyNetManager>.Instance.goodsController.GetShopInfo((int)info.Id);
        }

        return info;
    }

    void ShopUpdateCallback(object key, object param) {
        var info = param as ShopInfo;
        mySingleton<MyNetManager>.Instance.goodsController.GetShopInfo((int)info.Id);
    }
}

public class ShopInfo {
    public ShopID Id;
    public t_goods_shop_info ShopData;
    public ShopConfig Config;
    public bool IsDirty;

    public int GetRefreshCost() {
        var refresh_times = ShopData.refresh_times;
        // The index is clamped to the last cost: with costs [0,10,20], seven refreshes cost 20.
        if (refresh_times >= Config.refresh_cost.Length) {
            refresh_times = Config.refresh_cost.Length - 1;
        }
        return Config.refresh_cost[refresh_times];
    }

    public List<IGridDataHolder> GetGoodsList() {
        List<IGridDataHolder> data = new List<IGridDataHolder>();
        foreach (var item in ShopData.shop_goods) {
            data.Add(new ShopGoods() { Data = item, Node = new GoodsNode().Init(0, item.goods_tid, item.num, 0, 1, 0, MyGoodsManager.Instance.GetGoodsConfig(item.goods_tid), -1), Shop = Id });
        }
        return data;
    }
}

public class ShopGoods : IGridDataHolder {
    public ShopID Shop;
    public p_shop_goods Data;
    public GoodsNode Node;
}

public class ShopJsonData {
    public List<ShopConfig> rules;
}

[Serializable]
public class ShopConfig {
    public ShopID id;
    public int type;
    public int[] refresh_time;
    public int level;
    public MoneyType refresh_cost_type;
    public int[] refresh_cost;
    public int disappear_time;
    public string shop_name;
}
