// Stand-in for the ad services (banner and interstitial): shows no ad, only counts the requests.
using UnityEngine;

public class AndroidAdMobBannerInterstitial : MonoBehaviour {

	public int bannersAsked;

	public void ShowBanner () { bannersAsked++; }
}

public static class AdMediator {

	public static int interstitialsAsked;

	public static void showInterstitial () { interstitialsAsked++; }
}
