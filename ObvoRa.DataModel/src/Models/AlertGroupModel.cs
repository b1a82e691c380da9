/*
 * Turns the pending alerts of one IPendingAlertModel into two alert groups that each hold a count:
 * expired alerts first, then alerts whose expiry is approaching. The constructor subscribes to the
 * pending alerts' CollectionChanged and builds both groups at once, and each later change to that
 * collection rebuilds them. The concrete group types come from the two type parameters and receive
 * only a Count.
 */
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Models.Alerts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;

namespace ObvoRa.DataModel.Models
{
    public class AlertGroupModel<TApproach, TExpired> : IAlertGroupModel
        where TApproach : IAlertGroup, new()
        where TExpired : IAlertGroup, new()
    {
        private readonly IPendingAlertModel _pendingAlertModel;

        public BindableCollection<IAlertGroup> AlertGroups { get; private set; }

        public AlertGroupModel(IPendingAlertModel pendingAlertModel)
        {
            AlertGroups = new BindableCollection<IAlertGroup>();

            _pendingAlertModel = pendingAlertModel;

            _pendingAlertModel.PendingAlerts.CollectionChanged += PengindAlerts_CollectionChanged;

            ReloadAlertGroups();
        }

        /// <summary>
        /// Only forwards the refresh. The groups are rebuilt through the CollectionChanged handler
        /// when the pending alerts change.
        /// </summary>
        public void RefreshModel()
        {
            _pendingAlertModel.RefreshModel();
        }

        [UsedImplicitly]
        private void PengindAlerts_CollectionChanged(object sender, System.EventArgs e)
        {
            ReloadAlertGroups();
        }

        private void ReloadAlertGroups()
        {
            // ToList takes one snapshot, so both counts read the same alerts. For example, three
            // Expired and two Approach alerts give an expired group with Count 3 and an approach
            // group with Count 2. Alerts of any other expiration type are in neither count.
            var alerts = _pendingAlertModel.PendingAlerts.ToList();

            var expiredAlert = new TExpired {Count = GetExpiredAlertsCount(alerts)};
            var approachAlert = new TApproach {Count = GetApproachAlertsCount(alerts)};

            List<IAlertGroup> agregations = new List<IAlertGroup>
            {
                expiredAlert,
                approachAlert
            };
            if (ChangeDetector.AreChanged(AlertGroups, agregations))
                AlertGroups.Reset(agregations);
        }

        private int GetExpiredAlertsCount(IEnumerable<AlertExpire> alerts)
        {
            return alerts.Count(i => i.Expiration == AlertExpire.AlertExpirationType.Expired);
        }

        private int GetApproachAlertsCount(IEnumerable<AlertExpire> alerts)
        {
            return alerts.Count(i => i.Expiration == AlertExpire.AlertExpirationType.Approach);
        }
    }
}
