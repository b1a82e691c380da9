/*
 * Holds one alert for binding to views, with change notification, a content comparison and copy
 * helpers. Setting RemindTime or NotRemindAnymore raises a notification and also sets IsChanged,
 * even when the value is the same; Reset clears that flag. CopyContent writes those two values
 * through their backing fields, so copying does not itself mark the target as changed, and
 * IsChanged is then taken from the source. CreateCopy builds a fresh Alert and fills it through
 * CopyContent.
 */
namespace ObvoRa.DataModel.Containers.Alerts
{
	using System;

	using Caliburn.Micro;

	using ObvoRa.DataModel.Extensions;
	using ObvoRa.DataModel.Interfaces;

	public class Alert : PropertyChangedBase, IContentComparable<Alert>
	{
		public int AlertId { get; set; }

		public AlertType Type { get; set; }

		private DateTime _eventTime;
		public DateTime EventTime
		{
			get => this._eventTime;
			set
			{
				this._eventTime = value;
				this.NotifyOfPropertyChange(() => this.EventTime);
			}
		}

		public DateTime LocalEventTime => this.EventTime.ConvertToLocalTime();

		/// <summary>
		/// Drops the time of day from the local event time. For example, 14:30 on a given day
		/// becomes 00:00 on that day; the new value has DateTimeKind.Unspecified.
		/// </summary>
		public DateTime EventLocalDayTime => new DateTime(LocalEventTime.Year, LocalEventTime.Month, LocalEventTime.Day);

		private DateTime? _remindTime;
		public DateTime? RemindTime
		{
			get => this._remindTime;
			set
			{
				this._remindTime = value;
				this.NotifyOfPropertyChange(() => this.RemindTime);
				// Marks the alert as edited, together with NotRemindAnymore; Reset is what clears
				// the mark.
				this.IsChanged = true;
			}
		}

		private string _text;
		public string Text
		{
			get { return this._text; }
			set
			{
				_text = value; NotifyOfPropertyChange(() => Text);
			}
		}

		private string _alertObject;
		public string AlertObject
		{
			// Null and empty both read as "-", so ContentEquals treats a null AlertObject and an
			// empty one as equal.
			get { return string.IsNullOrEmpty(_alertObject) ? "-" : this._alertObject; }
			set
			{
				_alertObject = value; NotifyOfPropertyChange(() => AlertObject);
			}
		}

		public string CardValue { get; set; }

		private bool _notRemindAnymore;
		public bool NotRemindAnymore
		{
			get => this._notRemindAnymore;
			set
			{
				this._notRemindAnymore = value;
				this.NotifyOfPropertyChange(() => this.NotRemindAnymore);
				this.IsChanged = true;
			}
		}

		/// <summary>
		/// Compares the user-visible content only: AlertId, CardValue and IsChanged are ignored.
		/// other must not be null, because its members are read directly.
		/// </summary>
		public virtual bool ContentEquals(Alert other)
		{
			if (Type != other.Type) { return false; }
			if (this.EventTime != other.EventTime) { return false; }
			if (Text != other.Text) { return false; }
			if (AlertObject != other.AlertObject) { return false; }
			if (NotRemindAnymore != other.NotRemindAnymore) { return false; }
			if (!AreEqual(RemindTime, other.RemindTime)) { return false; }

			return true;
		}

		/// <summary>
		/// Flaga znacznika zmiany wartosci oryginalnego 
		/// </summary>
		public bool IsChanged { get; set; }

		/// <summary>
		/// Oczyszczenie flagi znacznika zmiany wartosci oryginalnego 
		/// </summary>
		public void Reset()
		{
			this.IsChanged = false;
		}

		/// <summary>
		/// Two missing times count as equal, and one missing time never equals a present one;
		/// otherwise the values are compared.
		/// </summary>
		private bool AreEqual(DateTime? remindTime1, DateTime? remindTime2)
		{
			if (remindTime1 == null && remindTime2 == null) { return true; }
			if (remindTime1 == null || remindTime2 == null) { return false; }

			return remindTime1.Value.Equals(remindTime2.Value);
		}

		/// <summary>
		/// Copies all properties from the given object to this instance without creating a new instance
		/// </summary>
		public virtual void CopyContent(Alert alert)
		{
			this.AlertId = alert.AlertId;
			this.Type = alert.Type;
			this.EventTime = alert.EventTime;
			// Assigns the field rather than the property, so no notification is raised and
			// IsChanged is not set by this line.
			this._remindTime = alert._remindTime;
			this.Text = alert.Text;
			// Reads the raw field, not the getter, so an empty source stays empty instead of
			// becoming "-".
			this.AlertObject = alert._alertObject;
			this._notRemindAnymore = alert._notRemindAnymore;
			this.CardValue = alert.CardValue;
			this.IsChanged = alert.IsChanged;
		}

		/// <summary>
		/// Creates a new object and copies all properties to it
		/// </summary>
		public virtual Alert CreateCopy()
		{
			var result = new Alert();
			result.CopyContent(this);
			return result;
		}
	}
}
