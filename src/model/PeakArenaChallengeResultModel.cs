/*
 * Handles the challenge result reply (25003) entirely in setData. A non-1 result shows the server
 * notice and returns. Otherwise setData opens the loading UI and loads the battle level. Update
 * does nothing and returns false.
 */
using System.IO;
using proto;

namespace model
{
	public class PeakArenaChallengeResultModel : Model
	{
		public PeakArenaChallengeResultModel ()
		{
		}
		
		public override void setData (MemoryStream stream)
		{	
			m_peak_arena_challenge_result_toc message = new m_peak_arena_challenge_result_toc();
		    mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
		    myDebug.ProtoLog(25003, message, 2);
		
		    if(message.result != 1)
		    {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
				return;
		    }
			
			UILoading loading = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Loading) as UILoading;	
			loading.LoadScene(MyBattleManager.BATTLE_LEVEL);
		}
		
		public override bool Update ()
		{
			return false;
		}
	}
}
