using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad event args that contain a CustomNativeTemplateAd
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the native custom template ad.
        /// </summary>
        /// <value>The native ad.</value>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
