// Stand-in for the ad service: banner and interstitial ads are not rebuilt. It keeps whether the
// banner is shown and how many interstitials were shown. It never sets Removeads.
public class AdsManager {
	public static AdsManager Instance = new AdsManager();

	// Shown at first, as the menu leaves it.
	public bool bannerShown = true;
	public int interstitials;

	public void hideBanner () { bannerShown = false; }
	public void showBanner () { bannerShown = true; }
	public void showUnityAdmob () { interstitials++; }
}
