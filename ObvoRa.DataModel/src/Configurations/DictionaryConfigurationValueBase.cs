/*
 * Base for a setting whose value must be one of a fixed set of choices, stored in a provider under
 * the key from ConfigurationName. Reading parses the stored string and falls back to DefaultValue
 * when the entry is missing, unparsable or not among AvailableValues. Writing stores ToString of
 * the value, or of DefaultValue when the value is not allowed. Nothing is cached, so every Value
 * read goes to storage. Subclasses supply the key, the allowed values, the default and the parser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using LogManager = log4net.LogManager;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Configurations.Interfaces;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;

namespace ObvoRa.DataModel.Configurations
{
    public abstract class DictionaryConfigurationValueBase<T> : PropertyChangedBase, IDictionaryConfigurationValue<T>, IIdentifiable<DictionaryConfigurationValueBase<T>, ConfigurationName>
    {
        readonly IConfigurationStorageProvider _configurationStorageProvider;

        protected DictionaryConfigurationValueBase(IConfigurationStorageProvider configurationStorageProvider)
        {
            Logger = LogManager.GetLogger(GetType());
            _configurationStorageProvider = configurationStorageProvider;
        }

        public ILog Logger { get; set; }

        public virtual T Value
        {
            get
            {
                return GetValue();
            }
            set
            {
                SetValue(value);
                NotifyOfPropertyChange(() => Value);
            }
        }

        T GetValue()
        {
            // A null entry means the key is not stored yet, so the default is returned without
            // parsing.
            var entry = GetStorageValue();

            if (entry != null)
            {
                try
                {
                    var value = ParseValue(entry);
                    if (AvailableValues.Values.Contains(value))
                        return value;
                }
                catch (Exception e)
                {
                    // Parse failures are logged as warnings with the raw entry and then swallowed,
                    // so the getter falls back to the default.
                    if (Logger != null)
                        Logger.Warn(entry, e);
                }
            }

            return DefaultValue;
        }

        void SetValue(T value)
        {
            var val = value.ToString();
            // Example: with allowed values 7h and 9h, setting 8h writes the default's string
            // instead.
            if (!AvailableValues.Values.Contains(value))
                val = DefaultValue.ToString();
            SetStorageValue(val);
        }

        string GetStorageValue()
        {
            return _configurationStorageProvider.GetEntry(ConfigurationName.Value);
        }

        void SetStorageValue(string configValue)
        {
            _configurationStorageProvider.UpdateEntry(ConfigurationName.Value, configValue);
        }

        public abstract IDictionary<string, T> AvailableValues { get; }

        public abstract ConfigurationName ConfigurationName { get; }

        public abstract T DefaultValue { get; }

        protected abstract T ParseValue(string value);

        public bool EqualsId(DictionaryConfigurationValueBase<T> other)
        {
            return GetId().EqualsId(other.GetId());
        }

        public ConfigurationName GetId()
        {
            return ConfigurationName;
        }
    }
}
