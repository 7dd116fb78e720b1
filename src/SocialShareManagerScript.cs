/*
 * Captures a screenshot under a fixed filename and later posts it, with a message and link,
 * through the Facebook and Twitter plugin classes. The post methods read the file from
 * persistentDataPath, so CaptureScreenShot has to have written it first. Facebook results come
 * back through completionHandler, which shows an alert and releases the hold-and-view overlay. The
 * controller reference is looked up again whenever scene 0 loads.
 */
using UnityEngine;

public class SocialShareManagerScript : MonoBehaviour
{
    private GameControllerScript gameControllerScript;
    private string _userId;
    private bool _canUserUseFacebookComposer;
    private bool _hasPublishPermission;
    private bool _hasPublishActions;
    public bool canUseTweetSheet;

    /// <summary>
    /// Shared by the capture and both post methods; it is static, so every instance uses the same
    /// file.
    /// </summary>
    public static string screenshotFilename = "someScreenshot.png";

    /// <summary>
    /// A null error means success. Both branches end by calling DeactivateHoldAndView, which lifts
    /// the input lock set when sharing began.
    /// </summary>
    void completionHandler(string error, object result)
    {        
        if (error != null)
        {            
            Debug.LogError(error);
            Debug.Log("NOT NOT NOT NOT SUCCCCCCESSSSSSSSFULLLLLLLL");
            gameControllerScript.uIScript.ShowAlert("SHARE NOT SUCCESSFUL");
        }
        else
        {            
            Prime31.Utils.logObject(result);
            Debug.Log("SHARE SUCCCCCCESSSSSSSSFULLLLLLLL");
            gameControllerScript.uIScript.ShowAlert("SHARE SUCCESSFUL");
        }
        gameControllerScript.uIScript.DeactivateHoldAndView();
    }
    // Use this for initialization
    void Start()
    {        
        Facebook.instance.debugRequests = true;

        TwitterAndroid.init("YOUR_TWITTER_CONSUMER_KEY", "YOUR_TWITTER_CONSUMER_SECRET", "twitterplugin");
        FacebookAndroid.init(true);

        gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
    }
    public void CaptureScreenShot()
    {        
        Application.CaptureScreenshot(screenshotFilename);        
    }    
    public void PostImageOnFacebookForIOS(string message)
    {    
        // The same file CaptureScreenShot wrote; the link is appended after the caller's message.
        string imageUrl = Application.persistentDataPath + "/" + screenshotFilename;
        byte[] imageData = System.IO.File.ReadAllBytes (imageUrl);  
        message += " Check it out http://download.example/game";
        Facebook.instance.postImage(imageData, message, completionHandler);                
    }
    public void PostImageOnTwitterWithIOS(string message)
    {
        if (TwitterAndroid.isLoggedIn())
        {
            string imageUrl = Application.persistentDataPath + "/" + screenshotFilename;
            message += " Check it out http://download.example/game";

            // If no screenshot exists, the status update still goes out as text only, with null
            // image data.
            if (!System.IO.File.Exists(imageUrl))
            {
                imageUrl = null;
            }
            byte[] imageData = imageUrl != null ? System.IO.File.ReadAllBytes(imageUrl) : null;

            TwitterAndroid.postStatusUpdate(message, imageData);
        }
        else
        {
            // When not logged in, only the login dialog is shown and the message is not posted.
            TwitterAndroid.showLoginDialog(false);
        }
    }
    /// <summary>
    /// Scene 0 is what RestartGame reloads, so after a restart this points the handler at that
    /// scene's controller.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
        {
            gameControllerScript = GameObject.FindGameObjectWithTag("GameController").GetComponent<GameControllerScript>();
        }
    }
}
