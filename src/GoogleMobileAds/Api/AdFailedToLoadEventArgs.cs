namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// Event args passed for ad failed to load events.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the failure message.
        /// </summary>
        /// <value>The message.</value>
        public String Message { get; set; }
    }
}
