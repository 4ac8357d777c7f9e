/*
 * Ranking popup with a sliding row of toggle tabs, one per rank type, a grid of ranked players and
 * the player's own rank line. Each activation or tab change requests the rank list for tab index +
 * 1 as a RankType. SetRank then fills the grid and the player's line and reveals the container
 * that activation hides. Swipes step the tab selection and slide the row by buttonSpace. Clicking
 * a grid entry asks the arena controller about that player, and ShowPlayerTip fills the shared tip
 * view.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRankInfo : UIPopBase
{
	public tk2dUIItem ButtonClose;
	
	public UISwipeDetector MySwipe;
	
	public TextMesh MyText;
	public GameObject ContentUp;
	public tk2dUIToggleButtonGroup ButtonMove;
	
	public tk2dSprite TextRank;
	public tk2dClippedSprite Icon;
	public TextMesh Rank;
	public TextMesh MyName;
	
	public GameObject RankContainer;
	public GridLayout Top20Ranks;

	public ArenaPlayerTips PrefabTipPlayer;
	private ArenaPlayerTips _tip;
	
	/// <summary>
	/// Sprite component of TextRank, fetched in SetRank.
	/// </summary>
	tk2dSprite tkSprite;
	//goto next rank position
	private float buttonSpace = 240.0f;
	//zoom button
	private Vector3 zoonButton = new Vector3(1.5f,1.5f,1);
	
	/// <summary>
	/// Grid entries for the current rank list, at most 50, reused across refreshes.
	/// </summary>
	private readonly List<IGridDataHolder> _list20top = new List<IGridDataHolder>();
	
	
	protected override void _Awake()
	{
		// One tip instance is created per popup, parented here and kept hidden until
		// ShowPlayerTip.
		_tip = (ArenaPlayerTips)GameObject.Instantiate(PrefabTipPlayer);
		_tip.transform.parent = transform;
		_tip.transform.localPosition = Vector3.zero;
		_tip.Hide();
		
		
		Top20Ranks.OnItemClick += OnRankItemClick;	
		
        
		ButtonMove.OnChange += this.ButtonMove_OnChange;
		MySwipe.OnSwipe += MySwipe_OnSwipe;
	}

    private void MySwipe_OnSwipe (Vector3 delta)
    {
        
        // Only a mostly horizontal swipe counts. More than 80 to the right selects the previous
        // tab, more than 80 to the left selects the next, and a vertical drift of 100 or more is
        // ignored.
        if (delta.x > 80 && Mathf.Abs(delta.y) < 100) {
            OnLeftClick ();
        }else if(delta.x < -80 && Mathf.Abs(delta.y) < 100){
            OnRightClick ();
        }
    }
    private void OnRightClick ()
    {
        
        if(ButtonMove.SelectedIndex < ButtonMove.ToggleBtns.Length - 1){
            // The step happens only when the selected button's x plus the row's x equals exactly
            // 340; the row then slides 240 left over 0.3 seconds.
            if(ButtonMove.SelectedToggleButton.transform.localPosition.x + ButtonMove.transform.localPosition.x == 340){
                ButtonMove.SelectedIndex ++;
                Holoville.HOTween.HOTween.To(ButtonMove.transform, 0.3f, "localPosition", new Vector3(ButtonMove.transform.localPosition.x-buttonSpace, 0, 0));   
            }
        }
        
    }
    
    private void OnLeftClick ()
    {
        
        if(ButtonMove.SelectedIndex > 0){
            // Mirror of OnRightClick: the same exact-340 check, the index goes down and the row
            // slides 240 right.
            if(ButtonMove.SelectedToggleButton.transform.localPosition.x + ButtonMove.transform.localPosition.x == 340){
                ButtonMove.SelectedIndex --;
                Holoville.HOTween.HOTween.To(ButtonMove.transform, 0.3f, "localPosition", new Vector3(ButtonMove.transform.localPosition.x+buttonSpace, 0, 0));           
            }
        }     
    }
	
	private void ButtonMove_OnChange (tk2dUIToggleButtonGroup obj)
    {
        // Old entries are cleared before the new request, so the grid shows nothing from the
        // previous tab in the meantime.
        _list20top.Clear();
		Top20Ranks.Clear();
		Top20Ranks.Refresh();
        
        ButtonMove.SelectedToggleButton.transform.localScale = zoonButton;
	    
		// Example: tab index 0 requests RankType value 1.
		mySingleton<MyNetManager>.Instance.rankInfoController.getRankList((RankType)(ButtonMove.SelectedIndex + 1));
   		
        
		for(int i = 0  ; i < ButtonMove.ToggleBtns.Length ; i ++){
            
            if(i != ButtonMove.SelectedIndex){
                
                 ButtonMove.ToggleBtns[i].transform.localScale = Vector3.one;
            
            }else {
                
                ButtonMove.SelectedToggleButton.transform.localScale = zoonButton;
                
                // A selected button at combined x 100 slides the row 240 right, and one at 580
                // slides it 240 left, over 0.1 seconds; any other position leaves the row in
                // place.
                if(ButtonMove.SelectedToggleButton.transform.localPosition.x + ButtonMove.transform.localPosition.x == 100){
                    
                    Holoville.HOTween.HOTween.To(ButtonMove.transform, 0.1f, "localPosition", new Vector3(ButtonMove.transform.localPosition.x+buttonSpace, 0, 0));
                
                }else if(ButtonMove.SelectedToggleButton.transform.localPosition.x + ButtonMove.transform.localPosition.x == 580){
                    
                    Holoville.HOTween.HOTween.To(ButtonMove.transform, 0.1f, "localPosition", new Vector3(ButtonMove.transform.localPosition.x-buttonSpace, 0, 0));
                    
                }
             }
        }
        
    }

    void OnRankItemClick (UIGridItem obj)
    {
        UIRankItem item = obj as UIRankItem;
        
        // Grid items are expected to be UIRankItem; the request uses the player id from that
        // item's rank record.
        mySingleton<MyNetManager>.Instance.arenaController.RankPlayer( item.RankData.data.player_id );
    }
	
	protected override void _OnActived()
	{
		base._OnActived ();
		
		RankContainer.SetActive(false);
		
		// Taken off before it is added, so each activation leaves Close subscribed once.
		ButtonClose.OnClick -=  Close;
		ButtonClose.OnClick +=  Close;
        // The scroll position is reset to 0 before the new list is requested.
        Top20Ranks.ScrollableArea.Value = 0;
        
		mySingleton<MyNetManager>.Instance.rankInfoController.getRankList((RankType)(ButtonMove.SelectedIndex + 1));
	}
	
	public override void Dispose ()
	{
		base.Dispose();
		
		_list20top.Clear();
		Top20Ranks.Clear();
		RankContainer.SetActive(false);
	}
	
	public void SetRank(List<proto.t_rank_info> list, int rankid,proto.t_rank_info playerrank)
	{
        RankContainer.SetActive(true);
		_list20top.Clear();
		int i = 0;
		int count = 50;
		// Entries are capped at 50: a list of 73 gives 50, and a list of 12 gives all 12.
		if(list.Count < 50){
		    count = list.Count ;
		}
		for(; i < count; ++i)
		{
			_list20top.Add( new RankInfoData(){data=list[i], rank_id=rankid} );
		}
		
		// rankid picks the text template. count_rank fills both data1 and data2, the other listed
		// types fill only data1, and unknown types only log and keep the old text.
		switch((RankType)rankid){
		    case RankType.count_rank:
		          MyText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_wintime"),playerrank.data1,playerrank.data2);
                  break;
		    case RankType.fight_rank:
		          MyText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_fight"),playerrank.data1);
                  break;
            case RankType.level_rank:
		          MyText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_level"),playerrank.data1);
                  break;
		    case RankType.stars_rank:
		          MyText.text = string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_stars"),playerrank.data1);
                  break;
		    default:
                  Debug.Log(((RankType)rankid));
                  break;
		}
		
		
		Top20Ranks.SetData(_list20top);
		
		
		TextRank.gameObject.SetActive(true);
		Rank.gameObject.SetActive(false);
		tkSprite = TextRank.GetComponent<tk2dSprite>();
		// Ranks 1 to 3 show a medal sprite; any other rank hides it and shows the number text
		// instead.
		if(playerrank.rank == 1){			
			tkSprite.SetSprite("arena_1st");
		}else if(playerrank.rank == 2){
			tkSprite.SetSprite("arena_2nd");
		}else if(playerrank.rank == 3){
			tkSprite.SetSprite("arena_3rd");
		}else{
			TextRank.gameObject.SetActive(false);
			Rank.gameObject.SetActive(true);
			// Example: rank 15000 shows 10000+, while rank 2000000 also shows 10000+ and blanks
			// the player's stat text.
			if(playerrank.rank > 10000){
				Rank.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_myrank")+"10000+";
				if(playerrank.rank > 1000000){
					MyText.text = string.Empty;
				}
			}	else	{
				Rank.text = mySingleton<MyLanguageManager>.Instance.GetSysText("rank_text_myrank")+playerrank.rank.ToString();
			}
		}
		//根据返回的信息修改UI上的信息
		MyName.text = mySingleton<PlayerInfo>.Instance.playerName;		
		Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(),""+mySingleton<PlayerInfo>.Instance.head);
	}
	
	public void ShowPlayerTip(proto.t_arena_target t_arena_target)
	{
		// A null or empty nick is replaced by the rank_nike_null template filled with the player
		// id.
		ArenaPlayerTipData data = new ArenaPlayerTipData()
		{
			id = t_arena_target.player_id,
			nick = string.IsNullOrEmpty(t_arena_target.nick) ? string.Format(mySingleton<MyLanguageManager>.Instance.GetSysText("rank_nike_null"),t_arena_target.player_id) : t_arena_target.nick,
			avatar = t_arena_target.avatar,
			level = t_arena_target.level,
			rank = t_arena_target.rank,
			succ_times = t_arena_target.succ_times,
			score = t_arena_target.force,
			guild_name = t_arena_target.guild_name,
			heroes = new List<IGridDataHolder>()
		};
		foreach(var item in t_arena_target.heros)
		{
			data.heroes.Add( new HeroBaseData()
			{
				color = (HeroColor)item.color,
				id = item.hero_id,
				tid = item.hero_tid,
				level = item.level,
				star = item.star,
				config = mySingleton<MyHeroManager>.Instance.GetHeroConfig(item.hero_tid)
			});
		}
		// Heroes sort by config seq when both have a config, else by id. For example, seq 3
		// against seq 5 gives -2, so the seq-3 hero comes first.
		data.heroes.Sort((x,y)=>{
			
			HeroBaseData l_h = x as HeroBaseData;
			HeroBaseData r_h = y as HeroBaseData;
			
			if(l_h.config != null && r_h.config != null)
				return l_h.config.seq - r_h.config.seq;
			else
				return l_h.id - r_h.id;					
		});
		
		_tip.Show();
		_tip.SetData(data);
	}
}

public class RankInfoData : IGridDataHolder
{
	public proto.t_rank_info data;
	public int rank_id;
}
