/*
 * Classifies DriverDayType codes into groups such as working, leave, sick, not-working and
 * schedule-reducing days, and maps sick-leave codes to their schedule-reducing counterparts. The
 * composite checks are built from the narrower ones: IsFreeDayType combines the leave and sick
 * checks, and each of those in turn ORs a paid list with a not-paid list. The lists overlap in
 * places, so one code can satisfy several checks at once. Editing a single list therefore changes
 * every composite check built on it.
 */
using ObvoRa.DataModel.Containers.Driver;

namespace ObvoRa.DataModel.Timesheet.Extensions
{
    public static class TimesheetDayTypeExtension
    {
        /// <summary>
        /// True for any code in the paid or not-paid leave lists or in the sick lists. Working
        /// codes and the W-type free days return false.
        /// </summary>
        public static bool IsFreeDayType(this DriverDayType dayType)
        {
            if (dayType.IsLeaveDayType() || dayType.IsSickDayType())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True for P, Ps, D, Xb, Xw, Xd, Wo and None. Wo is also listed by IsNotWorkingDayType and
        /// IsFreeDayReducingScheduleDayType, so it satisfies all three checks.
        /// </summary>
        public static bool IsDayWithWorkDayType(this DriverDayType dayType)
        {
            if (dayType.IsWorkingDayType() || dayType.IsDayWithReturnedOverhours() || dayType == DriverDayType.Wo || dayType == DriverDayType.None)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// These three codes form the working-day set that IsDayWithWorkDayType reuses.
        /// </summary>
        public static bool IsWorkingDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.P:
                case DriverDayType.Ps:
                case DriverDayType.D:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Wn, Ws and Wx; all three also count as not-working days in IsNotWorkingDayType.
        /// </summary>
        public static bool IsReturnedFreeDay(this DriverDayType dayType)
        {
            if (dayType == DriverDayType.Wn ||
                dayType == DriverDayType.Ws ||
                dayType == DriverDayType.Wx)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// The three X codes, which IsDayWithWorkDayType includes alongside the working days.
        /// </summary>
        public static bool IsDayWithReturnedOverhours(this DriverDayType dayType)
        {
            if (dayType == DriverDayType.Xb ||
                dayType == DriverDayType.Xw ||
                dayType == DriverDayType.Xd)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nn here also satisfies IsTruancyDayType, so it counts both as leave through
        /// IsLeaveDayType and as truancy.
        /// </summary>
        public static bool IsNotPaidLeaveDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.Bp:
                case DriverDayType.Bw:
                case DriverDayType.Nn:
                case DriverDayType.Nu:
                case DriverDayType.Sw:
                case DriverDayType.Uf:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Cn, Oo and Zn also appear in IsPaidSickDayType, so both checks return true for them.
        /// </summary>
        public static bool IsNotPaidSickDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.Cn:
                case DriverDayType.Oo:
                case DriverDayType.Zn:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Plain W, the returned free days Wn, Ws and Wx, Wo and Pw. The Wo-prefixed sick codes are
        /// not in this set.
        /// </summary>
        public static bool IsNotWorkingDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.W:
                case DriverDayType.Wn:
                case DriverDayType.Ws:
                case DriverDayType.Wx:
                case DriverDayType.Wo:
                case DriverDayType.Pw:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Wo plus the seventeen Wo-prefixed sick codes. Every value that
        /// MapSickLeaveToReducingSchedule produces from a base sick code is in this list, so
        /// mapping such a code and then testing it here yields true.
        /// </summary>
        public static bool IsFreeDayReducingScheduleDayType(this DriverDayType dayType)
        {
            if (dayType == DriverDayType.Wo ||
                dayType == DriverDayType.WoC ||
                dayType == DriverDayType.WoCn ||
                dayType == DriverDayType.WoCb ||
                dayType == DriverDayType.WoOo ||
                dayType == DriverDayType.WoOd ||
                dayType == DriverDayType.WoOs ||
                dayType == DriverDayType.WoOr ||
                dayType == DriverDayType.WoRb ||
                dayType == DriverDayType.WoRc ||
                dayType == DriverDayType.WoRw ||
                dayType == DriverDayType.WoZ ||
                dayType == DriverDayType.WoZb ||
                dayType == DriverDayType.WoZn ||
                dayType == DriverDayType.WoZs ||
                dayType == DriverDayType.WoZw ||
                dayType == DriverDayType.WoUoj ||
                dayType == DriverDayType.WoM)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Union of the paid and not-paid sick lists. Because every not-paid code is also in the
        /// paid list, the result equals IsPaidSickDayType.
        /// </summary>
        public static bool IsSickDayType(this DriverDayType dayType)
        {
            if (dayType.IsPaidSickDayType() || dayType.IsNotPaidSickDayType())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// True only for Z, Zb, Zs and their Wo forms; Zn, Zw and their Wo forms return false.
        /// </summary>
        public static bool IsNoHealthTaxSickDayType(this DriverDayType dayType)
        {
            if (dayType == DriverDayType.Z ||
                dayType == DriverDayType.Zb ||
                dayType == DriverDayType.Zs ||
                dayType == DriverDayType.WoZ ||
                dayType == DriverDayType.WoZb ||
                dayType == DriverDayType.WoZs)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Maps each of the seventeen base sick codes to its Wo-prefixed counterpart, for example
        /// Zb to WoZb. Any other value comes back unchanged, including codes already Wo-prefixed
        /// and MergedC, so applying the mapping twice gives the same result as applying it once.
        /// Inputs and outputs both sit in IsPaidSickDayType, so the sick classification survives
        /// the mapping.
        /// </summary>
        public static DriverDayType MapSickLeaveToReducingSchedule(this DriverDayType typeToMap)
        {
            if(typeToMap == DriverDayType.C)
            {
                return DriverDayType.WoC;
            }

            if (typeToMap == DriverDayType.Cn)
            {
                return DriverDayType.WoCn;
            }

            if (typeToMap == DriverDayType.Cb)
            {
                return DriverDayType.WoCb;
            }

            if (typeToMap == DriverDayType.Oo)
            {
                return DriverDayType.WoOo;
            }

            if (typeToMap == DriverDayType.Od)
            {
                return DriverDayType.WoOd;
            }

            if (typeToMap == DriverDayType.Or)
            {
                return DriverDayType.WoOr;
            }

            if (typeToMap == DriverDayType.Rb)
            {
                return DriverDayType.WoRb;
            }

            if (typeToMap == DriverDayType.Rc)
            {
                return DriverDayType.WoRc;
            }

            if (typeToMap == DriverDayType.Rw)
            {
                return DriverDayType.WoRw;
            }

            if (typeToMap == DriverDayType.Z)
            {
                return DriverDayType.WoZ;
            }

            if (typeToMap == DriverDayType.Zb)
            {
                return DriverDayType.WoZb;
            }

            if (typeToMap == DriverDayType.Zn)
            {
                return DriverDayType.WoZn;
            }

            if (typeToMap == DriverDayType.Zs)
            {
                return DriverDayType.WoZs;
            }

            if (typeToMap == DriverDayType.Zw)
            {
                return DriverDayType.WoZw;
            }

            if (typeToMap == DriverDayType.Uoj)
            {
                return DriverDayType.WoUoj;
            }

            if (typeToMap == DriverDayType.M)
            {
                return DriverDayType.WoM;
            }

            if (typeToMap == DriverDayType.Os)
            {
                return DriverDayType.WoOs;
            }

            return typeToMap;
        }

        /// <summary>
        /// Base sick codes, their Wo-prefixed forms and MergedC. This is the widest sick list and
        /// contains every code in IsNotPaidSickDayType.
        /// </summary>
        public static bool IsPaidSickDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.C:
                case DriverDayType.Cb:
                case DriverDayType.Cn:
                case DriverDayType.Oo:
                case DriverDayType.Od:
                case DriverDayType.Os:
                case DriverDayType.Or:
                case DriverDayType.Rb:
                case DriverDayType.Rc:
                case DriverDayType.Rw:
                case DriverDayType.Z:
                case DriverDayType.Zb:
                case DriverDayType.Zn:
                case DriverDayType.Zs:
                case DriverDayType.Zw:
                case DriverDayType.Uoj:
                case DriverDayType.M:
                case DriverDayType.WoC:
                case DriverDayType.WoCn:
                case DriverDayType.WoCb:
                case DriverDayType.WoOo:
                case DriverDayType.WoOd:
                case DriverDayType.WoOs:
                case DriverDayType.WoOr:
                case DriverDayType.WoRb:
                case DriverDayType.WoRc:
                case DriverDayType.WoRw:
                case DriverDayType.WoZ:
                case DriverDayType.WoZb:
                case DriverDayType.WoZn:
                case DriverDayType.WoZs:
                case DriverDayType.WoZw:
                case DriverDayType.WoUoj:
                case DriverDayType.WoM:
                case DriverDayType.MergedC:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// The U variants, D1, D2 and MergedU; none of these codes appears in the not-paid leave
        /// list.
        /// </summary>
        public static bool IsPaidLeaveDayType(this DriverDayType dayType)
        {
            switch (dayType)
            {
                case DriverDayType.U:
                case DriverDayType.U2:
                case DriverDayType.Ui:
                case DriverDayType.Um:
                case DriverDayType.Un:
                case DriverDayType.Uo:
                case DriverDayType.Ur:
                case DriverDayType.Us:
                case DriverDayType.Ux:
                case DriverDayType.Uz:
                case DriverDayType.D1:
                case DriverDayType.D2:
                case DriverDayType.MergedU:
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// Union of the two disjoint leave lists, nineteen codes in total.
        /// </summary>
        public static bool IsLeaveDayType(this DriverDayType dayType)
        {
            if (dayType.IsPaidLeaveDayType() || dayType.IsNotPaidLeaveDayType())
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Nn or NoContract; NoContract appears in no other check in this class.
        /// </summary>
        public static bool IsTruancyDayType(this DriverDayType dayType)
        {
            if (dayType == DriverDayType.Nn ||
                dayType == DriverDayType.NoContract)
            {
                return true;
            }
            return false;
        }
    }
}
