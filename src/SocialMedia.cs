/*
 * Shares the score shown in ScoreText to Facebook or Twitter. On Facebook it posts a feed entry at
 * once if logged in; otherwise it logs in, requesting publishing permission, and posts from the
 * callback. For Twitter it opens the app's post URL.
 */
using UnityEngine;
using Facebook;

public class SocialMedia : MonoBehaviour {
	
	private void FinishShareFacebook() {
		string score = InGameManager.Instance.ScoreText.text;
		FB.Feed(link: "http://play.google.com/store/apps/details?id=com.VelreDor.CatMecha", linkName: "I scored " + score + " on CatMecha, try to beat that!", linkCaption: "Start Playing CatMecha now!",
			picture: "http://images.example/icon_app_192x192.png");
	}
	
	private void LoginCallback(FBResult result) {
		// The post is dropped on a login error or when the user is still not logged in afterwards.
		if (result.Error != null) {
			return;
		}
		if (!FB.IsLoggedIn) {
            return;
		}
		FinishShareFacebook();
	}
	
	public void ShareFacebook() {
        if (FB.IsLoggedIn) {
			FinishShareFacebook();
		}
		else {
   			FB.Login("publish_actions", LoginCallback);
      	}
	}
	
	public void ShareTwitter() {
		string score = InGameManager.Instance.ScoreText.text;
		string message = "I scored " + score + " on CatMecha, try to beat that!";
		string url = "http://play.google.com/store/apps/details?id=com.VelreDor.CatMecha";
		string hashtags = "CatMecha,VelreDor";
		// Each parameter value is URL-encoded. It opens the Twitter app through its URL scheme.
		Application.OpenURL("twitter://post?url=" + System.Uri.EscapeDataString(url) + "&text=" + System.Uri.EscapeDataString(message) + "&hashtags=" + System.Uri.EscapeDataString(hashtags));
	}
}
