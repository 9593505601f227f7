// Stand-in for the ad caller: no ad network is reached, no ad is served and nothing is paid for; it
// only prints that an interstitial would show.
using System;

public class AdmobCaller {
	public static AdmobCaller init = new AdmobCaller();

	public void DisplayInsteritalAds() {
		Console.WriteLine("Ad stand-in: interstitial shown");
	}
}
