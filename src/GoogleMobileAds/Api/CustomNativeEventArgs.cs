/*
 * Event data that holds a CustomNativeTemplateAd for a native ad event.
 */
using System;

namespace GoogleMobileAds.Api
{
    public class CustomNativeEventArgs : EventArgs
    {
        public CustomNativeEventArgs() { }

        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
