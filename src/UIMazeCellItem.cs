/*
 * Maze cell icon that shows a tooltip with its text while pressed and hides it on release; SetInfo
 * supplies the sprite, text and tooltip, and without a tooltip presses do nothing.
 */
using UnityEngine;

public class UIMazeCellItem : MonoBehaviour
{
    /// <summary>
    /// 图片状态
    /// </summary>
    public tk2dSprite Icon;
    /// <summary>
    /// item
    /// </summary>
    public tk2dUIItem Item;
    string Desc;
    UIMazeCellTips _tip;
    private void Awake()
    {
        Item.OnDown += Item_OnDown;
        Item.OnUp += Item_OnUp;
    }

    void Item_OnUp()
    {
        if (_tip != null)
            _tip.Hide();
    }

    void Item_OnDown()
    {
        if (_tip!=null)
        {
            _tip.Show();
            // Reparents the tooltip to this cell so the offset puts it 55 units up from the cell.
            _tip.transform.parent = transform;
            _tip.transform.localPosition=new Vector3(0f,55f,0f);
            _tip.SetInfo(Desc);
        }
    }

    /// <summary>
    /// 设置图片
    /// </summary>
    /// <param name="pic_str"></param>
    public void SetInfo(string pic_str, string desc, UIMazeCellTips m_tips)
    {
        Icon.SetSprite(pic_str);
        Desc = desc;
        _tip = m_tips;
    }

    public void HideIcon()
    {
        Icon.gameObject.SetActive(false);
    }
}
