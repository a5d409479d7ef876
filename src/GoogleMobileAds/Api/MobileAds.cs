/*
 * Static entry point for SDK setup. It forwards Initialize to a platform client, which is created
 * once when the class is first used.
 */
using System;
using System.Reflection;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Mobile Ads SDK initialization class.
    /// </summary>
    public class MobileAds
    {
        // This property is used internally to access IMobileAdsClient.
        private static readonly GoogleMobileAds.Common.IMobileAdsClient client = GetMobileAdsClient();

        /// <summary>
        /// Initialize the Google Mobile Ads SDK with the AdMob App ID.
        /// </summary>
        /// <param name="appId">Your AdMob app ID for this app. </param>
        public static void Initialize(string appId)
        {
            client.Initialize(appId);
        }

        private static GoogleMobileAds.Common.IMobileAdsClient GetMobileAdsClient()
        {
            // Looks up the factory type by name in Assembly-CSharp and invokes its public static
            // MobileAdsInstance method by reflection. If either lookup yields null, the
            // dereference throws during type initialization.
            Type factoryClass =
                Type.GetType("GoogleMobileAds.GoogleMobileAdsClientFactory,Assembly-CSharp");
            MethodInfo mobileAdsInstance =
                factoryClass.GetMethod("MobileAdsInstance",
                                       BindingFlags.Static | BindingFlags.Public);
            return
                (GoogleMobileAds.Common.IMobileAdsClient)mobileAdsInstance.Invoke(null, null);
        }
    }
}
