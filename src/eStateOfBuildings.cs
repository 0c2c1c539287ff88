/// <summary>
/// How much of a building the player has uncovered; saved as text (CityConstructor.SaveCity).
/// </summary>
public enum eStateOfBuildings
{
	covered, semicovered, uncovered
}
