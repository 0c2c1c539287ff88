/// <summary>
/// Where the player is; map is the town seen by the zoom camera.
/// </summary>
public enum enGameState
{
	startMenu, town, battle, ui, map = town
}
