/*
 * Keeps a path-to-version map read from the "system" config's resource version list, and two
 * sprite atlases that are set from outside. A path counts as persistent when the map contains it.
 * The icon atlas is returned for goods, hero heads, skills and guild icons alike; the mini art
 * atlas is kept separately.
 */
using System.Collections.Generic;
using sydaLio;
using Misc.Core.Signals;
using UnityEngine;

public class MyResourceManager : mySingleton<MyResourceManager> {

    public Dictionary<string, string> resDic = new Dictionary<string, string>();

    private tk2dSpriteCollectionData _atlas_icon;
    private tk2dSpriteCollectionData _atlas_art_mini;

    public void Initialize() {
        SystemConfigCollection collection = mySingleton<MyConfigManager>.Instance.GetCollection<SystemConfigCollection>("system");
        InitResConfig(collection);
    }

    public void InitResConfig(SystemConfigCollection collection) {
        foreach (var item in collection.ResourceVersionList) {
            // When a path appears more than once, the last version listed wins.
            resDic[item.path] = item.version;
            myDebug.Log(item.path, "None");//名称为关键字
        }
    }

    public bool IsPersistentPath(string key) {
        // Only the presence of the key matters; the version is not compared.
        return resDic.ContainsKey(key);
    }

    public void SetIconAtlas(tk2dSpriteCollectionData atlas) {
        _atlas_icon = atlas;
    }

    public void SetArtMini(tk2dSpriteCollectionData atlas) {
        _atlas_art_mini = atlas;
    }

    public tk2dSpriteCollectionData GetGoodsAtlas() {
        return _atlas_icon;
    }

    public tk2dSpriteCollectionData GetHeroHeadAtlas() {
        return _atlas_icon;
    }

    public tk2dSpriteCollectionData GetArtMiniAtlas() {
        return _atlas_art_mini;
    }

    public tk2dSpriteCollectionData GetSkillAtlas() {
        return _atlas_icon;
    }

    public tk2dSpriteCollectionData GetGuildIcon() {
        return _atlas_icon;
    }

}
