/*
 * Compares an existing collection of groups with another and splits the difference into new,
 * modified and deleted groups. Groups are paired by Equals, and a paired group counts as modified
 * when ContentEquals finds that its contents differ. Each method scans one collection against the
 * other and shares no state with the others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObvoRa.DataModel.Containers.Base;

namespace ObvoRa.DataModel.Extensions
{
    public static class GroupExtension
    {
        public static ICollection<T> GetNewGroups<T>(this ICollection<T> existingGroup, ICollection<T> otherGroups) where T : BaseGroup,IEquatable<T>
        {
            var newGroups = new List<T>();

            foreach (var group in otherGroups)
            {
                if (!existingGroup.Any(i => i.Equals(group)))
                {
                    newGroups.Add(group);
                }
            }

            return newGroups;
        }

        public static ICollection<T> GetModifiedGroups<T>(this ICollection<T> existingGroup, ICollection<T> otherGroups) where T : BaseGroup, IEquatable<T>
        {
            var modifiedGroups = new List<T>();

            foreach (var group in otherGroups)
            {
                var currentDriverGroup = existingGroup.FirstOrDefault(i => i.Equals(group));
                // A match whose content is equal is skipped. For example, if both collections hold
                // a group equal to A but their contents differ, the copy from otherGroups is the
                // one added.
                if (currentDriverGroup != null && !currentDriverGroup.ContentEquals(group))
                {
                    modifiedGroups.Add(group);
                }
            }

            return modifiedGroups;
        }

        public static ICollection<T> GetDeletedGroups<T>(this ICollection<T> existingGroup, ICollection<T> otherGroups) where T : BaseGroup, IEquatable<T>
        {
            var deletedGroups = new List<T>();

            foreach (var group in existingGroup)
            {
                if (!otherGroups.Any(i => i.Equals(group)))
                {
                    deletedGroups.Add(group);
                }
            }

            return deletedGroups;
        }
    }
}
