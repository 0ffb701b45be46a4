/// <summary>
/// Kinds of winning pattern, ending with other and None.
/// </summary>
public enum WinningPatternType
{
	Horizontal,
	Vertical,
	DiagoCorner,
	other,
	None
}
