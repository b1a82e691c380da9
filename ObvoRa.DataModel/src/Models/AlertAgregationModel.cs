/*
 * Merges the alert groups of several group models into one bindable list, in the order the models
 * were added through AddAgregation. Each added model's AlertGroups collection is watched, and any
 * change to it rebuilds the merged list. RefreshModel refreshes every model while notifications
 * are off, then rebuilds the list once.
 */
using Caliburn.Micro;
using JetBrains.Annotations;
using ObvoRa.DataModel.Containers.Alerts;
using ObvoRa.DataModel.Models.Alerts;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Helpers;
using ObvoRa.DataModel.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Models
{
    public class AlertAgregationModel : PropertyChangedBase, IAlertAgregationModel
    {
        /// <summary>
        /// The order of this list sets the order of the merged AlertGroups list.
        /// </summary>
        private readonly List<IAlertGroupModel> _alertGroupModel = new List<IAlertGroupModel>();

        public BindableCollection<IAlertGroup> AlertGroups { get; private set; }

        public AlertAgregationModel()
        {
            AlertGroups = new BindableCollection<IAlertGroup>();
        }

        public void AddAgregation(IAlertGroupModel alertGroupModel)
        {
            alertGroupModel.AlertGroups.CollectionChanged += AlertGroupCollectionChanged;
            _alertGroupModel.Add(alertGroupModel);
        }

        public void RefreshModel()
        {
            // While IsNotifying is false, AlertGroupCollectionChanged ignores the change events
            // that the group models raise during their refresh. The list is therefore rebuilt once
            // below instead of once per change.
            IsNotifying = false;

            _alertGroupModel.ForEach(i =>
            {
                i.RefreshModel();
            });

            IsNotifying = true;

            ReloadAlertGroups();
        }

        [UsedImplicitly]
        private void AlertGroupCollectionChanged(object sender, [CanBeNull] System.EventArgs e)
        {
            if (IsNotifying)
                ReloadAlertGroups();
        }

        private void ReloadAlertGroups()
        {
            var alertGroups = GetAlertGroups().ToList();
            // The bound collection is replaced only when ChangeDetector reports a difference, so
            // an unchanged result raises no reset.
            if (ChangeDetector.AreChanged(AlertGroups, alertGroups))
                AlertGroups.Reset(alertGroups);
        }

        private IEnumerable<IAlertGroup> GetAlertGroups()
        {
            var returnValue = new List<IAlertGroup>();
            foreach (var alertGroupModel in _alertGroupModel)
            {
                returnValue.AddRange(alertGroupModel.AlertGroups);
            }
            return returnValue;
        }
    }
}
