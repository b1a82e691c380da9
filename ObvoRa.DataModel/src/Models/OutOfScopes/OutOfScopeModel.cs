/*
 * Per-driver model holding two out-of-scope lists, each sorted by StartTime then EndTime. One is
 * read through OutOfScopeStorage and the other through UserModifiedOutOfScopeStorage. Each list is
 * loaded lazily on first access to its property. RefreshModel reloads only the lists that have
 * already been created. OutOfScopeChanged is raised only when the user-modified list is replaced
 * by a fresh read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.Delegates;
using ObvoRa.DataModel.Extensions;
using ObvoRa.DataModel.Interfaces;
using ObvoRa.DataModel.Storage;
using OutOfScope = ObvoRa.DataModel.Containers.DriverActivity.OutOfScope;

namespace ObvoRa.DataModel.Models.OutOfScopes
{
    public class OutOfScopeModel : IOutOfScopeModel, IIdentifiable<OutOfScopeModel, Driver>
    {
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;

        public OutOfScopeModel(IUnitOfWorkFactory unitOfWorkFactory, Driver driver)
        {
            _unitOfWorkFactory = unitOfWorkFactory;
            Driver = driver ;
        }

        public event EventHandler OutOfScopeChanged;

        public virtual IList<OutOfScope> OutOfScopes
        {
            get
            {
                // The field is set to an empty list before RefreshModel runs, because
                // RefreshOutOfScope skips a null list. On this first access, subscribers to
                // OutOfScopeChanged are called from inside the getter.
                if (_outOfScopes == null)
                {
                    _outOfScopes = new List<OutOfScope>();
                    RefreshModel();
                }

                // Callers get the result of Clone rather than the field itself.
                return _outOfScopes.Clone();
            }
        }

        public virtual IList<OutOfScope> CardOutOfScopes
        {
            get
            {
                if (_cardOutOfScopes == null)
                {
                    _cardOutOfScopes = new List<OutOfScope>();
                    // Only the card list loads here, unless the other list was already created. In
                    // that case RefreshModel reloads it too and raises OutOfScopeChanged.
                    RefreshModel();
                }

                return _cardOutOfScopes.Clone();
            }
        }

        public Driver Driver { get;  private set; }

        /// <summary>
        /// Identity is the driver: two models match when their Driver objects match by EqualsId.
        /// </summary>
        public bool EqualsId(OutOfScopeModel other)
        {
            return other.GetId().EqualsId(GetId());
        }

        public Driver GetId()
        {
            return Driver;
        }

        public int GetModelId()
        {
            return GetId().DriverId.Value;
        }

        /// <summary>
        /// Neither list is created here. Calling this before either property has been read does
        /// nothing.
        /// </summary>
        public void RefreshModel()
        {
            RefreshCardOutOfScope();
            RefreshOutOfScope();
        }

        private void RefreshCardOutOfScope()
        {
            if (_cardOutOfScopes == null)
                return;

            List<OutOfScope> cardOutOfScopes = ReadCardOutOfScopes();

            // A null read empties the existing list rather than leaving the field null, so the
            // list stays loaded for later refreshes.
            if( cardOutOfScopes == null )
            {
                _cardOutOfScopes.Clear();
                return;
            }

            _cardOutOfScopes = cardOutOfScopes;
        }

        private void RefreshOutOfScope()
        {
            if (_outOfScopes == null)
                return;

            List<OutOfScope> outOfScopes = ReadOutOfScopes();

            // Clearing on a null read does not raise OutOfScopeChanged. Only a successful reload
            // notifies subscribers.
            if (outOfScopes == null)
            {
                _outOfScopes.Clear();
                return;
            }

            _outOfScopes = outOfScopes;

            OnOutOfScopeChanged();
        }

        private void OnOutOfScopeChanged()
        {
            if (OutOfScopeChanged != null)
            {
                OutOfScopeChanged(this, EventArgs.Empty);
            }
        }

        private List<Containers.DriverActivity.OutOfScope> ReadCardOutOfScopes()
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                OutOfScopeStorage outOfScopeStorage = new OutOfScopeStorage( unitOfWork, Driver);
                // ToList runs inside the using block, so the records are materialized before the
                // unit of work is disposed.
                return outOfScopeStorage.LoadOutOfScopes().OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
            }
        }

        private List<Containers.DriverActivity.OutOfScope> ReadOutOfScopes()
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory.GetConnectionForCurrentThread(true))
            {
                UserModifiedOutOfScopeStorage outOfScopeStorage = new UserModifiedOutOfScopeStorage(unitOfWork, Driver);
                return outOfScopeStorage.LoadUserModifiedEvents().OrderBy(activity => activity.StartTime).ThenBy(activity => activity.EndTime).ToList();
            }
        }

        /// <summary>
        /// Null means not yet loaded, and the refresh methods skip the list while it is null.
        /// </summary>
        private List<OutOfScope> _outOfScopes;

        private List<OutOfScope> _cardOutOfScopes;
    }
}
