// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements.Advertisement): the network always has
// a video ready; showing one with a result callback plays it at once and reports it finished, a
// show without a callback (an interstitial) is only logged.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId) => Show(placementId, null);

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Ads: show " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
