/*
 * Defines the three chest states and the maze treasure chest. InitState stores the target
 * transform, id, tooltip text and tooltip, can save the current position, shows the body sprite,
 * destroys any effect and sets _opening so that only the Activate state accepts a click.
 * PlayActivate moves the chest to the target, plays the effect and allows a click; a click plays
 * the effect with SendOpen as callback to request the opening, and OpenedState moves the chest
 * back and reruns InitState as opened. Pressing and releasing show and hide the tooltip.
 */
using UnityEngine;
public enum MazeChestState
{
    /// <summary>
    /// 未激活
    /// </summary>
    Lock,
    /// <summary>
    /// 激活
    /// </summary>
    Activate,
    /// <summary>
    /// 打开
    /// </summary>
    Opened,
}
public class UIMazeChest : MonoBehaviour
{
    /// <summary>
    /// 宝箱ID
    /// </summary>
    public int ID;
    /// <summary>
    /// 图片状态
    /// </summary>
    public tk2dSprite Body;
    /// <summary>
    /// item
    /// </summary>
    public tk2dUIItem UIItem;

    private UIEffect _effect;
    /// <summary>
    /// 是否开启宝箱中
    /// </summary>
    private bool _opening;


    Transform Tran;
    Vector3 savedPosition;
    UIMazeCellTips _tip;
    string Desc;
    private void Awake()
    {
        UIItem.OnClick += OnItemClick;
        UIItem.OnUp += UIItem_OnUp;
        UIItem.OnDown += UIItem_OnDown;
    }

    void UIItem_OnDown()
    {
        if (_tip!=null)
        {
            _tip.Show();
            _tip.transform.parent = this.transform;
            _tip.transform.localPosition = new Vector3(0f, 55f, 0f);
            _tip.SetInfo(Desc);
        }
    }

    void UIItem_OnUp()
    {
        if (_tip != null)
        {
            _tip.Hide();
        }
    }

    private void OnItemClick()
    {
        if (!_opening)
        {
            _opening = true;

            if (_effect == null)
            {
                _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_chest);
            }
            _effect.transform.localScale = Vector3.one;

            _effect.Play(transform, Vector3.zero,1, SendOpen);

        }
    }
    void SendOpen(UIEffect effect)
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.MazeTreasureOpen();
    }
    void Start()
    {
        Body.SetSprite("chest_close");
    }
    public void InitState(Transform target, MazeChestState state, int id, bool SavePosition, string desc, UIMazeCellTips m_tips)
    {
        ID = id;
        Tran = target;
        Desc=desc;
        _tip=m_tips;
        // Only calls passing true save the position; OpenedState passes false, so the earlier
        // saved position is kept.
        if (SavePosition)
        {
            this.savedPosition = transform.position;
        }
        Body.gameObject.SetActive(true);
        if (_effect != null)
        {
            _effect.Destroy();
            _effect = null;
        }

        switch (state)
        {
            case MazeChestState.Lock:
                _opening = true;
                break;
            case MazeChestState.Activate:
                _opening = false;
                break;
            case MazeChestState.Opened:
                _opening = true;
                break;
        }
    }

    public void PlayActivate()
    {
        Body.gameObject.SetActive(false);
        // Moves to the target's world position; OpenedState later returns the chest to
        // savedPosition.
        transform.position = Tran.position;
        if (_effect == null)
        {
            _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_chest);
        }
        _effect.transform.localScale = Vector3.one;

        _effect.Play(transform, Vector3.zero, 0);
        _opening = false;
    }

    /// <summary>
    /// 恢复
    /// </summary>
    public void OpenedState()
    {
        transform.position = savedPosition;
        InitState(Tran, MazeChestState.Opened, ID, false, Desc, _tip);

    }
}
