/// <summary>
/// Chat channels by id, with zero meaning no channel.
/// </summary>
public enum ChatChannel
{
	None = 0,
	World = 1,
	Guild = 2,
}
