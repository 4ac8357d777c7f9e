/// <summary>
/// A screen that a tutorial can point into.
/// </summary>
public interface ITutorialActivator
{
	TutorialActivatorID ActivatorID { get; }
	bool ActiveTutorialUI(TutorialConfig config, TutorialEvent e);
	void DeactiveTutorialUI();
}
