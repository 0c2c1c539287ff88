/// <summary>
/// The playing modes, as PlayerData.playingMode and finishedMode hold them.
/// </summary>
public enum enMode
{
	Normal = 1, Hard = 2, Nightmare = 3
}
