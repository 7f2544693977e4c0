/*
 * Event data for a failed ad load, carrying the failure text.
 */
using UnityEngine;
using System;

namespace GoogleMobileAds.Api
{
    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }
}
