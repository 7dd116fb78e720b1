using UnityEngine;
using Soomla.Store;  
  
/// <summary>
/// Catalog passed to SoomlaStore.Initialize: two goods and no currencies, packs or categories.
/// </summary>
public class IstoreImplementation : IStoreAssets {  
	
	#region Universal
	public int GetVersion() {
		return 0;
	}
	
	public VirtualCurrency[] GetCurrencies() {
		return new VirtualCurrency[]{};
	}
	
	public VirtualGood[] GetGoods() {
		return new VirtualGood[] { NoMore_Ads, All_Characters};
	}
	
	public VirtualCurrencyPack[] GetCurrencyPacks() {
		return new VirtualCurrencyPack[]{};
	}
	
	public VirtualCategory[] GetCategories() {
		return new VirtualCategory[] { };
	}
	#endregion
	
	#region Google Play & Amazon
	// These are the product IDs that will be used for this app on Google
	// Play and Amazon. You must make these exactly equal to the product IDs
	// that you are using in your Developer Console!
	public const string No_Ads_ID = "com.calmerogames.angle.noads";
	public const string Unlock_All_Characters_ID = "com.calmerogames.angle.unlockall";
	#endregion

	/// <summary>
	/// A lifetime good is bought once and kept; its item ID "NoAds" is what onItemPurchased
	/// matches.
	/// </summary>
	public static VirtualGood NoMore_Ads = new LifetimeVG(
		"No Ads", 						// name
		"No More Ads",				// description
		"NoAds",						// item id
	 
		// the way this virtual good is going to be purchased.
		new PurchaseWithMarket(No_Ads_ID, 0.99));

	/// <summary>
	/// Item ID "UnlockAllCharacters" is matched in onItemPurchased; localized market prices are
	/// kept separately in InappHandler.localizedValues.
	/// </summary>
	public static VirtualGood All_Characters = new LifetimeVG(
		"Unlock All Characters", 						// name
		"User will get all characters",				// description
		"UnlockAllCharacters",						// item id
	 
		// the way this virtual good is going to be purchased.
		new PurchaseWithMarket(Unlock_All_Characters_ID, 1.99));
}
