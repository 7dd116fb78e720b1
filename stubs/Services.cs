// Plain stand-ins for the outside SDKs the game calls, which can't be had here: the Soomla store
// (billing: every purchase answers unpaid), Heyzap and Chartboost ads, AdColony's zone type, Google
// Play Games' activation, and the Prime31 Facebook and Twitter share plug-ins. Each prints what it does.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

namespace Soomla.Store
{
	public interface IStoreAssets
	{
		int GetVersion();
		VirtualCurrency[] GetCurrencies();
		VirtualGood[] GetGoods();
		VirtualCurrencyPack[] GetCurrencyPacks();
		VirtualCategory[] GetCategories();
	}

	public class VirtualCurrency { }
	public class VirtualCurrencyPack { }
	public class VirtualCategory { }

	public class MarketItem
	{
		public string ProductId;
		public double Price;
		public string MarketPriceAndCurrency;
	}

	public abstract class PurchaseType { }

	public class PurchaseWithMarket : PurchaseType
	{
		public MarketItem MarketItem;
		public PurchaseWithMarket(string productId, double price) { MarketItem = new MarketItem { ProductId = productId, Price = price }; }
	}

	public class PurchasableVirtualItem
	{
		public string Name, Description, ItemId;
		public PurchaseType PurchaseType;
		public string ID => ItemId;
	}

	public abstract class VirtualGood : PurchasableVirtualItem { }

	public class LifetimeVG : VirtualGood
	{
		public LifetimeVG(string name, string description, string itemId, PurchaseType purchaseType)
		{
			Name = name;
			Description = description;
			ItemId = itemId;
			PurchaseType = purchaseType;
		}
	}

	public static class StoreEvents
	{
		public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
		public static Action<PurchasableVirtualItem, string> OnItemPurchased = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseCancelled = delegate { };
		public static Action<PurchasableVirtualItem> OnMarketPurchaseStarted = delegate { };
		public static Action OnMarketItemsRefreshStarted = delegate { };
		public static Action<List<MarketItem>> OnMarketItemsRefreshFinished = delegate { };
		public static Action OnRestoreTransactionsStarted = delegate { };
		public static Action<bool> OnRestoreTransactionsFinished = delegate { };
		public static Action<string> OnUnexpectedErrorInStore = delegate { };
	}

	// Billing stand-in: no purchase is ever paid here.
	public static class SoomlaStore
	{
		static IStoreAssets catalog;

		static IEnumerable<PurchasableVirtualItem> MarketGoods => catalog.GetGoods().Where(g => g.PurchaseType is PurchaseWithMarket);
		static MarketItem Market(PurchasableVirtualItem item) => ((PurchaseWithMarket)item.PurchaseType).MarketItem;

		// The market's answer comes later, as the real refresh does.
		public static void Initialize(IStoreAssets storeAssets)
		{
			catalog = storeAssets;
			Engine.Post(() =>
			{
				StoreEvents.OnMarketItemsRefreshStarted();
				var items = MarketGoods.Select(Market).ToList();
				items.ForEach(m => m.MarketPriceAndCurrency = "$" + m.Price.ToString("0.00", CultureInfo.InvariantCulture));
				StoreEvents.OnMarketItemsRefreshFinished(items);
			});
		}

		public static void BuyMarketItem(string productId, string payload)
		{
			var item = MarketGoods.FirstOrDefault(g => Market(g).ProductId == productId);
			if (item == null)
			{
				StoreEvents.OnUnexpectedErrorInStore("unknown product " + productId);
				return;
			}
			Console.WriteLine("Store: purchase of " + item.Name + " started");
			StoreEvents.OnMarketPurchaseStarted(item);
			// In this stub the purchase is cancelled at once. Soomla's real BuyMarketItem starts
			// the platform's billing flow and reports the outcome later through StoreEvents.
			Console.WriteLine("Store: " + item.Name + " not paid");
			StoreEvents.OnMarketPurchaseCancelled(item);
		}
	}
}

public static class HeyzapAds
{
	public const int FLAG_NO_OPTIONS = 0;
	internal static bool started;

	/// <summary>
	/// The publisher id and options are ignored here; start only marks the ads as started.
	/// </summary>
	public static void start(string publisherId, int options)
	{
		started = true;
		Console.WriteLine("Heyzap: started");
	}
}

// Ads stand-in: a fetch after start makes a video available; showing it uses it up.
public static class HZIncentivizedAd
{
	public delegate void AdDisplayListener(string state, string tag);
	static AdDisplayListener listener;
	static readonly HashSet<string> available = new HashSet<string>();

	public static void setDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

	public static void fetch(string tag)
	{
		if (HeyzapAds.started) available.Add(tag);
		listener?.Invoke(HeyzapAds.started ? "available" : "fetched_failed", tag);
	}

	public static bool isAvailable(string tag) => available.Contains(tag);

	public static void show(string tag)
	{
		if (!available.Remove(tag))
		{
			listener?.Invoke("failed", tag);
			return;
		}
		Console.WriteLine("Heyzap: rewarded video shown");
		listener?.Invoke("show", tag);
		listener?.Invoke("incentivized_result_complete", tag);
		listener?.Invoke("hide", tag);
	}
}

public static class HZInterstitialAd
{
	public delegate void AdDisplayListener(string state, string tag);
	static AdDisplayListener listener;

	public static void setDisplayListener(AdDisplayListener displayListener) => listener = displayListener;

	public static void show(string tag)
	{
		Console.WriteLine("Heyzap: interstitial shown");
		listener?.Invoke("show", tag);
		listener?.Invoke("hide", tag);
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static CBLocation GameOver = new CBLocation("Game Over"), GameScreen = new CBLocation("Game Screen");
		readonly string name;
		CBLocation(string name) { this.name = name; }
		public override string ToString() => name;
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) => Console.WriteLine("Chartboost: interstitial at " + location);
	}
}

public enum ADCVideoZoneType { }

namespace GooglePlayGames
{
	public class PlayGamesPlatform
	{
		public static bool DebugLogEnabled;
		/// <summary>
		/// Only prints here. The real Activate makes Play Games the active Social platform.
		/// </summary>
		public static void Activate() => Console.WriteLine("PlayGamesPlatform: activated");
	}
}

public class Facebook
{
	public static Facebook instance = new Facebook();
	public bool debugRequests;

	public void postImage(byte[] image, string message, Action<string, object> completionHandler)
	{
		Console.WriteLine($"Facebook: posted a {image.Length}-byte image: {message}");
		// The handler runs at once here with a null error, rather than after a network post.
		completionHandler(null, "posted");
	}
}

public static class FacebookAndroid
{
	public static void init(bool printKeyHash) => Console.WriteLine("Facebook: ready");
}

// Share stand-in: signed out until the login dialog signs in; a post reports no completion.
public static class TwitterAndroid
{
	static bool loggedIn;

	public static void init(string consumerKey, string consumerSecret, string callbackUrl) => Console.WriteLine("Twitter: ready");
	public static bool isLoggedIn() => loggedIn;

	public static void showLoginDialog(bool useExternalBrowserForAuthentication)
	{
		// Signs in at once, without a dialog. The real plug-in shows a login dialog and reports
		// the result later.
		loggedIn = true;
		Console.WriteLine("Twitter: signed in");
	}

	public static void postStatusUpdate(string status, byte[] image) =>
		Console.WriteLine($"Twitter: posted{(image == null ? "" : " with a " + image.Length + "-byte image")}: {status}");
}

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj) => Console.WriteLine(obj);
	}
}
