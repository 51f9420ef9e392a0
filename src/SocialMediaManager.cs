using UnityEngine;
using ChartboostSDK;
using UnionAssets.FLE;
using UnityEngine.UI;
using Parse;
 


public enum InstagramPostResult {
    RESULT_OK,                  // Instagram Opened
    NO_APPLICATION_INSTALLED,   // No Instagram APP
    USER_CANCELLED,             // User did not post
    SYSTEM_VERSION_ERROR,
    INTERNAL_EXCEPTION          // Something wrong, has not been tried catching with this API's exception. i.e. Another API's Exceptions.
};

public class SocialMediaManager : MonoBehaviour {
    
    private void OpenShareDialogue(string text) {
        #if UNITY_IPHONE && !UNITY_EDITOR
        MobileSocial.PostShare("", "Body text goes here", "http://www.velmetix.com/", Application.persistentDataPath + "/Screenshot.png");
        #endif
    }
    private void MessageSent(string result) {

    }
    public bool canSend = true;
}
