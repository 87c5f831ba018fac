/*
 * Keeps a count of end-of-round ad requests in PlayerPrefs so it survives between sessions, and
 * uses that count to choose between an interstitial, a one-time review panel and a video ad.
 */
using UnityEngine;

public class AdShowController : MonoBehaviour {
	public RectTransform reviewPanel;
	public AdmobController admobC;
	private int doubleSixCounter = 0;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	private void newAdRequest(){
		PlayerPrefs.SetInt ("Request-Of-Ad", getAdRequests () + 1);
	}
	private void setZeroAdCounter(){
		PlayerPrefs.SetInt ("Request-Of-Ad", 0);
	}
	private int getAdRequests(){
		return PlayerPrefs.GetInt ("Request-Of-Ad", 0);
	}

	private void setReviewIsDone(){
		PlayerPrefs.SetString ("Review", "done");
	}
	private bool isReviewDone(){
		// Any stored value other than "done", including a missing key, counts as not done.
		return PlayerPrefs.GetString ("Review", "not-done").Equals ("done");
	}

	public void showAtEndAdRequest(){
		this.newAdRequest ();
		// Fires only at counts 6 and 12, because the counter is reset at 19.
		if (this.getAdRequests () % 6 == 0 && this.getAdRequests () <= 12) {
			showInterstitial ();
		}
		// Only count 19 passes; the reset below restarts the cycle, so the review panel shows once
		// and later cycles show a video.
		if (this.getAdRequests () % 19 == 0 && this.getAdRequests () >18) {
			if(!this.isReviewDone()){
				this.setReviewIsDone ();
				showReviewPanel ();
			}else{
				showVideo ();
			}
			setZeroAdCounter ();
		}
	}
	private void showReviewPanel(){
		reviewPanel.gameObject.SetActive (true);

	}
	public void hideReviewPanel(){
		reviewPanel.gameObject.SetActive (false);
	}
	public void reviewClick(){
		Application.OpenURL("market://details?id=com.example.stairwaytoheaven");
	}

	private void showInterstitial(){
		admobC.showIntersticial ();
	}
	private void showVideo(){
		UnityEngine.Advertisements.Advertisement.Show ();
	}
}
