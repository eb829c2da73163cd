/// <summary>
/// Ad unit ids.
/// </summary>
public static class AdsSettings
{
	public static string bannerPreloader = "bannerPreloader";
	public static string interstitialEndLevel = "interstitialEndLevel";
}
