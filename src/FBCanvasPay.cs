using UnityEngine;
using Facebook.Unity;

/// <summary>
/// Buys gem packages through Facebook canvas payments. The gems are added and saved only when
/// the payment is made.
/// </summary>
public class FBCanvasPay
{
	public enum GemPackage
	{
		Twenty,
		OneForty,
		TwoFifty,
		FiveFifty,
		ThousandSix
	}

	static int GetGemAmount(GemPackage package)
	{
		switch (package)
		{
		case GemPackage.Twenty:
			return 20;
		case GemPackage.OneForty:
			return 140;
		case GemPackage.TwoFifty:
			return 250;
		case GemPackage.FiveFifty:
			return 550;
		default:
			return 1600;
		}
	}

	public static void BuyGems(GemPackage package)
	{
		int gems = GetGemAmount(package);
		FacebookDelegate<IPayResult> callback = delegate(IPayResult result)
		{
			if (result != null && string.IsNullOrEmpty(result.Error) && !result.Cancelled)
			{
				MasterDataSaver.nGems += gems;
				MasterDataSaver.saveDataToPlayerPref();
				Debug.Log("Facebook payment made: " + gems + " gems");
			}
			else
			{
				Debug.Log("Facebook payment not made: " + gems + " gems");
			}
		};
		FB.Canvas.Pay("gems" + gems, "purchaseitem", 1, null, null, null, null, null, callback);
	}
}
