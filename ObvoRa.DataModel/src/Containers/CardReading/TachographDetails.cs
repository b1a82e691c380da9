/*
 * Bindable description of the recording unit, filled by the vehicle report creator from the unit
 * identification block of the technical data. Codes and numbers are stored as the text of their
 * source values, so the class does no formatting of its own. Each setter stores the value and
 * raises a change notification for its property.
 */
using System;
using Caliburn.Micro;

namespace ObvoRa.DataModel.Containers.CardReading
{
    public class TachographDetails : PropertyChangedBase
    {
        private string _manufacturerName;
        public string ManufacturerName
        {
            get { return _manufacturerName; }
            set
            {
                _manufacturerName = value;
                NotifyOfPropertyChange(() => ManufacturerName);
            }
        }

        private string _manufacturerAddress;
        public string ManufacturerAddress
        {
            get { return _manufacturerAddress; }
            set
            {
                _manufacturerAddress = value;
                NotifyOfPropertyChange(() => ManufacturerAddress);
            }
        }

        /// <summary>
        /// Taken from the manufacturer code inside the unit serial number structure, the same
        /// structure that supplies SerialNumber.
        /// </summary>
        private string _manufacturerCode;
        public string ManufacturerCode
        {
            get { return _manufacturerCode; }
            set
            {
                _manufacturerCode = value;
                NotifyOfPropertyChange(() => ManufacturerCode);
            }
        }

        private string _partNumber;
        public string PartNumber
        {
            get { return _partNumber; }
            set
            {
                _partNumber = value;
                NotifyOfPropertyChange(() => PartNumber);
            }
        }

        private string _serialNumber;
        public string SerialNumber
        {
            get { return _serialNumber; }
            set
            {
                _serialNumber = value;
                NotifyOfPropertyChange(() => SerialNumber);
            }
        }

		/// <summary>
		/// Holds the text of the software version from the unit software identification.
		/// </summary>
		private string _softwareVersion;
		public string SoftwareVersion
		{
			get { return _softwareVersion; }
			set
			{
				_softwareVersion = value;
				NotifyOfPropertyChange(() => SoftwareVersion);
			}
		}

        /// <summary>
        /// This is a plain DateTime, so it holds DateTime.MinValue when it has never been assigned.
        /// </summary>
        private DateTime _manufacturingDate;
        public DateTime ManufacturingDate
        {
            get { return _manufacturingDate; }
            set
            {
                _manufacturingDate = value;
                NotifyOfPropertyChange(() => ManufacturingDate);
            }
        }

        /// <summary>
        /// Approval and part numbers are stored as the text of their source values.
        /// </summary>
        private string _approvalNumber;
        public string ApprovalNumber
        {
            get { return _approvalNumber; }
            set
            {
                _approvalNumber = value;
                NotifyOfPropertyChange(() => ApprovalNumber);
            }
        }

        private string _generation;
        public string Generation
        {
            get { return _generation; }
            set
            {
                _generation = value;
                NotifyOfPropertyChange(() => Generation);
            }
        }
    }
}
