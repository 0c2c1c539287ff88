/// <summary>
/// What a hunter is doing between battles.
/// </summary>
public enum enStatus
{
	Available, Resting, Healing, Training
}
