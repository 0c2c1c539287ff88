/// <summary>
/// Kinds of building in the town; saved as text (CityConstructor.SaveCity).
/// </summary>
public enum enBuilding
{
	none, tower, gadgetstore, graveyard, gunstore, hospital, house, market, bunker
}
