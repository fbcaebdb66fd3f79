// Stand-in for the AdMob plug-in's AdManager: shows no ad; counts each request and prints it.
public class AdManager
{
    public static int requests;

    public static void showAdMobAd()
    {
        requests++;
        UnityEngine.Engine.Effect("ad: request " + requests);
    }
}
