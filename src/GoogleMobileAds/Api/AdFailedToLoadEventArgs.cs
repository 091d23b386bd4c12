using System;
namespace GoogleMobileAds.Api
{
    //Distinctive event args for the failed to load event
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Holds the failure text for handlers of the failed-to-load event.
        /// </summary>
        public string Message { get; set; } 
    }
}  
