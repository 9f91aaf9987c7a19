// Stand-in for the ads plugin (banners and interstitials). No ad network here: each call prints
// what the service would show.
using System;
using UnityEngine;

public class GoogleMobileAdBanner
{
	readonly TextAnchor anchor;
	readonly GADBannerSize size;
	bool shown;

	public GoogleMobileAdBanner(TextAnchor anchor, GADBannerSize size) { this.anchor = anchor; this.size = size; }

	public void Show()
	{
		shown = true;
		Console.WriteLine("[ads] banner shown (" + size + ", " + anchor + ")");
	}

	public void Hide()
	{
		if (shown)
			Console.WriteLine("[ads] banner hidden");
		shown = false;
	}
}

public class AndroidAdMobController
{
	public static readonly AndroidAdMobController instance = new AndroidAdMobController();
	string interstitial_id;
	bool interstitial_loaded;

	public void Init(string id) { Console.WriteLine("[ads] started with " + id); }
	public void SetBannersUnitID(string id) { }
	public void SetInterstisialsUnitID(string id) { interstitial_id = id; }

	public GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) { return new GoogleMobileAdBanner(anchor, size); }

	public void LoadInterstitialAd()
	{
		interstitial_loaded = true;
		Console.WriteLine("[ads] interstitial loaded (" + interstitial_id + ")");
	}

	/// <summary>Shows only a loaded interstitial, once.</summary>
	public void ShowInterstitialAd()
	{
		if (!interstitial_loaded)
			return;
		interstitial_loaded = false;
		Console.WriteLine("[ads] interstitial shown (" + interstitial_id + ")");
	}
}
