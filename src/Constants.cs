/// <summary>
/// The board's size, set by gameGUI.CreateRowColumn.
/// </summary>
public static class Constants
{
	public static int Rows;
	public static int Columns;

	public static void SetRow(int rows)
	{
		Rows = rows;
	}

	public static void SetColumn(int columns)
	{
		Columns = columns;
	}
}
