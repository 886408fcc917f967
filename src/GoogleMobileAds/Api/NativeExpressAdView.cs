/*
 * Declares the Gender and NativeAdType enums; Unknown is the zero default.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown = 0,
		Male,
		Female
	}

	public enum NativeAdType
	{
		CustomTemplate = 0
	}
}
