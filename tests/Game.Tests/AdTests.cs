/*
 * Checks AdBannerManager's banner and interstitial rules through what they print. The constructor
 * sends all console output into a buffer, and each Launch rebuilds the scene at a chosen screen
 * size and runs one frame. Take hands back and empties that buffer, so each assertion sees only
 * what was written since the last Take. Theories set PlayerPrefs values or the WWW host map before
 * launching, and Dispose puts back the console, the screen size and the host map.
 */
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ChartboostSDK;
using UnityEngine;
using Xunit;

public class AdTests : TestScene, IDisposable
{
	readonly TextWriter _console = Console.Out;
	readonly StringWriter _log = new StringWriter();
	readonly int _width = Screen.width, _height = Screen.height;

	public AdTests()
	{
		Console.SetOut(_log);
		// Made before every test, since xunit builds a new instance for each one; one theory row
		// makes the call again after Launch for its not-ready case.
		CBExternal.showInterstitial(CBLocation.Default);
	}

	void IDisposable.Dispose()
	{
		Console.SetOut(_console);
		Screen.width = _width;
		Screen.height = _height;
		Environment.SetEnvironmentVariable("WWW_HOST_MAP", null);
		Dispose();
	}

	AdBannerManager Launch(int height = 1200)
	{
		Engine.Clear();
		Screen.width = 640;
		Screen.height = height;
		AdBannerManager ads = Add<AdBannerManager>("AdBannerManager");
		Engine.Frame();
		return ads;
	}

	string Take()
	{
		string s = _log.ToString();
		_log.GetStringBuilder().Clear();
		return s;
	}

	/// <summary>
	/// Enabling alone shows no banner, even after a relaunch. After one Chartboost interstitial, a
	/// relaunch shows it, Disable and Enable hide and show it, and a 1136-pixel-high screen shows
	/// none.
	/// </summary>
	[Fact]
	public void BannerShowsOnceEnabledAfterTheFirstChartboostInterstitial()
	{
		Launch().EnableAd();
		Assert.DoesNotContain("banner", Take());
		AdBannerManager ads = Launch();
		Assert.DoesNotContain("banner", Take());

		ads.ShowInterstitialAD();
		Assert.Contains("[Chartboost] interstitial shown", Take());
		ads = Launch();
		Assert.Contains("banner shown", Take());
		ads.DisableAd();
		Assert.Contains("banner hidden", Take());
		ads.EnableAd();
		Assert.Contains("banner shown", Take());
		Launch(1136);
		Assert.DoesNotContain("banner", Take());
	}

	[Fact]
	public void InterstitialsRotateOneAtATimeAndRecache()
	{
		AdBannerManager ads = Launch();
		ads.EnableAd();
		foreach (string net in new[] { "Chartboost", "Unity", "AdMob", "Chartboost", "Unity", "AdMob" })
		{
			Take();
			ads.ShowInterstitialAD();
			string log = Take();
			Assert.Contains("Displayed " + net, log);
			Assert.Single(Regex.Matches(log, "shown"));
			Assert.Equal(1, PlayerPrefs.GetInt("InterstitialCachedOnce"));
		}
	}

	/// <summary>
	/// Rows: with InterstitialCachedOnce at 0, only a ready Chartboost is displayed, and nothing is
	/// displayed when it is not ready; with 1 and Chartboost not ready, Unity is displayed. Every
	/// row expects Chartboost to be cached again afterwards.
	/// </summary>
	[Theory]
	[InlineData(0, true, "Chartboost")]
	[InlineData(0, false, null)]
	[InlineData(1, false, "Unity")]
	public void UnityAndAdMobWaitForAChartboostShow(int shownOnce, bool chartboostReady, string net)
	{
		PlayerPrefs.SetInt("AdDisabled", 0);
		PlayerPrefs.SetInt("InterstitialCachedOnce", shownOnce);
		AdBannerManager ads = Launch();
		if (!chartboostReady)
			CBExternal.showInterstitial(CBLocation.Default);
		Take();

		ads.ShowInterstitialAD();

		string log = Take();
		Assert.Equal(net == null ? 0 : 1, Regex.Matches(log, "Displayed").Count);
		if (net != null)
			Assert.Contains("Displayed " + net, log);
		Assert.True(CBExternal.hasInterstitial(CBLocation.Default));
	}

	[Theory]
	[InlineData(200, "US", 1, 0)]
	[InlineData(200, "CN", 0, 1)]
	[InlineData(500, "US", 0, 0)]
	public void CountryCheckStoresTheAdMobFlag(int status, string country, int before, int after)
	{
		// The served body is an address, a br tag and the country, and the host map points
		// api.wipmania.com at it. A US answer clears a set flag, CN sets a clear one, and a 500
		// leaves it clear; the loop keeps frames running until the manager logs its outcome.
		string url = Serve(status, Encoding.UTF8.GetBytes("127.0.0.1<br>" + country));
		Environment.SetEnvironmentVariable("WWW_HOST_MAP", "api.wipmania.com=" + url);
		PlayerPrefs.SetInt("AdFlag", before);

		Launch();
		for (int i = 0; i < 500 && !Regex.IsMatch(_log.ToString(), "www (error|succeed)"); i++)
		{
			Thread.Sleep(10);
			Engine.Frame();
		}

		Assert.Equal(after, PlayerPrefs.GetInt("AdFlag"));
	}
}
