/// <summary>
/// Track point kinds for MyTrackPointManager; Heroes is the only one.
/// </summary>
public enum TrackPointType
{
	Heroes = 1,
}
