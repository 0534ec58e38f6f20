// Stand-in for AdMob, an ad service, which is not rebuilt: an interstitial asked for is only counted, nothing is shown.
public class AdMob
{
	static AdMob sInstance = new AdMob();

	public int interstitialsAsked { get; private set; }

	public static AdMob Instance() { return sInstance; }

	public void showInterstitial() { interstitialsAsked++; }
}
