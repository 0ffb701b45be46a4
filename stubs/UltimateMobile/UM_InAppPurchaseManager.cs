// Stand-in for the Ultimate Mobile billing plug-in (the stores' in-app purchases): Init connects;
// every Purchase is answered unpaid unless a test sets AnswerPaid. Events are raised synchronously.
using System;

namespace UnionAssets.FLE
{
	public class UM_BaseResult
	{
		public bool IsSucceeded;
		public bool isSuccess { get { return IsSucceeded; } }
	}

	public class UM_BillingConnectionResult : UM_BaseResult { }

	public class UM_InAppProduct
	{
		public string id;
	}

	public class UM_PurchaseResult : UM_BaseResult
	{
		public UM_InAppProduct product;
	}

	public class UM_InAppPurchaseManager
	{
		/// <summary>Set only by a test: purchases answer paid instead of unpaid.</summary>
		public static bool AnswerPaid = false;

		public static event Action<UM_BillingConnectionResult> OnBillingConnectFinishedAction;
		public static event Action<UM_BaseResult> OnPurchasesRestoreFinishedAction;
		public static event Action<UM_PurchaseResult> OnPurchaseFlowFinishedAction;

		static readonly UM_InAppPurchaseManager theInstance = new UM_InAppPurchaseManager();

		public static UM_InAppPurchaseManager instance { get { return theInstance; } }

		public void Init()
		{
			UnityEngine.Debug.Log("Billing: Init (connected)");
			Action<UM_BillingConnectionResult> handler = OnBillingConnectFinishedAction;
			if (handler != null)
				handler(new UM_BillingConnectionResult { IsSucceeded = true });
		}

		public void Purchase(string productId)
		{
			UnityEngine.Debug.Log("Billing: Purchase " + productId + (AnswerPaid ? " (paid)" : " (unpaid)"));
			UM_PurchaseResult result = new UM_PurchaseResult { IsSucceeded = AnswerPaid, product = new UM_InAppProduct { id = productId } };
			Action<UM_PurchaseResult> handler = OnPurchaseFlowFinishedAction;
			if (handler != null)
				handler(result);
		}
	}
}
