// Stand-in for the ad service: there is none here, so asking for an ad only prints that it was asked.
using System;

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler();

	public void ShowUnityAd() => Console.WriteLine("ShowUnityAd");
}
