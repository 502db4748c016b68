using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Reward represents a virtual good.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets or sets the reward type.
        /// </summary>
        /// <value>The type of the reward.</value>
        public string Type { get; set; }

        /// <summary>
        /// Gets or sets the reward amount.
        /// </summary>
        /// <value>The reward amount.</value>
        public double Amount { get; set; }
    }
}
