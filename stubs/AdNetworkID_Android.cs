// Stand-in for the ad networks' settings (an ad service): loads no ads; plain placeholder values.
public static class AdNetworkID_Android
{
	public const string PACKAGE_NAME = "com.example.helicoptershooter";
	public const string MORE_APPS_URL = "market://search?q=pub:Example+Studio";
	public const string EMAIL_SUBJECT = "Helicopter Shooter feedback";
	public const string EMAIL_VERSION = "1.0";
	public static void LoadAdNetworks() { }
}
