/// <summary>
/// Wraps one battle record so it can be shown in a GridLayout.
/// </summary>
public class PeakArenaRecordData : IGridDataHolder {

	public proto.t_peak_arena_battle_record data;
}
