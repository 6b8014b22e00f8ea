// Stand-in for Prime31's Google Play Games and Google billing plug-ins: no Google services, state in memory, a line printed for each call.
// Billing answers unpaid; only a test's own call to GoogleIAB.PayNextPurchase lets the next purchase go through.
using System;
using System.Collections.Generic;

namespace Prime31
{
	public static class PlayGameServices
	{
		static bool _signedIn;
		static List<string> _achievements = new List<string>();
		static Dictionary<string, long> _bestScores = new Dictionary<string, long>();

		// a new start of the game: no account is remembered, so the player stays signed out
		public static void attemptSilentAuthentication()
		{
			_signedIn = false;
			Console.WriteLine("[Play Games] silent sign-in: no remembered account");
		}

		public static void authenticate()
		{
			_signedIn = true;
			Console.WriteLine("[Play Games] signed in");
		}

		public static bool isSignedIn()
		{
			return _signedIn;
		}

		public static void unlockAchievement(string _achievementId, bool _showsToast)
		{
			if (!_achievements.Contains(_achievementId))
			{
				_achievements.Add(_achievementId);
			}
			Console.WriteLine("[Play Games] achievement unlocked: " + _achievementId);
		}

		public static void submitScore(string _leaderboardId, long _score, string _metadata)
		{
			if (!_bestScores.ContainsKey(_leaderboardId) || _bestScores[_leaderboardId] < _score)
			{
				_bestScores[_leaderboardId] = _score;
			}
			Console.WriteLine("[Play Games] score " + _score + " " + _metadata + " sent to " + _leaderboardId);
		}

		public static void showAchievements()
		{
			Console.WriteLine("[Play Games] achievements: " + string.Join(", ", _achievements));
		}

		public static void showLeaderboard(string _leaderboardId)
		{
			Console.WriteLine("[Play Games] leaderboard " + _leaderboardId + ": best " + (_bestScores.ContainsKey(_leaderboardId) ? _bestScores[_leaderboardId] : 0));
		}
	}

	public class GooglePurchase
	{
		public string productId;

		public override string ToString()
		{
			return "purchase of " + productId;
		}
	}

	public class GoogleSkuInfo
	{
		public string productId;
	}

	public static class GoogleIABManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent;
		public static Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
		public static Action<string> queryInventoryFailedEvent;
		public static Action<string, string> purchaseCompleteAwaitingVerificationEvent;
		public static Action<GooglePurchase> purchaseSucceededEvent;
		public static Action<string, int> purchaseFailedEvent;
		public static Action<GooglePurchase> consumePurchaseSucceededEvent;
		public static Action<string> consumePurchaseFailedEvent;
	}

	public static class GoogleIAB
	{
		static HashSet<string> _owned = new HashSet<string>();
		static bool _payNext;

		// for tests only: the next purchase is paid
		public static void PayNextPurchase()
		{
			_payNext = true;
		}

		public static void init(string _publicKey)
		{
			Console.WriteLine("[Google billing] started");
			// The supported event is raised inside init, before init returns, while Google billing
			// answers only later, after it has connected to the Play Store.
			GoogleIABManager.billingSupportedEvent?.Invoke();
		}

		public static void queryInventory(string[] _skus)
		{
			List<GooglePurchase> _purchases = new List<GooglePurchase>();
			List<GoogleSkuInfo> _infos = new List<GoogleSkuInfo>();
			foreach (string _sku in _skus)
			{
				_infos.Add(new GoogleSkuInfo { productId = _sku });
				if (_owned.Contains(_sku))
				{
					_purchases.Add(new GooglePurchase { productId = _sku });
				}
			}
			Console.WriteLine("[Google billing] inventory: " + _purchases.Count + " unconsumed purchase(s)");
			GoogleIABManager.queryInventorySucceededEvent?.Invoke(_purchases, _infos);
		}

		public static void purchaseProduct(string _sku)
		{
			// A purchase's success or failure event is raised inside this call, before it returns,
			// whereas with Google billing the result arrives later, once the player has left the
			// purchase screen.
			if (!_payNext)
			{
				Console.WriteLine("[Google billing] " + _sku + ": not paid");
				GoogleIABManager.purchaseFailedEvent?.Invoke("not paid", 1);
				return;
			}
			_payNext = false;
			_owned.Add(_sku);
			Console.WriteLine("[Google billing] " + _sku + ": paid");
			GoogleIABManager.purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = _sku });
		}

		public static void consumeProduct(string _sku)
		{
			if (!_owned.Remove(_sku))
			{
				GoogleIABManager.consumePurchaseFailedEvent?.Invoke(_sku + " is not owned");
				return;
			}
			Console.WriteLine("[Google billing] " + _sku + ": consumed");
			GoogleIABManager.consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = _sku });
		}
	}
}
