/// <summary>
/// A cell of a 5x5 card: x is the row, y the column.
/// </summary>
public class Position
{
	public int x;
	public int y;
}
