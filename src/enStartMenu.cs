/// <summary>
/// The start screen's buttons, named as their objects.
/// </summary>
public enum enStartMenu
{
	None, Continue, NewGame, Upgrades, Options, Exit, Credits, Normal, Hard, Nightmare, Back
}
