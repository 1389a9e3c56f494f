// Stand-in for the maker's utility kit, not the kit: the store links open placeholder addresses kept
// here, and initAnalytics stands in for an analytics service by printing the call.
using UnityEngine;

public static class AGameUtils
{
	public static string rateUsAddress = "market://details?id=com.example.parking";
	public static string moreAppsAddress = "market://search?q=pub:Example";

	public static void rateUsLink() { Application.OpenURL(rateUsAddress); }
	public static void moreAppsLink() { Application.OpenURL(moreAppsAddress); }
	public static void initAnalytics() { Debug.Log("AGameUtils.initAnalytics"); }
}
