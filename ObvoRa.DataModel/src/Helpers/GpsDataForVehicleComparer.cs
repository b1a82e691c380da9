/*
 * Treats GPS records as equal only when their Id values match, ignoring every other field, and
 * hashes that Id consistently.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.Gps;

namespace ObvoRa.DataModel.Helpers
{
   public class GpsDataForVehicleComparer : IEqualityComparer< GpsData >
   {
      #region Implementation of IEqualityComparer<in GpsData>

      public bool Equals( GpsData x, GpsData y )
      {
         return x.Id == y.Id;
      }

      public int GetHashCode( GpsData obj )
      {
         return obj.Id.GetHashCode();
      }

      #endregion
   }
}
