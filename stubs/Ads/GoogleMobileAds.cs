// Stand-in for the Google Mobile Ads (AdMob) SDK: a request fills at once with a blank ad; showing logs it.
#pragma warning disable CS0067 // AdFailedToLoad and AdLeftApplication are never raised here
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Top,
		Bottom
	}

	public enum Gender
	{
		Unknown,
		Male,
		Female
	}

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class AdRequest
	{
		private AdRequest()
		{
		}

		public class Builder
		{
			/// <summary>
			/// Each builder method ignores its argument in this stub, so Build always gives an
			/// empty request; the real AdMob builder keeps keywords, extras and targeting in the
			/// request it builds.
			/// </summary>
			public Builder AddKeyword(string keyword) { return this; }
			public Builder SetGender(Gender gender) { return this; }
			public Builder SetBirthday(DateTime birthday) { return this; }
			public Builder TagForChildDirectedTreatment(bool tagForChildDirectedTreatment) { return this; }
			public Builder AddExtra(string key, string value) { return this; }
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	/// <summary>
	/// LoadAd raises AdLoaded at once; it never fails, so AdFailedToLoad is never raised.
	/// </summary>
	public class BannerView
	{
		private readonly string m_adUnitId;
		private bool m_destroyed;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			m_adUnitId = adUnitId;
			Console.WriteLine("[AdMob] banner " + adUnitId + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			if (m_destroyed)
			{
				return;
			}
			Console.WriteLine("[AdMob] banner loaded (blank) " + m_adUnitId);
			if (AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public void Show()
		{
			Console.WriteLine("[AdMob] banner shown " + m_adUnitId);
		}

		public void Hide()
		{
			Console.WriteLine("[AdMob] banner hidden " + m_adUnitId);
		}

		public void Destroy()
		{
			m_destroyed = true;
			Console.WriteLine("[AdMob] banner destroyed " + m_adUnitId);
		}
	}

	/// <summary>
	/// LoadAd sets IsLoaded and raises AdLoaded at once; Show of a loaded ad logs it and raises
	/// AdOpened, AdClosing and AdClosed at once; the ad is then used up.
	/// </summary>
	public class InterstitialAd
	{
		private readonly string m_adUnitId;
		private bool m_loaded;
		private bool m_destroyed;

		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		public InterstitialAd(string adUnitId)
		{
			m_adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			if (m_destroyed)
			{
				return;
			}
			m_loaded = true;
			Console.WriteLine("[AdMob] interstitial loaded (blank) " + m_adUnitId);
			if (AdLoaded != null)
			{
				AdLoaded(this, EventArgs.Empty);
			}
		}

		public bool IsLoaded()
		{
			return m_loaded;
		}

		public void Show()
		{
			if (!m_loaded || m_destroyed)
			{
				return;
			}
			m_loaded = false;
			Console.WriteLine("[AdMob] interstitial shown " + m_adUnitId);
			if (AdOpened != null)
			{
				AdOpened(this, EventArgs.Empty);
			}
			if (AdClosing != null)
			{
				AdClosing(this, EventArgs.Empty);
			}
			if (AdClosed != null)
			{
				AdClosed(this, EventArgs.Empty);
			}
		}

		public void Destroy()
		{
			m_destroyed = true;
			m_loaded = false;
		}
	}
}
