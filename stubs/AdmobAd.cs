// Stand-in for the AdmobAd ad plug-in: no ad and no network; it only records that an interstitial was asked for.
public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();
	public bool interstitialAsked;

	public static AdmobAd Instance() { return instance; }
	public void LoadInterstitialAd(bool show) { interstitialAsked = true; }
}
