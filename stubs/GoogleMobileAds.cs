// Stand-in for Google Mobile Ads (namespace GoogleMobileAds.Api): no ad service here, so a banner
// load prints its unit, size, place and extras, and a hide or destroy prints which banner.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize (-1, -1);
		private readonly int width, height;

		public AdSize (int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public override string ToString () { return this == SmartBanner ? "SmartBanner" : width + "x" + height; }
	}

	public class AdRequest
	{
		internal readonly Dictionary<string, string> extras = new Dictionary<string, string> ();

		public class Builder
		{
			private readonly AdRequest request = new AdRequest ();

			public Builder AddExtra (string key, string value)
			{
				request.extras [key] = value;
				return this;
			}

			/// <summary>
			/// Build hands back the one request that the builder keeps filling, so an extra added
			/// after Build still changes it; the library's Build makes a new AdRequest each call.
			/// </summary>
			public AdRequest Build () { return request; }
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class BannerView
	{
		private readonly string unitId, place;
		private readonly AdSize size;
#pragma warning disable CS0067 // no load fails here
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
#pragma warning restore CS0067

		public BannerView (string unitId, AdSize size, AdPosition position)
		{
			this.unitId = unitId;
			this.size = size;
			place = position.ToString ();
		}

		public BannerView (string unitId, AdSize size, int x, int y)
		{
			this.unitId = unitId;
			this.size = size;
			place = x + "," + y;
		}

		public void LoadAd (AdRequest request)
		{
			Debug.Log ("BannerView load: unit " + unitId + ", " + size + " at " + place + ", extras [" + string.Join (",", request.extras.Select (e => e.Key + "=" + e.Value)) + "]");
		}

		public void Hide () { Debug.Log ("BannerView hidden: " + size + " at " + place); }

		public void Destroy () { Debug.Log ("BannerView destroyed: " + size + " at " + place); }
	}
}
