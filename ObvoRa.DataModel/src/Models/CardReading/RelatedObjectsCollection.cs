/*
 * Keeps a many-to-many map from each related id to the base ids that refer to it, and reports
 * which related ids enter or leave the map when one base object's relation list is replaced.
 * Actualize runs the private helpers in a fixed order: it compares the base's current relations
 * with the new list, detaches the base from dropped entries, adds new relations, then deletes
 * entries left with no base. All helpers share the single _relatedObjects list, and every match
 * uses IsTheSame rather than Equals.
 */
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Interfaces;

namespace ObvoRa.DataModel.Models.CardReading
{
    public class RelatedObjectsCollection<TBaseObjectId, TRelatedObjectId>
        where TBaseObjectId : IUniqueId<TBaseObjectId>, IMeaningEquatable<TBaseObjectId>
        where TRelatedObjectId : IUniqueId<TRelatedObjectId>, IMeaningEquatable<TRelatedObjectId>
    {
        /// <summary>
        /// Each entry pairs one related id with the base ids that refer to it; entries are removed
        /// only after their base list becomes empty.
        /// </summary>
        private readonly List<RelatedAndItsBase> _relatedObjects = new List<RelatedAndItsBase>();

        /// <summary>
        /// Example: with A:{b1} and B:{b1,b2}, calling with b1 and [B,C] leaves B unchanged,
        /// detaches b1 from A so A becomes empty, creates C:{b1}, deletes A, and returns AddRelated
        /// [C] and RemoveReleted [A].
        /// </summary>
        public ActualizeResult Actualize(TBaseObjectId baseObjectId, List<TRelatedObjectId> relatedObjects)
        {
            List<RelatedAndItsBase> currentRelated = GetRelatedToBaseObject(baseObjectId);
            List<TRelatedObjectId> notExistingRelated = RemoveAlreadyExistingObjects(relatedObjects, currentRelated);

            List<RelatedAndItsBase> relatedToCheck = GetNotExistingRelated(currentRelated, relatedObjects);
            // Every occurrence of the base id is removed, and the loop walks backwards so RemoveAt
            // does not shift indices it has not yet visited.
            RemoveRelationToBaseObject(relatedToCheck, baseObjectId);
            // Only entries that just lost this base can have become empty; entries still
            // referenced by another base survive.
            List<RelatedAndItsBase> relatedWithNoBaseObjectRelation = GetRelatedWithNoBaseObjectRelation(relatedToCheck);
            List<TRelatedObjectId> next = AddNewRelated(notExistingRelated, baseObjectId);
            RemoveRelated(relatedWithNoBaseObjectRelation);

            return new ActualizeResult
            {
                AddRelated = next,
                RemoveReleted = relatedWithNoBaseObjectRelation.Select(i => i.RelatedObjectId).ToList()
            };
        }

        private List<RelatedAndItsBase> GetRelatedToBaseObject(TBaseObjectId baseObjectId)
        {
            var result = new List<RelatedAndItsBase>();
            foreach (RelatedAndItsBase relatedObject in _relatedObjects)
            {
                if (relatedObject.BaseObjectIds.Any(i => i.IsTheSame(baseObjectId)))
                {
                    result.Add(relatedObject);
                }
            }

            return result;
        }

        private List<TRelatedObjectId> RemoveAlreadyExistingObjects(List<TRelatedObjectId> relatedObjects, List<RelatedAndItsBase> currentRelated)
        {
            var result = new List<TRelatedObjectId>();
            foreach (TRelatedObjectId relatedObject in relatedObjects)
            {
                // Drops ids already linked to this base; ids linked only to other bases pass
                // through and are handled in AddNewRelated.
                if (!currentRelated.Any(i => i.RelatedObjectId.IsTheSame(relatedObject)))
                {
                    result.Add(relatedObject);
                }
            }

            return result;
        }

        private List<RelatedAndItsBase> GetNotExistingRelated(List<RelatedAndItsBase> currentRelateds, List<TRelatedObjectId> relatedObjects)
        {
            var result = new List<RelatedAndItsBase>();
            foreach (RelatedAndItsBase currentRelated in currentRelateds)
            {
                if (!relatedObjects.Any(i => i.IsTheSame(currentRelated.RelatedObjectId)))
                {
                    result.Add(currentRelated);
                }
            }

            return result;
        }

        private void RemoveRelationToBaseObject(List<RelatedAndItsBase> toRemoveRelated, TBaseObjectId baseObjectId)
        {
            foreach (RelatedAndItsBase relatedAndItsBase in toRemoveRelated)
            {
                List<TBaseObjectId> baseObjectIds = relatedAndItsBase.BaseObjectIds;
                for (int i = baseObjectIds.Count - 1; i >= 0; i--)
                {
                    if (baseObjectIds[i].IsTheSame(baseObjectId))
                    {
                        baseObjectIds.RemoveAt(i);
                    }
                }
            }
        }

        private List<RelatedAndItsBase> GetRelatedWithNoBaseObjectRelation(List<RelatedAndItsBase> potentialToRemoveRelated)
        {
            return potentialToRemoveRelated.Where(i => !i.BaseObjectIds.Any()).ToList();
        }

        private List<TRelatedObjectId> AddNewRelated(List<TRelatedObjectId> newRelatedObjects, TBaseObjectId baseObjectId)
        {
            var result = new List<TRelatedObjectId>();
            foreach (TRelatedObjectId newRelatedObject in newRelatedObjects)
            {
                // An id already known under another base only gains this base and is left out of
                // the result, so an id is reported as added only when no base referred to it
                // before.
                RelatedAndItsBase related = _relatedObjects.FirstOrDefault(i => i.RelatedObjectId.IsTheSame(newRelatedObject));
                if (related != null)
                {
                    related.BaseObjectIds.Add(baseObjectId);
                }
                else
                {
                    var relatedAndItsBase = new RelatedAndItsBase
                    {
                        RelatedObjectId = newRelatedObject,
                        BaseObjectIds = new List<TBaseObjectId> { baseObjectId }
                    };

                    result.Add(relatedAndItsBase.RelatedObjectId);
                    _relatedObjects.Add(relatedAndItsBase);
                }
            }

            return result;
        }

        private void RemoveRelated(List<RelatedAndItsBase> toRemoveRelated)
        {
            foreach (RelatedAndItsBase relatedAndItsBase in toRemoveRelated)
            {
                // Remove matches by reference because RelatedAndItsBase does not override Equals;
                // the entries come from _relatedObjects itself, so each one is found.
                _relatedObjects.Remove(relatedAndItsBase);
            }
        }

        public class ActualizeResult
        {
            public List<TRelatedObjectId> AddRelated { get; set; }

            public List<TRelatedObjectId> RemoveReleted { get; set; }
        }

        private class RelatedAndItsBase
        {
            public TRelatedObjectId RelatedObjectId { get; set; }

            public List<TBaseObjectId> BaseObjectIds { get; set; }
        }
    }
}
