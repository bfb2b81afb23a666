/*
 * Starts the Heyzap ads SDK with no options when the component starts and keeps the last enabled
 * component in a static instance. Callers use it to show a top banner, hide it, or show an
 * interstitial.
 */
using UnityEngine;
using Heyzap;

public class HeyzapController : MonoBehaviour {
	public static HeyzapController instance;
	// Use this for initialization
	void Start () {
		HeyzapAds.Start ("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnEnable(){
		instance=this;
	}

	public void ShowBanerAds()
	{
		HZBannerShowOptions bannerOptions=new HZBannerShowOptions();
		bannerOptions.Position=HZBannerShowOptions.POSITION_TOP;
		HZBannerAd.ShowWithOptions (bannerOptions);
	}
	public void hideBanerAds()
	{
		HZBannerAd.Hide ();

	}
	public void ShowIntertialAds()
	{
		HZInterstitialAd.Show ();
	}
}
