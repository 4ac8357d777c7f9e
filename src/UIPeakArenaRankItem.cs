/*
 * Shows one peak arena ranking entry and offers a challenge from it. Clicking the entry forwards
 * to the grid's OnClick. Clicking challenge checks the arena manager first, then opens the
 * embattle panel, whose callback sends the challenge with the chosen heroes.
 */
using UnityEngine;

public class UIPeakArenaRankItem : UIGridItem
{
	public TextMesh TextName;
	public TextMesh TextLevel;
	public tk2dSprite Icon;
	public tk2dTextMesh TextRank;
	public tk2dUIItem UIItem;
	public tk2dUIItem ChallengeUIItem;
	
	PeakArenaRankData _data;
	
	void Awake()
	{
		UIItem.OnClick += OnUIItemClick;
		ChallengeUIItem.OnClick += OnChallengeClick;
	}
	
	void OnChallengeClick ()
	{
		// When no challenge is available a hint shows: a wait hint while tries remain, an
		// out-of-tries hint when none remain.
		if( ! mySingleton<MyArenaManager>.Instance.ChallengeAvailable )
		{
			if(mySingleton<MyArenaManager>.Instance.TimesLeft > 0)
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show( mySingleton<MyLanguageManager>.Instance.GetSysText("arena_tint_time") );
			else if(mySingleton<MyArenaManager>.Instance.TimesLeft <= 0)
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show( mySingleton<MyLanguageManager>.Instance.GetSysText("arena_tint_times") );
			return;
		}
		UIEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_Embattle, 0) as UIEmbattle;
		// The callback marks the manager as challenged before sending the challenge at this
		// entry's player.
		embattle.SetEmbattle(
							BattleType.ArenaChallenge,
			                (int[] heroes) => {
								mySingleton<MyArenaManager>.Instance.Challenged = true;
				                mySingleton<MyNetManager>.Instance.arenaController.Challenge(_data.data.player_id, heroes);
			                }
			                );
	}
	
	
	void OnUIItemClick ()
	{
		if (OnClick != null)
            OnClick(this);
	}
	
	protected override void DoSetData (IGridDataHolder data)
	{
		_data = data as PeakArenaRankData;
		// Without rank data the challenge button is hidden, and the other fields keep their old
		// values.
		if(_data == null)
		{
			ChallengeUIItem.gameObject.SetActive( false );
			return;
		}
		TextName.text = _data.data.nick;
		TextLevel.text = "Lv." + _data.data.level;
		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.data.avatar);
		if(TextRank != null)
			TextRank.text = _data.data.rank.ToString();
		// A challenge is offered only while the player's own arena rank is 500 or better and the
		// entry belongs to someone else.
		ChallengeUIItem.gameObject.SetActive( mySingleton<MyArenaManager>.Instance.Rank <= 500 && _data.data.player_id != mySingleton<PlayerInfo>.Instance.id);
	}
	
	public PeakArenaRankData RankData { get {
		return _data;
		}}
}
