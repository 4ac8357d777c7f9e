/// <summary>
/// Marker interface with no members; types implement it only as a tag.
/// </summary>
public interface IHeroesSubPanel
{
}
