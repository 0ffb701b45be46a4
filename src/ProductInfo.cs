using System;

/// <summary>
/// One shop product: amount of type bought for priceingAmount of transactionItemType. A struct,
/// so products are copied into the shop's own array.
/// </summary>
[Serializable]
public struct ProductInfo
{
	public string type;
	public int amount;
	public float priceingAmount;
	public string transactionItemType;
	public string SKU4IAP;
}
