/// <summary>
/// Kinds of power-up, in the order of CardPowerupManager's code table (1 is SingleDaub, 7 is Key).
/// </summary>
public enum PowerUp
{
	None,
	SingleDaub,
	DoubleXp,
	CoinBoost,
	TreasureChest,
	DoubleDaub,
	InstantBingo,
	Key
}
