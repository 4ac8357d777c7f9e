/*
 * Wraps one mail message for grid display, exposing its send time, a cached list of attachment
 * goods and its read flag. ClearAttachments empties the cached list, the message's goods, coin and
 * gold together, so HasAttachments reports false afterwards.
 */
using System;

using System.Collections.Generic;
using proto;

public class MailItem : IGridDataHolder {

    public t_mail_one content;

    public DateTime SendDateTime {
        get {
            return GameUtility.GetDateTime(content.send_time);
        }
    }

    private List<GoodsNode> _attachments;

    /// <summary>
    /// The list is built from mail_goods on the first call and the same list is returned
    /// afterwards.
    /// </summary>
    public List<GoodsNode> GetAttachments() {
        if (_attachments == null) {
            _attachments = new List<GoodsNode>();
            foreach (var item in content.mail_goods) {
                _attachments.Add(new GoodsNode() { TypeId = item.goods_tid, Number = item.goods_num });
            }
        }

        return _attachments;
    }

    public void ClearAttachments() {
        if (_attachments != null) {
            _attachments.Clear();
        }

        content.mail_goods.Clear();

        content.coin = 0;
        content.gold = 0;
    }

    public bool HasAttachments() {
        return content.gold != 0 || content.coin != 0 || GetAttachments().Count > 0;
    }

    public bool HasRead() {
        return content.is_read == 1;
    }
}
