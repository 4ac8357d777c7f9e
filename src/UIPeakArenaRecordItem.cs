/*
 * Draws one peak arena battle record from the local player's side: the opponent's name, level and
 * avatar, whether the player won, and how far the rank moved.
 */
using UnityEngine;

public class UIPeakArenaRecordItem : UIGridItem
{
	public TextMesh TextName;
	public TextMesh TextLevel;
	public tk2dSprite Icon;

	public TextMesh TextRankChange;
	public GameObject RankUp;
	public GameObject RankDown;
	
	public GameObject ResultWin;
	public GameObject ResultLose;
	
	
	public tk2dUIItem ButtonReplay;
	public tk2dUIItem ButtonShare;
	
	PeakArenaRecordData _data;
	
	void Awake()
	{
		// Both action buttons start hidden.
		ButtonShare.gameObject.SetActive( false );
		ButtonReplay.gameObject.SetActive( false );
		
		ButtonReplay.OnClickUIItem += OnButtonClick;
		ButtonShare.OnClickUIItem += OnButtonClick;
	}
	
	void OnButtonClick (tk2dUIItem obj)
	{
		if(_data == null)
			return;	
		if(obj == ButtonShare)
		{
		}
		else if(obj == ButtonReplay)
		{
			
		}
	}
	
	void OnUIItemClick ()
	{
		if (OnClick != null)
            OnClick(this);
	}
	
	protected override void DoSetData (IGridDataHolder data)
	{
		_data = data as PeakArenaRecordData;
		if(_data == null)
			return;
		
		// A battle_result of 1 marks an attacker win, so it reads as a win when the player
		// attacked and as a loss when the player defended.
		bool self_attack  = _data.data.attacker_id == mySingleton<PlayerInfo>.Instance.id;
		if(self_attack)
		{
			TextName.text = _data.data.defender_nick;
			TextLevel.text = "Lv." + _data.data.defender_level;
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.data.defender_avatar);
			if(_data.data.battle_result == 1)
			{
				ResultWin.SetActive(true);
				ResultLose.SetActive(false);	
			}else{
				ResultWin.SetActive(false);
				ResultLose.SetActive(true);				
			}
		}else{
			
			TextName.text = _data.data.attacker_nick;
			TextLevel.text = "Lv." + _data.data.attacker_level;
			Icon.SetSprite(mySingleton<MyResourceManager>.Instance.GetHeroHeadAtlas(), "" + _data.data.attacker_avatar);
			if(_data.data.battle_result != 1)
			{
				ResultWin.SetActive(true);
				ResultLose.SetActive(false);
			}else{
				ResultWin.SetActive(false);
				ResultLose.SetActive(true);				
			}
		}
		// Ranks count down, so a smaller new rank is a rise: old 120 and new 95 show 25 in green
		// with the up marker. An equal rank hides the text.
		if(_data.data.new_rank == _data.data.old_rank)
			TextRankChange.gameObject.SetActive(false);
		else
		{
			TextRankChange.gameObject.SetActive(true);
			TextRankChange.text = Mathf.Abs( _data.data.old_rank - _data.data.new_rank ).ToString();
			if(_data.data.new_rank < _data.data.old_rank)
			{
				RankUp.SetActive(true);
				RankDown.SetActive(false);
				TextRankChange.color = Color.green;
			}
			else if(_data.data.new_rank > _data.data.old_rank)
			{
				RankUp.SetActive(false);
				RankDown.SetActive(true);
				TextRankChange.color = Color.red;
			}
		}
	}
	
	
	public PeakArenaRecordData RecordData { get {
		return _data;
		}}

}
