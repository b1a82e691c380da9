/*
 * Holds a verification outcome: the overall pass flag and a map from item index to whether that
 * item passed. Equals compares the flags and checks that every entry of this map appears with the
 * same value in the other. Extra entries in the other map are not compared, so equality is
 * one-directional. ToString renders both parts for debugging.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ObvoRa.DataModel.Extensions;

namespace ObvoRa.DataModel.Trips.TripItems
{
    public class TripItemsVerifierResult : IEquatable<TripItemsVerifierResult>
    {
        public TripItemsVerifierResult(bool result, IDictionary<int, bool> wrongPosition)
        {
            Result = result;
            WrongPosition = wrongPosition;
        }

        /// <summary>
        /// This constructor leaves WrongPosition null, and Equals enumerates it, so it must be set
        /// before comparing.
        /// </summary>
        public TripItemsVerifierResult()
        {
        }

        public bool Result { get; set; }
        public IDictionary<int, bool> WrongPosition { get; set; }

        public bool Equals(TripItemsVerifierResult other)
        {
            if (Result != other.Result)
            {
                return false;
            }
            foreach (KeyValuePair<int, bool> wrong in WrongPosition)
            {
                if (!other.WrongPosition.ContainsKey(wrong.Key))
                {
                    return false;
                }
                if (wrong.Value != other.WrongPosition[wrong.Key])
                {
                    return false;
                }
            }
            return true;
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.Append("Wynik: ");
            sb.Append(Result);
            sb.Append(" Wartości: ");
            sb.Append(WrongPosition.ToDebugString());
            return sb.ToString();
        }
    }    
}
