/*
 * Sorts a subclass's alerts into three bindable collections. One holds alerts marked
 * NotRemindAnymore, one holds all the other alerts tagged Future, Approach or Expired, and one
 * holds just the Approach and Expired ones. RefreshModel rebuilds all of this from GetAlerts and
 * the current time, and resets a collection only when ChangeDetector reports a difference. Each
 * collection is created on its first read, and that first read starts a refresh. Any property
 * change on the remind-time configuration also refreshes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Caliburn.Micro;
using ObvoRa.DataModel.Configurations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Factories;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.Alerts
{
    public abstract class PendingAlertModelBase<T> : IPendingAlertModel, IRefreshable where T : ConfigurationValueBase<TimeSpan>
    {
        /// <summary>
        /// Its Value is the lead time before an alert's event time at which reminding starts,
        /// unless an alert sets its own RemindTime.
        /// </summary>
        private readonly T _remindTimeConfiguration;
        private BindableCollection<Alert> _notRemaindAlerts;
        private BindableCollection<AlertExpire> _pendingAlerts;
        private BindableCollection<AlertExpire> _alerts;

        public abstract List<Alert> GetAlerts();

        protected PendingAlertModelBase(IModelCreator modelCreator)
        {
            // Set to the UTC clock by default. The public setter lets another ICurrentTime take
            // its place.
            CurrentTime = new CurrentTimeUtc();
            _remindTimeConfiguration = modelCreator.Create<T, ConfigurationName>();
            // Any property change on the configuration, not only its Value, calls RefreshModel.
            _remindTimeConfiguration.PropertyChanged += this.WeakHandler<PropertyChangedEventArgs>(this.ConfigurationPropertyChanged);
        }

        public ICurrentTime CurrentTime { get; set; }

        public BindableCollection<Alert> NotRemaindAlerts
        {
            get
            {
                // Creating the collection before the refresh matters, because RefreshModel reads
                // the other getters. On a fresh model, that nesting can run a full refresh up to
                // three times.
                if (_notRemaindAlerts == null)
                {
                    _notRemaindAlerts = new BindableCollection<Alert>();
                    RefreshModel();
                }
                return _notRemaindAlerts;
            }
        }

        public BindableCollection<AlertExpire> PendingAlerts
        {
            get
            {
                if (_pendingAlerts == null)
                {
                    _pendingAlerts = new BindableCollection<AlertExpire>();
                    RefreshModel();
                }
                return _pendingAlerts;
            }
        }

        public BindableCollection<AlertExpire> Alerts
        {
            get
            {
                if (_alerts == null)
                {
                    _alerts = new BindableCollection<AlertExpire>();
                    RefreshModel();
                }
                return _alerts;
            }
        }

        
        public void RefreshModel()
        {
            // The getters never return null, so this check does not return early. Its effect is to
            // create any missing collection through those getters.
            if (PendingAlerts == null || Alerts == null)
            {
                return;
            }

            // Entering through PendingAlerts or Alerts can leave this collection unset, so it is
            // created here without a further refresh.
            if (_notRemaindAlerts == null)
            {
                _notRemaindAlerts = new BindableCollection<Alert>();
            }

            // The current time is read once, so all alerts in one refresh are judged against the
            // same instant.
            var currentTime = CurrentTime.GetCurrentTime();
            var allAlertsToRemind = GetAlerts();

            var allActiveAlerts = FilterAlertsByNotRemindAnymore(allAlertsToRemind);
            var allInactiveAlerts = GetAlertsByNotRemindAnymore(allAlertsToRemind);

            // Active alerts keep their order from GetAlerts and each gets a Future, Approach or
            // Expired tag. Inactive alerts get no tag.
            var allActiveWithalertExpire = FilterAlertsByRemindTime(allActiveAlerts, currentTime);

            var pendingAlertExpire = GetPendigAlerts(allActiveWithalertExpire);
            
            // Resetting only on a real change avoids collection reset notifications when the data
            // is the same.
            if (ChangeDetector.AreChanged(_notRemaindAlerts, allInactiveAlerts))
            {
                _notRemaindAlerts.Reset(allInactiveAlerts);
            }

            if (ChangeDetector.AreChanged(_pendingAlerts, pendingAlertExpire))
            {
                _pendingAlerts.Reset(pendingAlertExpire);
            }

            if (ChangeDetector.AreChanged(_alerts, allActiveWithalertExpire))
            {
                _alerts.Reset(allActiveWithalertExpire);
            }
        }

        public TimeSpan GetBeforeRemindTime()
        {
            return _remindTimeConfiguration.Value;
        }

        private void ConfigurationPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            RefreshModel();
        }

        private List<Alert> FilterAlertsByNotRemindAnymore(List<Alert> allAlertsToRemind)
        {

            return allAlertsToRemind
                .Where(i => !i.NotRemindAnymore)
                .ToList();
        }

        private List<Alert> GetAlertsByNotRemindAnymore(List<Alert> allAlertsToRemind)
        {
            return allAlertsToRemind
                .Where(i => i.NotRemindAnymore)
                .ToList();
        }

        private List<AlertExpire> FilterAlertsByRemindTime(List<Alert> allAlertsToRemind, DateTime currentTime)
        {
            var allActiveAlerts = new List<AlertExpire>();
            foreach (var alert in allAlertsToRemind)
            {
                var remindTime = GetRemindTime(alert);
                if (this.RemindTimeOccur(remindTime, currentTime))
                {
                    // An alert becomes Expired once the current time reaches EventTime. Before
                    // that, and once the remind time has passed, it is Approach.
                    var expiration = currentTime >= alert.EventTime ? AlertExpire.AlertExpirationType.Expired : AlertExpire.AlertExpirationType.Approach;
                    var alertWithExpiration = new AlertExpire
                    {
                        Alert = alert,
                        Expiration = expiration
                    };
                    allActiveAlerts.Add(alertWithExpiration);
                }
                else
                {
                    // Alerts not yet at their remind time still go into Alerts as Future, but
                    // GetPendigAlerts leaves them out.
                    var alertWithExpiration = new AlertExpire
                    {
                        Alert = alert,
                        Expiration = AlertExpire.AlertExpirationType.Future
                    };
                    allActiveAlerts.Add(alertWithExpiration);
                }
            }
            return allActiveAlerts;
        }

        private IList<AlertExpire> GetPendigAlerts(List<AlertExpire> allActiveAlerts)
        {
            return allActiveAlerts
                .Where(i => i.Expiration == AlertExpire.AlertExpirationType.Approach || i.Expiration == AlertExpire.AlertExpirationType.Expired)
                .ToList();
        }

        private DateTime GetRemindTime(Alert alert)
        {
            // An alert's own RemindTime takes priority over the configured lead time.
            if (alert.RemindTime != null)
            {
                return alert.RemindTime.Value;
            }
             var beforeRemindTime = GetBeforeRemindTime();
             // A lead time equal to or longer than EventTime would go below DateTime.MinValue.
             // MinValue is returned instead, so the remind time has always been reached.
             if (alert.EventTime.Ticks <= beforeRemindTime.Ticks)
             {
                 return DateTime.MinValue;
             }
             // Example: a lead time of 7 days with an event at day 30 gives a remind time of day
             // 23. At day 20 the alert is Future, at day 25 it is Approach, and at day 31 it is
             // Expired.
             return alert.EventTime - beforeRemindTime;
        }

        private bool RemindTimeOccur(DateTime remindTime, DateTime currentTime)
        {
            // The reminder starts at the exact remind time, because equality counts as reached.
            if (currentTime >= remindTime)
            {
                return true;
            }
            return false;
        }
    }
}
