/*
 * Entry component for the game. When MySystemManager already reports Launched, it disposes the
 * listed manager singletons and removes only this component. Otherwise it prepares persistent
 * folders, frame rate, language, tween timing, screen sleep and sound mute, initializes the UI
 * manager, and destroys its own GameObject.
 */
using UnityEngine;
using System;
using ICSharpCode.SharpZipLib.Zip;
using Holoville.HOTween;


//! 游戏程序的入口，由Awake()开始。
public class MyLauncher : MonoBehaviour {
	//! 播放片头动画/音乐，游戏初始化函数，重置系统所有Manager的资源，主要用于第二次进入游戏初始化。
	void Awake() {
		if (MySystemManager.Instance.Launched)
		{
			mySingleton<MyChargeManager>.Instance.DisposeInstance();
			mySingleton<MyHeroManager>.Instance.DisposeInstance();
			mySingleton<MySkillManager>.Instance.DisposeInstance();

			mySingleton<MyBattleManager>.Instance.DisposeInstance();

			MyGoodsManager.DisposeInstance();
			mySingleton<MyTaskManager>.Instance.DisposeInstance();
			mySingleton<MyTodolistManager>.Instance.DisposeInstance();
			mySingleton<MyResourceManager>.Instance.DisposeInstance();
			mySingleton<MyAttributesManager>.Instance.DisposeInstance();
			mySingleton<MyChestManager>.Instance.DisposeInstance();
			mySingleton<MyFeatureManager>.Instance.DisposeInstance();
			mySingleton<MyMidasManager>.Instance.DisposeInstance();
			mySingleton<MyTowerManager>.Instance.DisposeInstance();
			mySingleton<MySignManager>.Instance.DisposeInstance();
			mySingleton<MyGuildManage>.Instance.DisposeInstance();
			mySingleton<MyChatManager>.Instance.DisposeInstance();
			mySingleton<MyRobpitManager>.Instance.DisposeInstance();
			mySingleton<MyGuildWarManage>.Instance.DisposeInstance();
			mySingleton<MyActivityManage>.Instance.DisposeInstance();
			MyShopManager.DisposeInstance();
			MyEnergyManager.DisposeInstance();
			mySingleton<MyTutorialManager>.Instance.DisposeInstance();

			// Removes only this component and returns, so the first-launch setup below does not
			// run again.
			UnityEngine.Object.Destroy(this);
			return;
		}

		//! 初始化文件路径（此段主要区分三个平台，保证路径可用，保存路径兼容问题）。
		GameUtil.InitPersistentFolder();

		// clear the last version flag
		GameUtil.LastVersion();

		Application.targetFrameRate = 60;

		MySystemManager.Instance.LogGameStart();
		NativePath.Language = "cn";
		// Tweens update independently of Time.timeScale, so they keep running while the game is
		// paused with a timeScale of 0.
		HOTween.defUpdateType = UpdateType.TimeScaleIndependentUpdate;
		// 初始化系统语言
		mySingleton<MyLanguageManager>.Instance.InitSysText();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		
		// Any nonzero stored value means muted; a missing key reads as 0, so sound starts unmuted.
		bool isMuted = (0 == PlayerPrefs.GetInt("mute_sound")? false: true);
		// Initialize the SE and BGM
		MySoundManager.Instance.MuteSE(isMuted);
		MySoundManager.Instance.MuteSound(isMuted);

		mySingleton<MyUIManager>.Instance.Init();
		// Unlike the repeat-launch path, this destroys the whole GameObject after setup.
		UnityEngine.Object.Destroy(this.gameObject);
	}

}
