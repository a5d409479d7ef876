// Stand-in for the ad SDK's platform client and the factory that MobileAds looks up by name.
using UnityEngine;

namespace GoogleMobileAds.Common
{
    public interface IMobileAdsClient
    {
        void Initialize(string appId);
    }
}

namespace GoogleMobileAds
{
    public class GoogleMobileAdsClientFactory
    {
        public static Common.IMobileAdsClient MobileAdsInstance() => new MobileAdsClient();

        private class MobileAdsClient : Common.IMobileAdsClient
        {
            public void Initialize(string appId) => Debug.Log("Mobile ads initialized with app id " + appId);
        }
    }
}
