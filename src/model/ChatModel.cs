/*
 * Handles chat and broadcast notice responses. Each model decodes its protobuf message in setData,
 * where data that must persist (channel send counts, received messages, player changes) goes
 * straight into MyChatManager or a queued GetPlayerInfoModel. Update then does the visible work,
 * and the chat window is refreshed through a queued ChatUpdateModel rather than directly.
 * Broadcast notices, whether built from a config template or sent as raw GM text, pass through the
 * chat manager's notice queue. A notice is shown at once only when no system notice UI is open.
 */
using System.IO;
using UnityEngine;
using proto;
using ProtoBuf;

namespace model
{
    public class SystemNoticeModel : Model
    {
        m_chat_notice_toc message;

        public SystemNoticeModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_notice_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
        }

        public override bool Update()
        {
            // A notice id with no matching config produces nothing and returns quietly.
            SystemNoticeConfig mSystemNoticeConfig = mySingleton<MyChatManager>.Instance.GetNoticeConfig(message.notice_id);
            if (mSystemNoticeConfig != null)
            {
                SystemNoticeData mSystemNoticeData = new SystemNoticeData();
                mSystemNoticeData.Type = SystemNoticeType.Bulletin_Game;
                while (message.args.Count < 5) message.args.Add(string.Empty);
                // The loop above pads args to five entries, so placeholders {0} to {4} always have
                // a value; args ["x"] becomes ["x","","","",""]. Each arg is trimmed, and
                // Regex.Unescape then turns escape sequences such as \n in the formatted text into
                // real characters.
                mSystemNoticeData.Content = System.Text.RegularExpressions.Regex.Unescape(string.Format(mSystemNoticeConfig.content, message.args[0].Trim(), message.args[1].Trim(), message.args[2].Trim(), message.args[3].Trim(), message.args[4].Trim()));
                mSystemNoticeData.Link_ui = mSystemNoticeConfig.panel;
                mSystemNoticeData.Link_ui_tab = mSystemNoticeConfig.panel_args;
                mSystemNoticeData.Link_url = string.Empty;
                mSystemNoticeData.Label = mSystemNoticeConfig.btn_text;
                // Template notices last 2 seconds and link to the UI panel and tab named in
                // config; GM notices below last 20 seconds and carry a URL instead.
                mSystemNoticeData.Duration = 2.0f;
                // Shows a notice at once only if the enqueue returned true and no system notice UI
                // is open; otherwise it stays queued in the chat manager. The notice shown is
                // whatever DequeueNotice returns.
                if (mySingleton<MyChatManager>.Instance.EnqueueNotice(mSystemNoticeData, true, false) && mySingleton<MyUIManager>.Instance.UI_SystemNotice == null)
                {
                    mSystemNoticeData = mySingleton<MyChatManager>.Instance.DequeueNotice();
                    if (mSystemNoticeData != null)
                    {
                        mySingleton<MyUIManager>.Instance.ShowSystemNotice(mSystemNoticeData);
                        Debug.Log(mSystemNoticeData.Content + " " + mSystemNoticeData.Label + " " + mSystemNoticeData.Link_ui + " " + mSystemNoticeData.Link_ui_tab);
                    }
                }
            }
            return false;
        }
    }

    public class GMNoticeModel : Model
    {
        m_chat_notice_string_toc message;

        public GMNoticeModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_notice_string_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
        }

        public override bool Update()
        {
            SystemNoticeData mSystemNoticeData = new SystemNoticeData();
            mSystemNoticeData.Type = SystemNoticeType.Bulletin_GM;
            mSystemNoticeData.Content = message.notice_str;
            mSystemNoticeData.Link_ui = UIConfig.ui_None;
            mSystemNoticeData.Link_ui_tab = 0;
            mSystemNoticeData.Link_url = message.link_str;
            mSystemNoticeData.Duration = 20f;
            // Enqueued with a third argument of true, unlike template notices, under the same
            // show-now rule.
            if (mySingleton<MyChatManager>.Instance.EnqueueNotice(mSystemNoticeData, true, true) && mySingleton<MyUIManager>.Instance.UI_SystemNotice == null)
            {
                mSystemNoticeData = mySingleton<MyChatManager>.Instance.DequeueNotice();
                if (mSystemNoticeData != null)
                {
                    mySingleton<MyUIManager>.Instance.ShowSystemNotice(mSystemNoticeData);
                    Debug.Log(mSystemNoticeData.Content + " " + mSystemNoticeData.Label + " " + mSystemNoticeData.Link_url);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// 聊天界面的通用数据更新
    /// </summary>
    public class ChatUpdateModel : Model
    {
        public ChatUpdateModel()
            : base()
        {
        }

        public override bool Update()
        {
            // Refreshes with ChatChannel.None only when the chat UI exists and is shown; a hidden
            // window is left as is.
            UIChat tUIChat = mySingleton<MyUIManager>.Instance.UI_Chat;
            if (tUIChat != null && tUIChat.IsShow)
            {
                tUIChat.UpdateContent(ChatChannel.None);
            }
            return false;
        }
    }

    public class ChatSendMsgModel : Model
    {
        m_chat_chat_toc message;

        public ChatSendMsgModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_chat_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(20101, message, 2);

            // Channel send counts and any player change are applied before result is checked, so
            // they update even when the send failed.
            mySingleton<MyChatManager>.Instance.SetChatTimes(message.channel_times);
            if (message.player_change.Count > 0)
            {
                DC_MONEY_TYPE.DCStatLost("聊天", message.player_change[0]);
                GetPlayerInfoModel tGetPlayerInfoModel = new GetPlayerInfoModel();
                tGetPlayerInfoModel.setData(message.player_change[0]);
                mySingleton<MyModelManager>.Instance.AddModel(tGetPlayerInfoModel, false);
            }
        }

        public override bool Update()
        {
            if (message.result != 1)
            {
                mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetServerNotice(message.result));
            }
            else
            {
                // A successful send does not touch the window directly; it queues the shared chat
                // refresh.
                mySingleton<MyModelManager>.Instance.AddModel(new ChatUpdateModel(), false);
            }
            return false;
        }
    }

    public class ChatRecvMsgModel : Model
    {
        m_chat_msg_toc message;

        public ChatRecvMsgModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_msg_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            // The message is stored as soon as it is decoded; Update only schedules the window
            // refresh.
            mySingleton<MyChatManager>.Instance.PushMessage(message.msg);
        }

        public override bool Update()
        {
            mySingleton<MyModelManager>.Instance.AddModel(new ChatUpdateModel(), false);
            return false;
        }
    }

    public class ChatOpenChannelsModel : Model
    {
        m_chat_channel_open_toc message;

        public ChatOpenChannelsModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_channel_open_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(20103, message, 2);

            // Sets the per-channel counts and pushes the whole returned message list in one call.
            mySingleton<MyChatManager>.Instance.SetChatTimes(message.channel_times);
            mySingleton<MyChatManager>.Instance.PushMessages(message.msg);
        }

        public override bool Update()
        {
            mySingleton<MyModelManager>.Instance.AddModel(new ChatUpdateModel(), false);
            return false;
        }
    }

    public class ChatCloseChannelsModel : Model
    {
        m_chat_channel_close_toc message;

        public ChatCloseChannelsModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_channel_close_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(20104, message, 2);
        }

        public override bool Update()
        {
            // The close response is only decoded and logged; nothing changes on update.
            return false;
        }
    }

    public class ChatNewMsgNoticeModel : Model
    {
        m_chat_has_new_toc message;

        public ChatNewMsgNoticeModel()
            : base()
        {
        }

        public override void setData(MemoryStream stream)
        {
            message = new m_chat_has_new_toc();
            mySingleton<MyNetManager>.Instance.serizlizer.Deserialize(stream, message, message.GetType());
            myDebug.ProtoLog(20105, message, 2);
        }

        public override bool Update()
        {
            // While the main scene is loaded, the new-message flag is not set.
            if (Application.loadedLevel == (int)MySystemManager.LevelLevel.Scene) return false;
            // Outside the main scene, any has-new notice sets the flag, whatever the message
            // holds.
            mySingleton<MyChatManager>.Instance.SetNewMessage(true);
            return false;
        }
    }
}
