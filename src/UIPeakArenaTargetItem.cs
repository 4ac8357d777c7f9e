/*
 * Arena opponent cell. DoSetData shows the target's nick, rank, force and avatar. The portrait
 * forwards to the grid's OnClick, and the challenge button opens the three-team formation screen.
 * The callback from that screen marks the arena manager as challenged and sends a challenge
 * message built from the chosen formations and this cell's target.
 */
using UnityEngine;

public class UIPeakArenaTargetItem : UIGridItem 
{
	public TextMesh TextName;
	public TextMesh TextRank;
	public TextMesh TextScore;
	public tk2dUIItem ButtonChallenge;
	public tk2dUIItem PortraitUIItem;
	public tk2dSprite Head;
	
	public TextMesh Label_Rank;
	public TextMesh Label_Score;
	public TextMesh Label_Challenge;
	
	private PeakArenaTargetData _data;
	
	private void Awake()
	{
		ButtonChallenge.OnClick += OnChallengeClick;
		PortraitUIItem.OnClick += OnPortraitClick;
		
		// Static labels are localized once, when the cell wakes.
		Label_Rank.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arena_target_label_rank");
		Label_Score.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arena_target_label_score");
		Label_Challenge.text = mySingleton<MyLanguageManager>.Instance.GetSysText("arena_label_challenge");
	}
	
	private void OnPortraitClick()
	{
		if(OnClick != null)
			OnClick(this);
	}
	
	private void OnChallengeClick()
	{
		// When a challenge is not allowed, one of two hints is shown: a time hint while attempts
		// remain, otherwise an attempts hint. Nothing else happens.
		if(!mySingleton<MyPeakArenaManager>.Instance.ChallengeAvailable)
		{
			if(mySingleton<MyPeakArenaManager>.Instance.TimesLeft > 0)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_tint_time"));
			}
			else if(mySingleton<MyPeakArenaManager>.Instance.TimesLeft <= 0)
			{
				mySingleton<MyUIManager>.Instance.UI_TextTint.Show(mySingleton<MyLanguageManager>.Instance.GetSysText("arena_tint_times"));
			}
			return;
		}
		
		UIPeakArenaEmbattle embattle = mySingleton<MyUIManager>.Instance.UI_Control.ShowUI(UIConfig.ui_PeakArenaEmbattle) as UIPeakArenaEmbattle;
		embattle.SetEmbattle(new BattleType[]
		{
			BattleType.PeakArena_Attack_1,
			BattleType.PeakArena_Attack_2,
			BattleType.PeakArena_Attack_3
		}, delegate(int[][] heroes) {
				
				mySingleton<MyPeakArenaManager>.Instance.Challenged = true;
				
				proto.m_peak_arena_challenge_tos msg = new proto.m_peak_arena_challenge_tos();
				msg.player_id = _data.proto_data.player_id;
				
				System.Text.StringBuilder sb = new System.Text.StringBuilder();
				// Each array from the formation screen becomes one formation, in order, and its
				// hero ids are also written as one line of the debug log.
				for(int i = 0; i < heroes.Length; ++i)
				{
					proto.t_peak_arena_formation_hero_id formation = new proto.t_peak_arena_formation_hero_id();
					msg.formation_list.Add(formation);
					
					formation.hero_id.AddRange(heroes[i]);
					
					foreach(int id in formation.hero_id)
					{
						sb.Append(id + " ");
					}
					sb.AppendLine();
				}
				
				UnityEngine.Debug.Log(sb.ToString());
				
				mySingleton<MyNetManager>.Instance.peakArenaController.Challenge(msg);
			});
	}
	
	protected override void DoSetData (IGridDataHolder data)
	{
		_data = data as PeakArenaTargetData;
		// Data of any other type leaves _data null, and the widgets keep showing the previous
		// target.
		if( _data == null )
			return;
		
		TextName.text = _data.proto_data.nick;
		TextRank.text = _data.proto_data.rank.ToString();
		TextScore.text = _data.proto_data.force.ToString();
		
		// The avatar number is used directly as the sprite name.
		Head.SetSprite( mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), ""+_data.proto_data.avatar);
	}
	
	public PeakArenaTargetData Data
	{
		get { return _data; }
	}
}
