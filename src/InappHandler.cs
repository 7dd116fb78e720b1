/*
 * Sets up the Soomla store once per process and turns its static store events into game actions
 * and cached prices. Awake initializes the store only on the first instance, Start subscribes
 * every handler and finds the GameControllerScript, and OnDestroy removes the same handlers. A
 * finished market refresh fills localizedValues, keyed by product id. The static
 * PurchaseIntialized flag goes up when a purchase starts and down on completion, cancel or error.
 * Completed purchases are routed by item id to UI methods on the controller, which is looked up
 * again whenever the stored reference has been lost.
 */
using System.Collections.Generic;
using Soomla.Store;
using UnityEngine;

public class InappHandler : MonoBehaviour {
	/// <summary>
	/// Static, so every instance and other classes see the same value: true from
	/// OnMarketPurchaseStarted until onItemPurchased, onMarketPurchaseCancelled or
	/// OnUnexpectedErrorInStore clears it.
	/// </summary>
	public static bool PurchaseIntialized = false;
	public GameControllerScript gameControllerScript;

	//Strings are the price plus currency
	public static Dictionary<string,string> localizedValues = new Dictionary<string, string>();

	/// <summary>
	/// Static, so it survives scene loads; a later InappHandler's Awake skips
	/// SoomlaStore.Initialize.
	/// </summary>
	static bool created = false;
	
	void Awake () {
		if (!created) {  
			//Initialize Store
		SoomlaStore.Initialize (new IstoreImplementation() );
		created = true;
		}
	}

	void Start () {
		
		//Listen for events
		StoreEvents.OnMarketPurchase += onMarketPurchase;
		StoreEvents.OnItemPurchased += onItemPurchased;
        StoreEvents.OnMarketPurchaseCancelled += onMarketPurchaseCancelled;
        StoreEvents.OnMarketPurchaseStarted += OnMarketPurchaseStarted;
        StoreEvents.OnMarketItemsRefreshStarted += OnMarketItemsRefreshStarted;
        StoreEvents.OnMarketItemsRefreshFinished += OnMarketItemsRefreshFinished;
		StoreEvents.OnRestoreTransactionsStarted += onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished += onRestoreTransactionsFinished;
		StoreEvents.OnUnexpectedErrorInStore += OnUnexpectedErrorInStore;
        // Needs an object tagged GameController in the scene at Start; if none exists,
        // FindGameObjectWithTag returns null and the GetComponent call throws.
        gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
    }

	// The events are static, so a destroyed instance unsubscribes or a scene load adds a second set.
	void OnDestroy () {
		StoreEvents.OnMarketPurchase -= onMarketPurchase;
		StoreEvents.OnItemPurchased -= onItemPurchased;
		StoreEvents.OnMarketPurchaseCancelled -= onMarketPurchaseCancelled;
		StoreEvents.OnMarketPurchaseStarted -= OnMarketPurchaseStarted;
		StoreEvents.OnMarketItemsRefreshStarted -= OnMarketItemsRefreshStarted;
		StoreEvents.OnMarketItemsRefreshFinished -= OnMarketItemsRefreshFinished;
		StoreEvents.OnRestoreTransactionsStarted -= onRestoreTransactionsStarted;
		StoreEvents.OnRestoreTransactionsFinished -= onRestoreTransactionsFinished;
		StoreEvents.OnUnexpectedErrorInStore -= OnUnexpectedErrorInStore;
	}

	void Update () {
	}

	public void OnUnexpectedErrorInStore(string error) {
		Debug.Log ("OnUnexpectedErrorInStore " + error);

        PurchaseIntialized = false;
    }

   public void OnMarketItemsRefreshFinished(List<MarketItem> item)
   {
	   // Uses the indexer rather than Add, so a second refresh overwrites earlier prices for the
	   // same product id instead of throwing on a duplicate key.
	   for (int i = 0; i < item.Count; i++)
	   {
		   localizedValues[""+item[i].ProductId] = ""+item[i].MarketPriceAndCurrency;
	   }
	   Debug.Log ("OnMarketItemsRefreshFinished" );
   }

    public void OnMarketItemsRefreshStarted()
    {
		Debug.Log("OnMarketItemsRefreshStarted " );
    }

    public void OnMarketPurchaseStarted(PurchasableVirtualItem pvi)
    {
        PurchaseIntialized = true;
		Debug.Log("OnMarketPurchaseStarted " );
    }

    //Market(Google Play/iOS...) purchase is complete
    public void onMarketPurchase(PurchasableVirtualItem pvi, string payload, Dictionary<string, string> extra) {
		Debug.Log("onMarketPurchase ==>> " + pvi.ItemId);
	}
	
	//Single Virtual Item is purchased
	public void onItemPurchased(PurchasableVirtualItem pvi, string payload){
        Debug.Log("OnItemPurchased started and ItemId is  "+pvi.ItemId+"  and ID is  "+pvi.ID+" & Description is +"+pvi.Description);
        // Matches the Soomla item id ("NoAds"), not the store product id, so item ids defined for
        // the store assets must match these literals.
        if (pvi.ItemId.Equals("NoAds"))
        {
            Debug.Log("OnItemPurchased - NoAds");
            // Unity's bool check on the component is also false for a controller destroyed with an
            // earlier scene, so a stale reference gets looked up again here.
            if(!gameControllerScript)
            {
                gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
            }
            gameControllerScript.uIScript.ResetUIAndRemoveAdsAfterIAPPurchased();
        }
        else if(pvi.ItemId.Equals("UnlockAllCharacters"))
        {
            Debug.Log("OnItemPurchased - UnlockAllCharacters");
            if (!gameControllerScript)
            {
                gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
            }
            gameControllerScript.uIScript.UnlockAllCharactersAfterIAPPurchased();
            // Unlocking all characters also removes ads, so both UI updates run for this item.
            gameControllerScript.uIScript.ResetUIAndRemoveAdsAfterIAPPurchased();
        }

		else
        {
           Debug.Log("OnItemPurchased ONLY ==>> " + pvi.ItemId);
        }
        // Runs after every branch, including unknown ids, so the flag is cleared for any completed
        // purchase.
        PurchaseIntialized = false;
	}
	
	public void onMarketPurchaseCancelled(PurchasableVirtualItem pvi){
        PurchaseIntialized = false;
        Debug.Log("On onMarketPurchaseCancelled and name is  " + pvi.Name+" & Description is +"+pvi.Description);


    }

    public void onRestoreTransactionsStarted()
    {
		Debug.Log("onRestoreTransactionsStarted");
	}
	
	public void onRestoreTransactionsFinished(bool success)
	{
		if (success)
		{
            Debug.Log("onRestoreTransactions Success");
        }
		else{
            Debug.Log("onRestoreTransactions NOT SUCCESS");
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // Only scene index 0 refreshes the controller here; for other scenes onItemPurchased
        // relies on its own lookup when the reference is gone.
        if (level == 0)
        {
            gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        }
    }
}
