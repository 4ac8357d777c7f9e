/*
 * Loads the Midas tables from the "game" config collection once: gold configs go into a dictionary
 * keyed by times, and coin values per level are kept as an array read with level minus one.
 * Initialize must run before the getters. Until then GetMidasConfig finds nothing and GetMidasCoin
 * returns 0 from the zero-filled array.
 */
using System;

using UnityEngine;
using sydaLio;
using System.Collections.Generic;
using proto;


public class MyMidasManager : mySingleton<MyMidasManager> {
    private bool _initialized;

    private readonly Dictionary<int, MidasConfig> _midasConfigMap = new Dictionary<int, MidasConfig>();

    public int midas_max_times = 0;
    public int midas_times = 0;
    public int MAX_CONFIG_MIDAS_TIMES = 0;

    private int[] _midasCoinConfig = new int[GameUtility.MAX_ROLE_LEVEL];

    public void Initialize() {
        if (!_initialized) {
            var config = mySingleton<MyConfigManager>.Instance.GetCollection<GameConfigCollection>("game");
            InitMidasConfig(config);

            InitMidasCoinConfig(config);

            _initialized = true;
        }
    }

    private void InitMidasCoinConfig(GameConfigCollection collection) {
        _midasCoinConfig = collection.MidasCoinConfigList;
    }

    private void InitMidasConfig(GameConfigCollection collection) {
        int length = collection.MidasConfigList.Count;
        MidasConfig config = null;
        for (int i = 0; i < length; i++) {
            config = collection.MidasConfigList[i];
            // A later entry with the same times overwrites the earlier one.
            _midasConfigMap[config.times] = config;
        }

        // Takes the times of the last list entry, not the largest value in the list.
        MAX_CONFIG_MIDAS_TIMES = config.times;
    }

    public MidasConfig GetMidasConfig(int times) {
        MidasConfig config = null;
        _midasConfigMap.TryGetValue(times, out config);
        return config;
    }

    public int GetMidasCoin(int lv) {
        int midasCoin = 0;
        // Level is one-based, so lv 1 reads index 0. A level of 0, a negative level or one past
        // the array length yields 0.
        if (lv > 0 && lv <= _midasCoinConfig.Length) {
            midasCoin = _midasCoinConfig[lv - 1];
        }
        return midasCoin;
    }
}

public class MidasJsonData {
    public List<MidasConfig> rules;
}

[Serializable]
public class MidasConfig {
    public int times;
    public int gold;
}

public class MidasCoinJsonData {
    public List<MidasCoinConfig> rules;
}

public class MidasCoinConfig {
    public int lv;
    public int coin;
}
