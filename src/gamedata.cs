/// <summary>
/// Flags enum of board bonus kinds, and the game's selection and animation states.
/// </summary>
[System.Flags]
public enum BonusType
{
	None 						= 0,
	DestroyWholeRowColumn 		= 1 << 0,
}

public enum GameState
{
	None = 0,
	SelectionStarted = 1,
	Animating = 2, 
}
