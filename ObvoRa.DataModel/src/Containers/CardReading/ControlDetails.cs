/*
 * Holds one control activity read from a vehicle unit for display: when it happened, which card
 * performed it, the period it downloaded and a text naming the kinds of control. Each setter
 * stores the value and raises a change notification for bindings.
 */
using System;
using System.Collections.Generic;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class ControlDetails : PropertyChangedBase
    {
		private DateTime _controlTime;
        public DateTime ControlTime
        {
            get { return _controlTime; }
			set
			{
				_controlTime = value;
				NotifyOfPropertyChange(() => ControlTime);
			}
        }

		private string _controlType;
		public string ControlType
		{
			get { return _controlType; }
			set
			{
				_controlType = value;
				NotifyOfPropertyChange(() => ControlType);
			}
		}

        private string _controlCardNumber;
		public string ControlCardNumber
		{
			get { return _controlCardNumber; }
			set
			{
				_controlCardNumber = value;
				NotifyOfPropertyChange(() => ControlCardNumber);
			}
		}

		private DateTime _downloadPeriodBegin;
		public DateTime DownloadPeriodBegin
		{
			get { return _downloadPeriodBegin; }
			set
			{
				_downloadPeriodBegin = value;
				NotifyOfPropertyChange(() => DownloadPeriodBegin);
			}
		}

		private DateTime _downloadPeriodEnd;
		public DateTime DownloadPeriodEnd
		{
			get { return _downloadPeriodEnd; }
			set
			{
				_downloadPeriodEnd = value;
				NotifyOfPropertyChange(() => DownloadPeriodEnd);
			}
		}

	    /// <summary>
	    /// Adds a localized label for each true flag in the fixed order card download, unit
	    /// download, print, display, then joins them with a comma and a space. If only vuDownload
	    /// and print are set, the result is those two labels in that order; if all flags are false,
	    /// the result is an empty string.
	    /// </summary>
	    public static string FormatType(bool cardDownload, bool vuDownload, bool print, bool display)
	    {
		    List<string> eventTypes = new List<string>();

 			if (cardDownload) 
				 eventTypes.Add(Resources.cardDownload);
			if (vuDownload)
				 eventTypes.Add(Resources.VuDownload);
			if (print)
				 eventTypes.Add(Resources.CardDetailsPrint);
			if (display)
				 eventTypes.Add(Resources.CardDetailsDisplay);

			return string.Join(", ", eventTypes);
	    }
    }
}
