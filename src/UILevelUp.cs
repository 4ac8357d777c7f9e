/*
 * Level-up popup that lists the old and new player level, energy, energy cap and hero level cap,
 * plus the feature unlocked at the new level. The static Instance points at the shown popup from
 * _SetShow until Dispose, so code outside the popup can reach it and call ShowInfo.
 */
using UnityEngine;

public class UILevelUp : UIPopBase
{
	public static UILevelUp Instance;
	
	public TextMesh[] OldValues;
	public TextMesh[] NewValues;
	public tk2dUIItem ButtonClose;
	
	const string OldKeyPrefix = "levelup_oldvalue_";
	const string NewKeyPrefix = "levelup_newvalue";
	
	protected override void _Awake ()
	{
		base._Awake ();
		
		ButtonClose.OnClick += Close;
	}
	
	protected override void _SetShow ()
	{
		base._SetShow ();
		
		Instance = this;
	}
	
	public override void Dispose ()
	{
		base.Dispose ();
		
		Instance = null;
	}
	
	public void ShowInfo( LevelupInfo oldInfo, LevelupInfo newInfo )
	{
		// ShowInfo needs OldValues to hold at least five entries and NewValues at least four. Slot
		// 4 of OldValues shows the feature text, or stays empty when no feature config exists for
		// the new level.
		FeatureConfig feature = mySingleton<MyFeatureManager>.Instance.GetFeatureConfigByLevel(newInfo.lv);
		
		OldValues[0].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( OldKeyPrefix + 0 ), oldInfo.lv );
		OldValues[1].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( OldKeyPrefix + 1 ), oldInfo.energy );
		OldValues[2].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( OldKeyPrefix + 2 ), oldInfo.energy_max );
		OldValues[3].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( OldKeyPrefix + 3 ), oldInfo.hero_level );
		if( feature != null )
			OldValues[4].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( OldKeyPrefix + 4 ), feature.desc );
		else
			OldValues[4].text = string.Empty;
		
		// Every new value uses one shared format key, while each old value has its own key, for
		// example levelup_oldvalue_2 for the energy cap.
		NewValues[0].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( NewKeyPrefix ), newInfo.lv );
		NewValues[1].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( NewKeyPrefix ), newInfo.energy );
		NewValues[2].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( NewKeyPrefix ), newInfo.energy_max );
		NewValues[3].text = string.Format( mySingleton<MyLanguageManager>.Instance.GetSysText( NewKeyPrefix ), newInfo.hero_level );
	}
}

public class LevelupInfo
{
	public int lv;
	public int energy;
	public int energy_max;
	public int hero_level;
}
