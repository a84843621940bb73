// Stand-in for the Google Mobile Ads plugin's types that the game's ad interfaces name.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
