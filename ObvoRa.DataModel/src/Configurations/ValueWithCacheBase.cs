/*
 * Caches one configuration value per instance. It is loaded lazily through the storage methods
 * supplied by subclasses and written through on every assignment. The first read parses the stored
 * text. A missing or unparsable value falls back to DefaultValue, and that fallback is also cached
 * until ClearCachedValue is called. Identity for IIdentifiable comparisons is the
 * ConfigurationName.
 */
namespace ObvoRa.DataModel.Configurations
{
    using Caliburn.Micro;
    using Interfaces;
    using log4net;
    using ILog = log4net.ILog;
    using LogManager = log4net.LogManager;
    using System;

    public abstract class ValueWithCacheBase<T> : PropertyChangedBase, IConfigurationValue<T>, ObvoRa.DataModel.Interfaces.IIdentifiable<ValueWithCacheBase<T>, ConfigurationName>
    {
        private T _valueCache;

        /// <summary>
        /// A separate flag is needed because default(T), such as false or null, can be a real
        /// cached value.
        /// </summary>
        private bool _isCacheValueSet;

        /// <summary>
        /// True by default, so subclasses that set it to true only restate it.
        /// </summary>
        private bool _defaultIfEmpty = true;

        protected ValueWithCacheBase()
        {
            Logger = LogManager.GetLogger(GetType());
        }

        public abstract ConfigurationName ConfigurationName { get; }

        public abstract T DefaultValue { get; }

        /// <summary>
        /// Settable, and may be null; GetValue then drops parse warnings silently.
        /// </summary>
        public ILog Logger { get; set; }

        public bool DefaultIfEmpty
        {
            get
            {
                return _defaultIfEmpty;
            }
            set
            {
                _defaultIfEmpty = value;
            }
        }

        public T Value
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value);
                // Raised only after the storage write succeeds; if SetValue throws, no
                // notification is sent.
                NotifyOfPropertyChange(() => Value);
            }
        }

        /// <summary>
        /// Forces the next Value read to go back to storage, which picks up values changed
        /// elsewhere.
        /// </summary>
        public void ClearCachedValue()
        {
            _valueCache = default(T);
            _isCacheValueSet = false;
        }

        protected abstract T ParseValue(string value);

        protected abstract string GetStorageValue();

        protected abstract void SetStorageValue(string configValue);

        private T GetValue()
        {
            if (_isCacheValueSet)
            {
                return _valueCache;
            }

            // Null means nothing is stored and goes straight to the default. An empty string still
            // reaches ParseValue, so string settings cache "" while DateTime parsing fails and
            // falls back.
            var valueString = GetStorageValue();

            if (valueString != null)
            {
                try
                {
                    var parsedValue = ParseValue(valueString);
                    _valueCache = parsedValue;
                    _isCacheValueSet = true;
                    return parsedValue;
                }
                catch (Exception e)
                {
                    if (Logger != null)
                    {
                        Logger.Warn(valueString, e);
                    }
                }
            }

            // The default is cached, so a value stored later by another instance is not seen until
            // ClearCachedValue is called.
            _valueCache = DefaultValue;
            _isCacheValueSet = true;
            return DefaultValue;
        }

        private void SetValue(T value)
        {
            var configValue = ConvertValueToString(value);
            _valueCache = value;

            // Null also lands here, because ConvertValueToString turns it into an empty string.
            if (configValue == string.Empty && DefaultIfEmpty)
            {
                // Non-string defaults are stored through ToString. For example, a DateTime default
                // becomes culture-formatted text that DateTime.Parse must read back.
                configValue = DefaultValue?.ToString() ?? string.Empty;
                _valueCache = DefaultValue;
            }

            _isCacheValueSet = true;
            SetStorageValue(configValue);
        }

        protected virtual string ConvertValueToString(T value)
        {
            // Equals(value, null) handles null references and empty nullable values without
            // constraining T.
            if (Equals(value, null))
            {
                return string.Empty;
            }

            return value.ToString();
        }

        /// <summary>
        /// Identity is the configuration name alone. A null other throws NullReferenceException.
        /// </summary>
        public bool EqualsId(ValueWithCacheBase<T> other)
        {
            return GetId().EqualsId(other.GetId());
        }

        public ConfigurationName GetId()
        {
            return ConfigurationName;
        }
    }
}
