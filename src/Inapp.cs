using UnityEngine;
using Billing;

/// <summary>
/// Buys a coin pack from the store and hands a paid pack to the active scene that credits it.
/// </summary>
public class Inapp : MonoBehaviour
{
	public static Inapp Instance;

	void OnEnable()
	{
		Instance = this;
	}

	public void PurchaseProduct(string productId)
	{
		BillingStore.Purchase(productId, purchaseSucceeded, purchaseFailed);
	}

	void purchaseSucceeded(string productId)
	{
		if (StartGame.instance.ObjCoffeeshop.activeSelf) {
			CoffeeShopHandler.Instance.clickedInappPurchase(productId);
		}
		if (StartGame.instance.ObjMissionThree.activeSelf) {
			Mission3Handler.Instance.clickedInappPurchase(productId);
		}
	}

	void purchaseFailed(string productId)
	{
		Debug.Log("inapp not purchased " + productId);
	}
}
