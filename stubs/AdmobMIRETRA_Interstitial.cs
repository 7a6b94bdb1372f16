// Stand-in for the AdMob interstitial wrapper: shows no ad, prints which interstitial was asked for and counts them.
using System;
using UnityEngine;

public class AdmobMIRETRA_Interstitial : MonoBehaviour
{
	public int shown;

	public void showInterstitialImmediately()
	{
		shown++;
		Console.WriteLine("ad: interstitial shown immediately");
	}

	public void showInterstitial()
	{
		shown++;
		Console.WriteLine("ad: interstitial shown");
	}
}
