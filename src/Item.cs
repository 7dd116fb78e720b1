/*
 * Each character tile in the player selector shows a locked or unlocked sprite from a stored flag
 * and registers unlocked ids with the player selection controller. It rechecks that flag in Start,
 * whenever the unlock-all event fires while it is enabled, and after each selection. Every frame
 * its world x decides whether it counts as centered: centered tiles ease toward 150 and others
 * toward 70. Entering the center shows the price menu for locked tiles, and leaving it plays a
 * scroll sound while the player menu is open.
 */
using UnityEngine;

public class Item : MonoBehaviour {

    public UISprite lockedSprite;
    public UISprite unlockedSprite;
    public GameObject priceMenu;
    public UILabel priceLabel;    

    public int id;
    public int price;
    
    /// <summary>
    /// Found in Start by the "GameController" tag, so Start must run before SelectPlayer or ZoomOut
    /// can use it.
    /// </summary>
    private GameControllerScript gameControllerScript;
    /// <summary>
    /// Written only by CheckForPurchased; ZoomIn reads it to decide whether the price menu appears.
    /// </summary>
    private bool isPurchased;
    /// <summary>
    /// Edge flag, so the one-time work in ZoomIn and ZoomOut runs only when the tile enters or
    /// leaves the center, not on every frame.
    /// </summary>
    [HideInInspector]
	public bool isOnCenter;
    private int minimumSpriteSize = 70;
    private int maximumSpriteSize = 150;
    /// <summary>
    /// Used as the Lerp factor speed * deltaTime; at 60 fps that is about 0.167, so each frame
    /// closes about a sixth of the remaining gap.
    /// </summary>
    private float zoomAnimationSpeed = 10;

    #region Unity Fucntions
    void Start()
	{
		gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        CheckForPurchased();
	}
    void OnEnable()
    {
        // Paired with the unsubscribe in OnDisable, so only enabled tiles refresh when all
        // characters are unlocked.
        PlayerSelectionController.OnUnlockAllCharacters += CheckForPurchased;
    }
    void OnDisable()
    {
        PlayerSelectionController.OnUnlockAllCharacters -= CheckForPurchased;
    }
    void Update()
    {        
        // Positions from -0.284 to 0.284 inclusive count as centered; anything outside shrinks.
        if (transform.position.x < -0.284f || transform.position.x > 0.284f)
        {
            ZoomOut();
        }
        else
        {            
            ZoomIn();      
        }
    }
    #endregion

    void CheckForPurchased()
    {
        // For example, id 3 gives the key "unlockCharacter3"; GetInt returns 0 for a missing key,
        // so characters with no stored flag show as locked.
        string playerID = "unlockCharacter" + id.ToString();

        if (PlayerPrefs.GetInt(playerID) == 1)
        {
            isPurchased = true;
            lockedSprite.gameObject.SetActive(false);
            unlockedSprite.gameObject.SetActive(true);
            // Runs on every check that finds the flag set, so Start, the unlock event and
            // SelectPlayer can pass the same id again.
            gameControllerScript.playerSelectionControllerScript.AddUnlockedCharacterIdInToList(id);
        }
        else
        {
            isPurchased = false;
            lockedSprite.gameObject.SetActive(true);
            unlockedSprite.gameObject.SetActive(false);
        }
    }

    public void SelectPlayer()
    {        
        gameControllerScript.playerSelectionControllerScript.SelectThisPlayer(id, price);
        // Rechecks so the sprites follow whatever SelectThisPlayer left in the stored unlock flag.
        CheckForPurchased();
    }

    public void ZoomIn()
    {
        if (!isOnCenter)
        {            
            // The static unlock-all flag hides the price even when this tile's own flag is still
            // 0.
            if (isPurchased || PlayerSelectionController.unlockedAllCharacters)
            {
                priceLabel.text = string.Empty;
                priceMenu.SetActive(false);
            }
            else
            {
                priceLabel.text = price.ToString();
                priceMenu.SetActive(true);
            }
            isOnCenter = true;
        }

        // Both sprites take lockedSprite's size, so they stay equal. The int cast truncates: at 60
        // fps a height of 145 gives 145 + 5 * 0.167 = 145.83, which becomes 145, so growth settles
        // near 145. Shrinking truncates downward and reaches 70.
        unlockedSprite.height = lockedSprite.height = (int)Mathf.Lerp(lockedSprite.height, maximumSpriteSize, zoomAnimationSpeed * Time.deltaTime);
        unlockedSprite.width = lockedSprite.width = (int)Mathf.Lerp(lockedSprite.width, maximumSpriteSize, zoomAnimationSpeed * Time.deltaTime);
    }
    public void ZoomOut()
    {
        if (isOnCenter)
        {
            isOnCenter = false;

            // The scroll sound plays only while the player menu is open, so re-centering during
            // other screens stays silent.
            if (gameControllerScript.uIScript.isActivatedPlayerMenu)
            {
                gameControllerScript.audioManagerScript.PlayScrollEffect();
            }
        }

        unlockedSprite.height = lockedSprite.height = (int)Mathf.Lerp(lockedSprite.height, minimumSpriteSize, zoomAnimationSpeed * Time.deltaTime);
        unlockedSprite.width = lockedSprite.width = (int)Mathf.Lerp(lockedSprite.width, minimumSpriteSize, zoomAnimationSpeed * Time.deltaTime);
    }
}
