/*
 * Uppercases a registration number and keeps only letters, digits and hyphens, so "ab 12.cd-9"
 * becomes "AB12CD-9".
 */
using System;
using System.Linq;

namespace ObvoRa.DataModel.Helpers
{
    public class VehicleRegistrationNumberNormalizator
    {
        public static String Normalize(String notNormalizedRegistrationNumber)
        {
            return new string(notNormalizedRegistrationNumber.ToUpper().Where(c => Char.IsLetterOrDigit(c) || c == '-').ToArray());
        }
    }
}
