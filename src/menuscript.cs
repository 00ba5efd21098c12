/*
 * Drives the main menu. Awake fits the background and title to the screen, and Start shows ads and
 * begins endless LeanTween loops in which each pair of methods restarts the other from its
 * completion callback. The buttons open the level selection, share a link or open store pages, and
 * Escape quits.
 */
using UnityEngine;
using System.Collections;

public class menuscript : MonoBehaviour
{
	public RectTransform BG;
	public RectTransform tittle;
	public RectTransform play;
	public RectTransform share;
	public RectTransform more;
	public RectTransform rate;

	public RectTransform Mountain1;
	public RectTransform Mountain2;
	public RectTransform Mountain3;
	
	public AdManager unity;
	
	bool Exit;

    void Awake()
    {
		// The background fills the whole screen; the title sits 22% of the height down and is
		// sized at 80% by 12% of the screen.
		BG.sizeDelta = new Vector2 (Screen.width, Screen.height);
		tittle.anchoredPosition = new Vector2  ( 0, -Screen.height *0.22f);
		tittle.sizeDelta = new Vector2  (Screen.width *0.8f, Screen.height *0.12f);
	}
	
	void Start()
	{
        print("MainMenu");
		AdsManager.ShowBanner();
		AdsManager.ShowAdmobInterstitial();
        Exit=false;
		PlayAnimate ();
		ShareAnimate ();
		MoreAnimate ();
		RateAnimate ();
		Mountain1Animate ();
		Mountain2Animate ();
		Mountain3Animate ();
		unity.ShowAd (string.Empty);
	}


	//	Mountain 1st Animation
	void Mountain1Animate()
	{
		// Moves Mountain1 to a z offset of 5% of the screen height over 3 seconds and, through
		// Mountain1Animation, back to 0, repeating forever; Mountain2 and Mountain3 use 4% and 3%,
		// and Mountain3 takes 4 seconds per leg.
		LTDescr delayedMove = LeanTween.move(Mountain1, new Vector3(0f, 0f, Screen.height * 0.05f),3f);
		delayedMove.setOnComplete(Mountain1Animation).setEase(LeanTweenType.easeOutQuad);
	}
	void Mountain1Animation()
	{
		LTDescr delayedMove = LeanTween.move(Mountain1, new Vector3(0f, 0f, Screen.height * 0.00f),3f);
		delayedMove.setOnComplete(Mountain1Animate).setEase(LeanTweenType.easeOutQuad);
	}
	
	void Mountain2Animate()
	{
		LTDescr delayedMove = LeanTween.move(Mountain2, new Vector3(0f, 0f, Screen.height * 0.04f),3f);
		delayedMove.setOnComplete(Mountain2Animation).setEase(LeanTweenType.easeOutQuad);
	}
	void Mountain2Animation()
	{
		LTDescr delayedMove = LeanTween.move(Mountain2, new Vector3(0f, 0f, Screen.height * 0.00f),3f);
		delayedMove.setOnComplete(Mountain2Animate).setEase(LeanTweenType.easeOutQuad);
	}
	
	void Mountain3Animate()
	{
		LTDescr delayedMove = LeanTween.move(Mountain3, new Vector3(0f, 0f, Screen.height * 0.03f),4f);
		delayedMove.setOnComplete(Mountain3Animation).setEase(LeanTweenType.easeOutQuad);
	}
	void Mountain3Animation()
	{
		LTDescr delayedMove = LeanTween.move(Mountain3, new Vector3(0f, 0f, Screen.height * 0.00f),4f);
		delayedMove.setOnComplete(Mountain3Animate).setEase(LeanTweenType.easeOutQuad);
	}
	
	void PlayAnimate()
	{
		// Rocks the play button between 20 and -20 degrees, half a second each way.
		LTDescr moveButton = LeanTween.rotate(play, 20f, 0.5f);
		moveButton.setOnComplete(playAnimation).setEase (LeanTweenType.easeOutQuad);
	}
	void playAnimation()
	{
		LTDescr moveButton = LeanTween.rotate(play, -20f, 0.5f);
		moveButton.setOnComplete(PlayAnimate).setEase (LeanTweenType.easeOutQuad);
	}
	
	void ShareAnimate()
	{
		// Share, more and rate each pulse between 1.03 times and normal scale every half second,
		// using the same paired-callback loop.
		LTDescr moveButton = LeanTween.scale(share, new Vector3(1.03f, 1.03f, 1.03f), 0.5f);
		moveButton.setOnComplete(shareAnimation).setEase (LeanTweenType.easeOutQuad);
	}
	void shareAnimation()
	{
		LTDescr moveButton = LeanTween.scale(share, new Vector3(1f, 1f, 1f), 0.5f);
		moveButton.setOnComplete(ShareAnimate).setEase (LeanTweenType.easeOutQuad);
	}
	
	void MoreAnimate()
	{
		LTDescr moveButton = LeanTween.scale(more, new Vector3(1.03f, 1.03f, 1.03f), 0.5f);
		moveButton.setOnComplete(MoreAnimation).setEase (LeanTweenType.easeOutQuad);
	}
	void MoreAnimation()
	{
		LTDescr moveButton = LeanTween.scale(more, new Vector3(1f, 1f, 1f), 0.5f);
		moveButton.setOnComplete(MoreAnimate).setEase (LeanTweenType.easeOutQuad);
	}
	
	void RateAnimate()
	{
		LTDescr moveButton = LeanTween.scale(rate, new Vector3(1.03f, 1.03f, 1.03f), 0.5f);
		moveButton.setOnComplete(RateAnimation).setEase (LeanTweenType.easeOutQuad);
	}
	void RateAnimation()
	{
		LTDescr moveButton = LeanTween.scale(rate, new Vector3(1f, 1f, 1f), 0.5f);
		moveButton.setOnComplete(RateAnimate).setEase (LeanTweenType.easeOutQuad);
	}
	
	void Update()
	{
		// GetKey stays true while the key is held, so Exit limits Application.Quit to a single
		// call.
		if (Input.GetKey (KeyCode.Escape)) 
		{
			if(!Exit)
			{
				print ("Quit");
				Exit=true;
				Application.Quit();
			}
		}
	}
	
	//Button Events
	
	public void PlayButton()
	{
		// Starts the device activity indicator, which the coroutine stops after 7 seconds, then
		// loads the level selection scene.
		StartCoroutine (showLoading ());
		Application.LoadLevel ("LevelSelection");
	}
	public void ShareButton()
	{
		// Shares the game's store link under its title through SocialNetworks.
		SocialNetworks.ShareURL ("Marble Crusher", "https://play.google.com/store/apps/details?id=com.quatanor.candy.Jewel.Smasher");
	}
	public void MoreButton()
	{
		Application.OpenURL ("https://play.google.com/store/search?q=quatanor");
	}
	public void RateButton()
	{
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.quatanor.candy.Jewel.Smasher");
	}


	/// <summary>
	/// Shows the large Android-style spinner for a fixed 7 seconds, not tied to how long loading
	/// actually takes.
	/// </summary>
	IEnumerator showLoading() 
	{
		Handheld.SetActivityIndicatorStyle (AndroidActivityIndicatorStyle.Large);
		Handheld.StartActivityIndicator ();
		yield return new WaitForSeconds (7f);
		Handheld.StopActivityIndicator ();
	}
}
