/// <summary>
/// Names the phases the app moves between; None comes first, so it is the enum's default value.
/// </summary>
public enum AppState
{
	None,
	Title,
	Gameplay,
	Death,
	NewGame
}
