/*
 * Keeps the destiny award list in MyActivityManage in step with the server. A state response, or a
 * successful award claim, clears DestinyStateList and refills it keyed by award_id in ascending id
 * order. Either one then refreshes the destiny list UI if the current layer contains one. The
 * has-award notification sets the HasDestiny flag and calls GetDestinyState on the activity
 * controller.
 */
using System.Linq;
using System.IO;
using UnityEngine;
using proto;
using ProtoBuf;

namespace model
{
    /// <summary>
    /// 天命之路状态
    /// </summary>
    public class DestinyStateModel : Model
    {
        /// <summary>
        /// 天命之路状态
        /// </summary>
        private m_destiny_state_toc message;

        /// <summary>
        /// 天命之路状态
        /// </summary>
        public DestinyStateModel()
            : base()
        {
        }

        /// <summary>
        /// 天命之路状态
        /// </summary>
        public override bool Update()
        {
            // The list is rebuilt from scratch, so award ids missing from this response drop out;
            // entries are inserted sorted by award_id.
            mySingleton<MyActivityManage>.Instance.DestinyStateList.Clear();
            foreach (t_destiny_award_state state in message.award_state_list.OrderBy(o => o.award_id))
            {
                mySingleton<MyActivityManage>.Instance.DestinyStateList.Add(state.award_id, state);
            }

            // GetUIByName searches the current layer by name, so the list refreshes even when it
            // is not the top UI, unlike the arena handlers that check only GetTop.
            if (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DestinyList) != null)
            {
               (mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DestinyList) as UIDestinyList).Refresh();
            }

            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_destiny_state_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(18026, message, 2);
        }
    }
    /// <summary>
    /// 领取天命之路奖励的结果
    /// </summary>
    public class DestinyGetAwardModel : Model
    {
        /// <summary>
        /// 领取天命之路奖励的结果
        /// </summary>		
        private m_destiny_get_award_toc message;

        /// <summary>
        /// 领取天命之路奖励的结果
        /// </summary>
        public DestinyGetAwardModel()
            : base()
        {
        }

        /// <summary>
        /// 领取天命之路奖励的结果
        /// </summary>
        public override bool Update()
        {
            // Only a successful claim replaces the award list; a failure keeps it unchanged and
            // shows the server notice.
            if (message.result == 1)
            {
                mySingleton<MyActivityManage>.Instance.DestinyStateList.Clear();
                foreach (t_destiny_award_state state in message.award_state_list.OrderBy(o => o.award_id))
                {
                    mySingleton<MyActivityManage>.Instance.DestinyStateList.Add(state.award_id, state);
                }

                // The same layer-wide lookup as the state handler, here cast first and checked for
                // null.
                UIDestinyList tUIDestinyList = mySingleton<MyUIManager>.Instance.UI_Control.CurrentLayer.GetUIByName(UIConfig.ui_DestinyList) as UIDestinyList;
                if (tUIDestinyList != null)
                {
                    tUIDestinyList.Refresh();
                }
            }
            else
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_destiny_get_award_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(18027, message, 2);
        }
    }
    /// <summary>
    /// 天命之路标识
    /// </summary>
    public class DestinyHasAwardModel : Model
    {
        /// <summary>
        /// 天命之路标识
        /// </summary>		
        private m_destiny_has_award_toc message;

       /// <summary>
       /// 天命之路标识
       /// </summary>
       public DestinyHasAwardModel()
            : base()
        {
        }

        /// <summary>
        /// 天命之路标识
        /// </summary>
        public override bool Update()
        {
            // Sets the flag, then calls GetDestinyState, so each notification leads to a fresh
            // award state request.
            mySingleton<MyActivityManage>.Instance.HasDestiny = true;
            mySingleton<MyNetManager>.Instance.activitycontroller.GetDestinyState();
            return false;
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_destiny_has_award_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(18028, message, 2);
        }
    }
}
