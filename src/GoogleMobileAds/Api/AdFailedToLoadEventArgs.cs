/*
 * Event data that carries a settable text message to event handlers.
 */
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public AdFailedToLoadEventArgs()
		{
		}

		public string Message { get; set; }
	}
}
