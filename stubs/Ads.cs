// Stand-ins for the two ad plug-ins (AdMob and Unity Ads helpers): no ad service is here. Nothing is
// shown for real; what the game asks for is printed as [ad] trace lines, and no video ad is ever ready.
public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() { return instance; }
	public void LoadInterstitialAd(bool isHidden) { StandIn.Player.Trace("[ad] load interstitial"); }
	public void ShowInterstitialAd() { StandIn.Player.Trace("[ad] show interstitial"); }
}

public static class UnityAdsHelper
{
	// There is no ad service here, so no video ad can be shown.
	public static bool ShowAd() { StandIn.Player.Trace("[ad] no video ad"); return false; }
}
