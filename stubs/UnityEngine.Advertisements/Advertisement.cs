// Stand-in for the rewarded-ad service (UnityEngine.Advertisements): an ad is always ready, and
// showing one only logs a line; no ad is served.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() => true;

        public static void Show() => Debug.Log("Advertisement.Show");
    }
}
