/*
 * Holds what is known about one loaded file for display: name and paths, whether it lies beyond
 * the store directory, source, certificate and read status, card validity, activity range and
 * download times, plus signatures, structure warnings and report details. Each backed property
 * raises PropertyChanged through Caliburn.Micro's PropertyChangedBase on every set, and ReadStatus
 * also raises the derived ErrorIndicator. The auto-properties at the end raise nothing, so
 * bindings miss later changes to them.
 */
using System;
using Caliburn.Micro;
using ObvoRa.DataModel.Containers.CardReading;

namespace ObvoRa.DataModel.Models.LoadedObjects
{
    public class LoadedFileInfo: PropertyChangedBase
    {
        private string _fileName;
        private string _filePath;
        private string _originalFilePath;
        private bool _isBeyondStoreDirectory;
        private Source _source;
        private CertificateStatus _certificateStatus;
        private ReadStatus _readStatus;
        /// <summary>
        /// This date is non-nullable, so it reads DateTime.MinValue until set, while the card,
        /// activity and download dates below read null until set.
        /// </summary>
        private DateTime _certificateValidityDate;
        private bool _isCertificateValidityDateMismatch;
        private DateTime? _cardValidFrom;
        private DateTime? _cardExpirationDate;
        private DateTime? _firstActivityTime;
        private DateTime? _lastActivityTime;
        private DateTime? _downloadTime;
        /// <summary>
        /// Nullable, so null stays distinct from a zero TimeSpan.
        /// </summary>
        private TimeSpan? _previousDownload;

        public string FileName
        {
            get { return _fileName; }
            // Like every backed setter here, it raises the change even when the value is
            // unchanged, because there is no equality check.
            set
            {
                _fileName = value;
                NotifyOfPropertyChange(() => FileName);
            }
        }

        public string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                NotifyOfPropertyChange(() => FilePath);
            }
        }

        public string OriginalFilePath
        {
            get { return _originalFilePath; }
            set
            {
                _originalFilePath = value;
                NotifyOfPropertyChange(() => OriginalFilePath);
            }
        }

        public bool IsBeyondStoreDirectory
        {
            get { return _isBeyondStoreDirectory; }
            set
            {
                _isBeyondStoreDirectory = value;
                NotifyOfPropertyChange(() => IsBeyondStoreDirectory);
            }
        }

        /// <summary>
        /// Source and the status enums hold their default values until set.
        /// </summary>
        public Source Source
        {
            get { return _source; }
            set
            {
                _source = value;
                NotifyOfPropertyChange(() => Source);
            }
        }

        public CertificateStatus CertificateStatus
        {
            get { return _certificateStatus; }
            set
            {
                _certificateStatus = value;
                NotifyOfPropertyChange(() => CertificateStatus);
            }
        }

        public ReadStatus ReadStatus
        {
            get { return _readStatus; }
            set
            {
                _readStatus = value;
                NotifyOfPropertyChange(() => ReadStatus);
                // ErrorIndicator has no field and is computed from ReadStatus, so its change is
                // raised here. Without this line, bound text would keep showing the old marker.
                NotifyOfPropertyChange(() => ErrorIndicator);
            }
        }

        public DateTime CertificateValidityDate
        {
            get { return _certificateValidityDate; }
            set
            {
                _certificateValidityDate = value;
                NotifyOfPropertyChange(() => CertificateValidityDate);
            }
        }

        public bool IsCertificateValidityDateMismatch
        {
            get { return _isCertificateValidityDateMismatch; }
            set
            {
                _isCertificateValidityDateMismatch = value;
                NotifyOfPropertyChange(()=>IsCertificateValidityDateMismatch);
            }
        }

        public DateTime? CardValidFrom
        {
            get { return _cardValidFrom; }
            set
            {
                _cardValidFrom = value;
                NotifyOfPropertyChange(() => CardValidFrom);
            }
        }

        public DateTime? CardExpirationDate
        {
            get { return _cardExpirationDate; }
            set
            {
                _cardExpirationDate = value;
                NotifyOfPropertyChange(() => CardExpirationDate);
            }
        }

        public DateTime? FirstActivityTime
        {
            get { return _firstActivityTime; }
            set
            {
                _firstActivityTime = value;
                NotifyOfPropertyChange(()=>FirstActivityTime);
            }
        }

        public DateTime? LastActivityTime
        {
            get { return _lastActivityTime; }
            set
            {
                _lastActivityTime = value;
                NotifyOfPropertyChange(()=>LastActivityTime);
            }
        }

        public DateTime? DownloadTime
        {
            get { return _downloadTime; }
            set
            {
                _downloadTime = value;
                NotifyOfPropertyChange(()=>DownloadTime);
            }
        }

        public TimeSpan? PreviousDownload
        {
            get { return _previousDownload; }
            set
            {
                _previousDownload = value;
                NotifyOfPropertyChange(()=>PreviousDownload);
            }
        }

        /// <summary>
        /// These auto-properties raise no change notification. Replacing Signatures is not seen by
        /// bindings, although the BindableCollection itself reports item changes.
        /// </summary>
        public BindableCollection<SignatureInfo> Signatures { get; set; }
        public FileStructureWarnings FileStructureWarnings { get; set; }
        public CardReportDetails CardReportDetails { get; set; }
        /// <summary>
        /// Error is plain text with no notification, separate from the ReadStatus-driven
        /// ErrorIndicator.
        /// </summary>
        public string Error { get; set; }

        public string ErrorIndicator
        {
            get
            {
                // Warning maps to (?), Error maps to (!), and every other status gives an empty
                // string, never null.
                switch (ReadStatus)
                {
                    case ReadStatus.Warning:
                        return "(?)";
                    case ReadStatus.Error:
                        return "(!)";
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
