/*
 * Redraws the peak-arena screen on top. The main arena UI gets UpdateArenaState, otherwise a
 * challenge UI is refreshed, and any other top UI is left alone. The other arena models queue this
 * after they change arena data.
 */
using proto;

namespace model
{
	public class PeakArenaUpdateModel : Model
	{
		public PeakArenaUpdateModel ()
		{
		}
		
		public override bool Update ()
		{
			// 刷新界面 
            if(mySingleton<MyUIManager>.Instance.UI_Control != null && 
                mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer != null)
            {
				// Reached only when both a UI control and a current layer exist, so nothing is
				// refreshed without them.
				UIPeakArena ui = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPeakArena;
                if (ui != null)
                {
                    ui.UpdateArenaState();
                }
                else
                {
                    UIPeakArenaChallenge challenge = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetTop() as UIPeakArenaChallenge;
                    if (challenge != null)
                    {
                        challenge.Refresh();
                    }
                }		
            }
			return false;
		}
	}
}
