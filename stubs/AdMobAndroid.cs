// Stand-in for the AdMob Android plugin, an ad service that is not rebuilt. The scripts ask it for
// the screen density and do not use the value; this answers the plain density of 1.
public static class AdMobAndroid
{
    public static float getScreenDensity() => 1;
}
