/// <summary>
/// The screen sizes PlayerData.ChangeScreenSize(int) stores; SetCamera reads 0 as full screen.
/// </summary>
public static class enScreenSize
{
	public const int fullscreen = 0, windowed = 1;
}
