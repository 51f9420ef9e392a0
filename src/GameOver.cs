/*
 * Turns clicks on the game-over screen's buttons into notifications posted to the shared
 * notification center, choosing the post by the clicked object's name. Notification objects are
 * created in Start, so clicks depend on Start having run.
 */
using UnityEngine;

public class GameOver : MonoBehaviour
{
    /// <summary>
    /// One message is reused for both buttons; its type is overwritten before every post.
    /// </summary>
    private Notification message;
    private BoolNotification videoMessage;
    // Use this for initialization
    void Start()
    {
        message = new Notification(NotificationType.OnPressedReturnToMenu);
        videoMessage = new BoolNotification(NotificationType.OnVideoShown,false);
    }

    void OnClick() {
        // Ignores clicks with no current touch or touched object.
        if(UICamera.currentTouch != null && UICamera.currentTouch.current != null) {
            string name = UICamera.currentTouch.current.name;
            if(name == "PlayAgain") {
                if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
                    // When the "continue-free" ad is available it is shown, and this method posts
                    // nothing.
                    if (AlleTro.Bridge.isAvailableHZIncentivizedAd("continue-free")) {
                        videoMessage.varBool = true;
                        AlleTro.Bridge.showHZIncentivizedAd("continue-free");
                    }
                    else {
                        // Without an ad, posts the video notification carrying false.
                        videoMessage.varBool = false;
                        NotificationCenter.defaultCenter.postNotification(videoMessage);
                    }
                }
                else {
                    // Other platforms post play-again directly, with no ad.
                    message.type = NotificationType.OnPressedPlayAgain;
                    NotificationCenter.defaultCenter.postNotification(message);
                }
            }
            else if(name == "ReturnToMenu") {
                message.type = NotificationType.OnPressedReturnToMenu;
                NotificationCenter.defaultCenter.postNotification(message);
            }
        }
    }
}
