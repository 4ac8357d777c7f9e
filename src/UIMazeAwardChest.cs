/*
 * Score-reward chest in the maze with three states set by SetState. Locked shows a closed sprite
 * and a click previews the rewards in MazeScoreAwardList[ID]; activated hides the sprite and plays
 * the chest effect, and a click plays it again with SendOpen as callback to request the reward;
 * opened shows an open sprite. OpenResult previews the reward and switches to opened.
 */
using UnityEngine;

public class UIMazeAwardChest : MonoBehaviour
{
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
    MazeChestState State;
    private void Awake()
    {
        UIItem.OnClick += OnItemClick;
    }

    private void OnItemClick()
    {
        // Clicks on an opened chest do nothing.
        if (State == MazeChestState.Activate)
        {
            // The effect is created on first need and reused until a Lock or Opened state destroys
            // it.
            if (_effect == null)
            {
                _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_award_chest);
            }
            _effect.transform.localScale = Vector3.one;
            _effect.Play(transform, Vector3.zero, 1, SendOpen);
        }
        else if (State == MazeChestState.Lock)
        {
            ShowAward();
        }
    }

    void ShowAward()
    {
        // Reward ids and counts are cloned so the award panel gets its own arrays; the other
        // GiftConfig fields stay at their defaults.
        GiftConfig gift = new GiftConfig();
        gift.goods_id = mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[ID].goods_tid;
        gift.goods_num = mySingleton<MyActivityManage>.Instance.MazeScoreAwardList[ID].goods_num;
        if (gift.goods_id != null)
        {
            UIAwardPanel panel = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_AwardPanel) as UIAwardPanel;
            panel.SetTitle(mySingleton<MyLanguageManager>.Instance.GetSysText("maze_award_title"));
            panel.SetAwards(new AwardData() { goods_tid = (int[])gift.goods_id.Clone(), goods_num = (int[])gift.goods_num.Clone(), arena_coin = gift.arena_score, tower_coin = gift.tower_score, coin = gift.coin });
        }
    }

    void SendOpen(UIEffect effect)
    {
        mySingleton<MyNetManager>.Instance.activitycontroller.MazeScoreAwardGet(ID);
    }

    public void SetState(MazeChestState state)
    {
        State = state;
        switch (State)
        {
            case MazeChestState.Lock:
                Body.gameObject.SetActive(true);
                if (_effect != null)
                {
                    _effect.Destroy();
                    // Clearing the reference lets the next Activate create a new effect.
                    _effect = null;
                }
                Body.SetSprite("chest_close");

                break;
            case MazeChestState.Activate:

                Body.gameObject.SetActive(false);
                if (_effect == null)
                {
                    _effect = UIFactory.Instance.CreateUIEffect(UIEffectType.maze_award_chest);
                }
                _effect.transform.localScale = Vector3.one;

                // Played without a callback, so activation alone sends no request.
                _effect.Play(transform, Vector3.zero, 0);

                break;
            case MazeChestState.Opened:
                Body.gameObject.SetActive(true);
                Body.SetSprite("chest_open");
                if (_effect != null)
                {
                    _effect.Destroy();
                    _effect = null;
                }
                break;
        }
    }

    /// <summary>
    /// 打开宝箱
    /// </summary>
    public void OpenResult()
    {
        // The preview comes first, then the opened sprite replaces the effect.
        ShowAward();
        SetState(MazeChestState.Opened);
    }
}
