/*
 * Opens the selected account's Facebook, Twitter or Google+ page, in the native app when the check
 * says it is installed and in the browser otherwise. The first Start in the run subscribes
 * checkPackageInstalled to Bridge.OnPackageInstalled and requests a check for each of the three
 * package names. The results land in static flags shared by all instances. Every Start then picks
 * the six addresses for AppEventHandler.account, and the three click handlers choose between them.
 */
using UnityEngine;
using AlleTro;


public class SocialButtonsManager : MonoBehaviour{

	public GameObject facebookButton;
	public GameObject twitterButton;
	public GameObject googlePlusButton;
    /// <summary>
    /// Static, so results survive scene changes and reach instances created after the check; each
    /// stays false until its result arrives.
    /// </summary>
    private static bool twitterInstalled;
    private static bool googlePlusInstalled;

    /// <summary>
    /// Android package names used for the install check.
    /// </summary>
    private string facebookPackage = "com.facebook.katana";
    private string twitterPackage = "com.twitter.android";
    private string googlePlusPackage = "com.google.android.apps.plus";

    /// <summary>
    /// These stay null if AppEventHandler.account matches none of the four branches in Start.
    /// </summary>
    private string facebookURI;
	private string facebookWeb;
	private string twitterURI;
	private string twitterWeb;
	private string googlePlusURI;
	private string googlePlusWeb;

    private static bool facebookInstalled = false;
    /// <summary>
    /// Static guard, so the listener and the three checks are set up at most once per run, however
    /// many instances start.
    /// </summary>
    private static bool SocialChecked = false;

    void Start(){
        if(!SocialChecked) {
            // The handler is attached before the checks are requested, so a result reported
            // straight away is still recorded.
            Bridge.addEventListener("PACKAGE_INSTALLED");
            Bridge.OnPackageInstalled += checkPackageInstalled;
            Bridge.CheckIsPackageInstalled(facebookPackage);
            Bridge.CheckIsPackageInstalled (twitterPackage);
			Bridge.CheckIsPackageInstalled(googlePlusPackage);

            SocialChecked = true;
        }

		if(AppEventHandler.account == AppEventHandler.Account.Alletro){
			facebookURI = "fb://facewebmodal/f?href=https://www.facebook.com/StudioAlpha";
			facebookWeb = "https://www.facebook.com/StudioAlpha";
			twitterURI = "twitter://user?user_id=100000001";
			twitterWeb = "https://twitter.com/studioalpha";
			googlePlusURI = "gplus://plus.google.com/+StudioAlpha/posts";
			googlePlusWeb = "https://plus.google.com/+StudioAlpha/posts";
		}else if(AppEventHandler.account == AppEventHandler.Account.Wellanor){
			facebookURI = "fb://facewebmodal/f?href=https://www.facebook.com/StudioBeta";
			facebookWeb = "https://www.facebook.com/StudioBeta";
			twitterURI = "twitter://user?user_id=100000002";
			twitterWeb = "https://twitter.com/studiobeta";
			googlePlusURI = "gplus://plus.google.com/100000000000000000002/posts";
			googlePlusWeb = "https://plus.google.com/100000000000000000002/posts";
		}else if(AppEventHandler.account == AppEventHandler.Account.Dradarel){
			facebookURI = "fb://facewebmodal/f?href=https://www.facebook.com/StudioGamma";
			facebookWeb = "https://www.facebook.com/StudioGamma";
			twitterURI = "twitter://user?user_id=100000003";
			twitterWeb = "https://twitter.com/studiogamma";
			googlePlusURI = "gplus://plus.google.com/100000000000000000003/posts";
			googlePlusWeb = "https://plus.google.com/100000000000000000003/posts";
		}else if(AppEventHandler.account == AppEventHandler.Account.JalviTra){
			facebookURI = "fb://facewebmodal/f?href=https://www.facebook.com/StudioDelta";
			facebookWeb = "https://www.facebook.com/StudioDelta";
			twitterURI = "twitter://user?user_id=100000004";
			twitterWeb = "https://twitter.com/studiodelta";
			googlePlusURI = "gplus://plus.google.com/100000000000000000004/posts";
			googlePlusWeb = "https://plus.google.com/100000000000000000004/posts";
		}
	}

    /// <summary>
    /// Matches the reported name against the three package strings and stores the result in the
    /// matching static flag; other names are ignored.
    /// </summary>
    private void checkPackageInstalled(string packageName, bool result) {
        if (packageName == facebookPackage) {
            SocialButtonsManager.facebookInstalled = result;
        }
        else if (packageName == twitterPackage) {
            SocialButtonsManager.twitterInstalled = result;
        }
		else if (packageName == googlePlusPackage) {
			SocialButtonsManager.googlePlusInstalled = result;
		}
    }

    void OnDestroy() {
        Bridge.OnPackageInstalled -= checkPackageInstalled;
        Bridge.removeEventListener("PACKAGE_INSTALLED");
    }

	/// <summary>
	/// Until the install result arrives the flag is false, so a click opens the web address.
	/// </summary>
	public void OnClickFacebookButton(){
        if(SocialButtonsManager.facebookInstalled) {
			Bridge.openUrl(facebookURI);
        }
        else{
			Bridge.openUrl(facebookWeb);
		}

	}

    public void OnClickTwitterButton() {
        if (SocialButtonsManager.twitterInstalled) {
			Bridge.openUrl(twitterURI);
        }
        else {
			Bridge.openUrl(twitterWeb);
		}
    }

	public void OnClickGoogleButton() {
		if (SocialButtonsManager.googlePlusInstalled) {
			Bridge.openUrl(googlePlusURI);
		}
		else {
			Bridge.openUrl(googlePlusWeb);
		}
	}
}
