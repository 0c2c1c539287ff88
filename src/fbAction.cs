/// <summary>
/// What FBManager does once the player has logged in.
/// </summary>
public enum fbAction
{
	none, hiScore
}
