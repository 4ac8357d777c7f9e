/*
 * Pop-up listing peak arena battle records: each activation asks the controller for them, and
 * SetRecord wraps every received record for the grid.
 */
using System.Collections.Generic;

public class UIPeakArenaRecord : UIPopBase
{
	
	public GridLayout Content;
    
	
	public tk2dUIItem ButtonClose;
	
	readonly List<IGridDataHolder> _list = new List<IGridDataHolder>();
    
	protected override void _Awake ()
	{
		ButtonClose.OnClick += Close;
	}
	
	protected override void _OnActived ()
	{
		mySingleton<MyNetManager>.Instance.peakArenaController.GetBattleRecord();
	}
	public override void Dispose ()
	{
		base.Dispose ();
	}
	
	
	public void SetRecord(List<proto.t_peak_arena_battle_record> value)
	{
		// Cleared first so a repeated response replaces the list instead of appending to it.
		_list.Clear();
		int count = value.Count;
		for (int i = 0; i < count; i++) 
		{
			_list.Add(new PeakArenaRecordData{ data = value[i]});
		}
		Content.SetData( _list, null );
	}
	
}
