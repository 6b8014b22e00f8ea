/*
 * Handles Google Play billing callbacks. When billing is supported, it queries the inventory for
 * the SKUs held by PurchaseManager and consumes every owned purchase. Each successful purchase is
 * also consumed at once. Diamonds are credited only when a consume succeeds, based on which SKU
 * was consumed, and a purchase sound plays in the menu or stage scenes.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Prime31
{
	public class GoogleIABEventListener : MonoBehaviour
	{
		#region unity lifecycle

		/// <summary>
		/// Subscribing here and removing the same handlers in OnDisable keeps a disabled listener
		/// from getting events. It also stops re-enabling from adding duplicate handlers, which
		/// would credit a purchase twice.
		/// </summary>
		void OnEnable()
		{
			// Listen to all billing events
			GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
		}


		void OnDisable()
		{
			// Remove all the event handlers
			GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
			GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
			GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
			GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
		}

		#endregion

		void billingSupportedEvent()
		{
			Debug.Log("billingSupportedEvent");
			GoogleIAB.queryInventory(PurchaseManager._instance.SKUs);
		}

		void billingNotSupportedEvent(string error)
		{
			Debug.Log("billingNotSupportedEvent: " + error);
		}

		void queryInventorySucceededEvent(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
		{
			// Consuming everything still owned lets a purchase whose consume failed or never ran
			// be credited the next time billing reports as supported.
			for(int i = 0; i < purchases.Count; i++)
			{
				GoogleIAB.consumeProduct(purchases[i].productId);
			}
		}

		void queryInventoryFailedEvent(string error)
		{
			Debug.Log("queryInventoryFailedEvent: " + error);
		}


		void purchaseCompleteAwaitingVerificationEvent(string purchaseData, string signature)
		{
			Debug.Log("purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature);
		}


		void purchaseSucceededEvent(GooglePurchase purchase)
		{
			Debug.Log("purchaseSucceededEvent: " + purchase);
			// Crediting waits for consumePurchaseSucceededEvent. If the consume fails, the item
			// stays owned and the next inventory query consumes it again.
			GoogleIAB.consumeProduct(purchase.productId); //CONSUME IAP
		}


		void purchaseFailedEvent(string error, int response)
		{
			Debug.Log("purchaseFailedEvent: " + error + ", response: " + response);
		}
		

		void consumePurchaseSucceededEvent(GooglePurchase purchase)
		{
			Debug.Log("consumePurchaseSucceededEvent: " + purchase);
			// SKUs[0], [1] and [2] map to 500, 2500 and 10000 diamonds. Any other product ID
			// credits nothing but still reaches the sound code below.
			if(purchase.productId == PurchaseManager._instance.SKUs[0])
			{
				GameCore._instance.AddDiamonds(500);
			}
			else if(purchase.productId == PurchaseManager._instance.SKUs[1])
			{
				GameCore._instance.AddDiamonds(2500);
			}
			else if(purchase.productId == PurchaseManager._instance.SKUs[2])
			{
				GameCore._instance.AddDiamonds(10000);
			}
			
			if(Application.loadedLevelName == "MainMenu")
			{
				MainMenu._instance._soundManager.PlayPurchaseFX ();
			}
			else
			{
				// In the three stage scenes the SoundManager is looked up and skipped if none
				// exists. In any other scene no sound plays.
				if(Application.loadedLevelName == "Stage_Fields" 
				   || Application.loadedLevelName == "Stage_Temple"					   
				   || Application.loadedLevelName == "Stage_Sky")
				{
					SoundManager _sm = FindObjectOfType<SoundManager>();
					if(_sm != null)
					{
						_sm.PlayPurchaseFX();
					}
				}


			}
		}


		void consumePurchaseFailedEvent(string error)
		{
			Debug.Log("consumePurchaseFailedEvent: " + error);
		}
	}
}
