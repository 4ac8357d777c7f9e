/*
 * Loads the robpit rules from the "robpit" config once and answers cooldown, award and defender
 * queries. An award is found in two steps: awardsConfig maps a tree and pit to an award id, then
 * contentIndex maps that id and a level to a position in awardContentConfig. The cooldown compares
 * lastFightTime, set by SetTime, with challenge_cd minutes; CheckFight and getCD both rewrite
 * isFight. setChallenge keeps the seed and time of a successful reply, which getSum combines with
 * the player id.
 */
using System;
using UnityEngine;
using sydaLio;
using System.Collections.Generic;
using Misc.Core.Signals;
using proto;


public class MyRobpitManager : mySingleton<MyRobpitManager> {
    private bool _Initialized;
    public bool IsFight {
        get { return isFight; }
        set { isFight = value; }
    }

    public int[,] AwardsConfig {
        get { return awardsConfig; }
    }

    public RobpitCommonConfig RobpitConfig {
        get { return robpitConfig; }
    }
    private int[,] contentIndex;
    private bool isFight = false;
    private int seed;
    private int challenge_time = 0;
    private int lastFightTime = 0;

    public m_robpit_challenge_toc robpitMess;
    private RobpitCommonConfig robpitConfig = new RobpitCommonConfig();
    private Dictionary<int, RobpitAwardContentConfig> awardContentConfig = new Dictionary<int, RobpitAwardContentConfig>();
    /// <summary>
    /// Fixed at 4 trees by 16 pits. A tree_id or pit_id from the config at or beyond these bounds
    /// makes the assignment throw IndexOutOfRangeException.
    /// </summary>
    private int[,] awardsConfig = new int[4, 16];

    public void Initialize() {
        if (!_Initialized) {
            RobpitConfigCollection config = mySingleton<MyConfigManager>.Instance.GetCollection<RobpitConfigCollection>("robpit");
            InitCommonConfig(config);
            InitAwardsConfigList(config);
            InitAwardsContentConfigList(config);
            _Initialized = true;
        }
    }

    private void InitAwardsContentConfigList(RobpitConfigCollection collection) {
        // The last entry sizes the table, so the list must end with the largest award_id and
        // award_level. A last entry with id 3 and level 5 gives a 4 by 6 table.
        RobpitAwardContentConfig singleConfig = collection.AwardContentConfig[collection.AwardContentConfig.Count - 1];
        contentIndex = new int[singleConfig.award_id + 1, singleConfig.award_level + 1];
        int i = 0;
        foreach (RobpitAwardContentConfig item in collection.AwardContentConfig) {
            contentIndex[item.award_id, item.award_level] = i;//行=awardsID，列=Level，值为awardContentConfig中的序号

            awardContentConfig[i] = item;//awardContentConfig是一个字典类型为keyinteger，value是config
            i++;
        }
    }

    /// <summary>
    /// Depends on contentIndex being sized, so InitAwardsContentConfigList must follow; here it is
    /// independent but ordered after.
    /// </summary>
    private void InitAwardsConfigList(RobpitConfigCollection collection) {
        foreach (RobpitAwardsConfig item in collection.AwardsConfig) {
            awardsConfig[item.tree_id, item.pit_id] = item.award_id;
        }
    }

    private void InitCommonConfig(RobpitConfigCollection collection) {
        robpitConfig = collection.CommonConfig;
    }

    public RobpitAwardContentConfig GetAwardContent(int award_id, int award_level) {
        // Cells that were never written hold 0, so an unlisted id and level pair returns the first
        // content entry.
        return awardContentConfig[contentIndex[award_id, award_level]];
    }

    public void CheckFight() {
        // challenge_cd is in minutes. With a 10 minute cooldown, exactly 600 seconds since the
        // last fight is not greater than 600, so fighting stays blocked.
        if (ServerTime.Time - lastFightTime > robpitConfig.challenge_cd * 60) {
            isFight = true;
        } else {
            isFight = false;
        }
    }

    public List<IGridDataHolder> GetDefenderHeroes(int[] hero_ids, out int score) {
        List<IGridDataHolder> defenders = new List<IGridDataHolder>();
        score = 0;
        for (int i = 0, lenth = hero_ids.Length; i < lenth; ++i) {
            int hero_id = 0;
            // Score sums battle_force of the heroes that are found. Ids of 0 or less and unknown
            // heroes are skipped without a placeholder, so the list can be shorter than hero_ids.
            if ((hero_id = hero_ids[i]) > 0) {
                HeroInfo defender = mySingleton<MyHeroManager>.Instance.getHeroInfo(hero_id);
                if (defender != null) {
                    score += defender.heroData.battle_force;
                    defenders.Add(new HeroBaseData() { color = (HeroColor)defender.heroData.color, id = defender.heroData.id, config = defender.heroConfig, level = defender.heroData.level, star = defender.heroData.star, tid = defender.heroData.hero_tid });
                }
            }
        }
        // Reversed, so the last id in hero_ids comes first.
        defenders.Reverse();
        return defenders;
    }

    public void setChallenge(m_robpit_challenge_toc message) {
        // A result of 1 means success. Any other value shows its server notice text and blocks
        // fighting.
        if (message.result == 1) {
            CheckFight();
            challenge_time = message.challenge_time;
            seed = message.seed;
            robpitMess = message;
        } else {
            isFight = false;
            mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            Debug.Log("协议" + message.result + mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));

        }
    }

    public int getCD() {

        if (ServerTime.Time - lastFightTime < robpitConfig.challenge_cd * 60) {
            isFight = false;
            // Returns the seconds left. With a 5 minute cooldown, a last fight at 1000 and server
            // time 1100, the result is 1000+300-1100=200.
            return lastFightTime + robpitConfig.challenge_cd * 60 - ServerTime.Time;
        } else {
            isFight = true;
            return 0;
        }
    }
    public void SetTime() {
        lastFightTime = ServerTime.Time;
    }
    public string getTreeType(int tree_id) {
        string name = string.Empty;
        // Tree ids 1 to 3 map to system text keys; any other id yields an empty string.
        if (tree_id == 1) {
            name = mySingleton<MyLanguageManager>.Instance.GetSysText("robpit_exp");
        } else if (tree_id == 2) {
            name = mySingleton<MyLanguageManager>.Instance.GetSysText("robpit_gold");
        } else if (tree_id == 3) {
            name = mySingleton<MyLanguageManager>.Instance.GetSysText("robpit_gem");
        }
        return name;
    }
    public int getSum() {
        // In C#, + binds tighter than ^, so this computes (challenge_time + id*7) XOR (seed +
        // id*13). Time 10, id 1 and seed 3 give 17 ^ 16 = 1.
        return challenge_time + mySingleton<PlayerInfo>.Instance.id * 7 ^ seed + mySingleton<PlayerInfo>.Instance.id * 13;
    }
}

[Serializable]
public class RobpitCommonConfig {
    public int level;
    public int max_time;
    public int award_time;
    public int challenge_cd;
    public int challenge_timeout;
}

[Serializable]
public class RobpitAwardContentConfig {
    public int award_id;
    public int award_level;
    public int award_type;
    public double award_num_per_unit;
}

[Serializable]
public class RobpitAwardsConfig {
    public int tree_id;
    public int pit_id;
    public int award_id;
}

public class RobpitConfigJsonData {
    public RobpitCommonConfig rules;
}

public class RobpitAwardContentConfigJsonData {
    public List<RobpitAwardContentConfig> rules;
}

public class RobpitAwardsConfigJsonData {
    public List<RobpitAwardsConfig> rules;
}
