// Stand-in for the Chartboost SDK (ChartboostSDK): no ad network; an interstitial is cached per location and shown once.
using System;
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		static HashSet<CBLocation> _cached = new HashSet<CBLocation>();

		public static void cacheInterstitial(CBLocation _location)
		{
			// Always cached here, unlike Chartboost's network fetch.
			_cached.Add(_location);
			Console.WriteLine("[Chartboost] interstitial cached");
		}

		public static void showInterstitial(CBLocation _location)
		{
			Console.WriteLine(_cached.Remove(_location) ? "[Chartboost] interstitial shown" : "[Chartboost] no interstitial cached");
		}
	}
}
