/*
 * Converts driver day types to localized display text and back again. GetDayTypeText holds the
 * full mapping from each DriverDayType value to its Resources string. GetDayTypeName and
 * GetDayTypeMenuText each change one value and hand every other value to GetDayTypeText.
 * GetDayType walks the same list in the same order in reverse, comparing an incoming string with
 * each Resources value. A new day type needs a branch in both GetDayTypeText and GetDayType;
 * otherwise it displays as "-" and parses as None.
 */
using ObvoRa.DataModel.Containers.Driver;
using ObvoRa.Localization.Properties;

namespace ObvoRa.UI.Infrastructure.Helpers
{
    /// <summary>
    /// Stateless: every method reads the Resources properties at call time, so its output follows
    /// whatever values those properties return at that moment.
    /// </summary>
    public static class DayTypeHelper
    {
        /// <summary>
        /// Label used where a day type is named. P gives Resources.Work instead of the short
        /// Resources.P, and every other value falls through to GetDayTypeText. GetDayType has no
        /// branch for Resources.Work, so the label for P maps back to DriverDayType.P only if it
        /// happens to equal Resources.P.
        /// </summary>
        public static string GetDayTypeName(DriverDayType dayType)
        {
            if (dayType == DriverDayType.P)
                return Resources.Work;
            return GetDayTypeText(dayType);
        }

        /// <summary>
        /// Menu variant in which only W differs, returning Resources.DayTypeWFromMenu. For example,
        /// P passes the W test, goes on to GetDayTypeText and yields Resources.P, not the
        /// Resources.Work label that GetDayTypeName gives. GetDayType does not check the W menu
        /// text.
        /// </summary>
        public static string GetDayTypeMenuText(DriverDayType dayType)
        {
            if(dayType == DriverDayType.W)
                return Resources.DayTypeWFromMenu;
            return GetDayTypeText(dayType);
        }

        /// <summary>
        /// Core mapping from each enum value to the Resources property of the same name. The checks
        /// run one by one in a fixed sequence and return at the first equal value, so values that
        /// are not listed reach the final fallback.
        /// </summary>
        public static string GetDayTypeText(DriverDayType dayType)
        {
            if (dayType == DriverDayType.P)
                return Resources.P;
            if (dayType == DriverDayType.W)
                return Resources.W;
            if (dayType == DriverDayType.Ws)
                return Resources.Ws;
            if (dayType == DriverDayType.Wn)
                return Resources.Wn;
            if (dayType == DriverDayType.Wx)
                return Resources.Wx;
            if (dayType == DriverDayType.U)
                return Resources.U;
            if (dayType == DriverDayType.C)
                return Resources.C;
            if (dayType == DriverDayType.Uo)
                return Resources.Uo;
            if (dayType == DriverDayType.Nn)
                return Resources.Nn;
            if (dayType == DriverDayType.Bw)
                return Resources.Bw;
            if (dayType == DriverDayType.M)
                return Resources.M;
            if (dayType == DriverDayType.Uoj)
                return Resources.Uoj;
            if (dayType == DriverDayType.D)
                return Resources.D;
            if (dayType == DriverDayType.Ps)
                return Resources.Ps;
            if (dayType == DriverDayType.Pw)
                return Resources.Pw;
            if (dayType == DriverDayType.Xw)
                return Resources.Xw;
            if (dayType == DriverDayType.Xb)
                return Resources.Xb;
            if (dayType == DriverDayType.Uz)
                return Resources.Uz;
            if (dayType == DriverDayType.U2)
                return Resources.U2;
            if (dayType == DriverDayType.Cn)
                return Resources.Cn;
            if (dayType == DriverDayType.Cb)
                return Resources.Cb;
            if (dayType == DriverDayType.Z)
                return Resources.Z;
            if (dayType == DriverDayType.Zb)
                return Resources.Zb;
            if (dayType == DriverDayType.Zs)
                return Resources.Zs;
            if (dayType == DriverDayType.Zw)
                return Resources.Zw;
            if (dayType == DriverDayType.Zn)
                return Resources.Zn;
            if (dayType == DriverDayType.Od)
                return Resources.Od;
            if (dayType == DriverDayType.Or)
                return Resources.Or;
            if (dayType == DriverDayType.Np)
                return Resources.Np;
            if (dayType == DriverDayType.Nu)
                return Resources.Nu;
            if (dayType == DriverDayType.Ui)
                return Resources.Ui;
            if (dayType == DriverDayType.Un)
                return Resources.Un;
            if (dayType == DriverDayType.Ur)
                return Resources.Ur;
            if (dayType == DriverDayType.Ux)
                return Resources.Ux;
            if (dayType == DriverDayType.Us)
                return Resources.Us;
            if (dayType == DriverDayType.Um)
                return Resources.Um;
            if (dayType == DriverDayType.Uf)
                return Resources.Uf;
            if (dayType == DriverDayType.Bp)
                return Resources.Bp;
            if (dayType == DriverDayType.Rc)
                return Resources.Rc;
            if (dayType == DriverDayType.Rw)
                return Resources.Rw;
            if (dayType == DriverDayType.Rb)
                return Resources.Rb;
            if (dayType == DriverDayType.Oo)
                return Resources.Oo;
            if (dayType == DriverDayType.D1)
                return Resources.D1;
            if (dayType == DriverDayType.D2)
                return Resources.D2;
            if (dayType == DriverDayType.Sw)
                return Resources.Sw;

            if (dayType == DriverDayType.Prz)
                return Resources.Prz;
            if (dayType == DriverDayType.Xd)
                return Resources.Xd;

            if (dayType == DriverDayType.Wo)
                return Resources.Wo;
            if (dayType == DriverDayType.Os)
                return Resources.Os;

            // The merged types have their own resource strings, so they display like any other
            // type and parse back through the matching branches in GetDayType.
            if (dayType == DriverDayType.MergedC)
                return Resources.MergedC;
            if (dayType == DriverDayType.MergedU)
                return Resources.MergedU;


            // Reached by any value without a branch, including DriverDayType.None, so callers get
            // a placeholder dash instead of null or an exception.
            return "-";
        }


        /// <summary>
        /// Reverse lookup: compares dayType with each Resources string using ordinal,
        /// case-sensitive string equality and returns the enum value of the first match. Because
        /// the checks run from top to bottom, if two resource strings had the same text, the
        /// earlier enum value would win. For example, text equal to both Resources.W and
        /// Resources.Ws would return W. Input should come from GetDayTypeText, since the labels
        /// from GetDayTypeName and GetDayTypeMenuText have no branches here.
        /// </summary>
        public static DriverDayType GetDayType(string dayType)
        {
            if (dayType == Resources.P)
                return DriverDayType.P;
            if (dayType == Resources.W)
                return DriverDayType.W;
            if (dayType == Resources.Ws)
                return DriverDayType.Ws;
            if (dayType == Resources.Wn)
                return DriverDayType.Wn;
            if (dayType == Resources.Wx)
                return DriverDayType.Wx;
            if (dayType == Resources.U)
                return DriverDayType.U;
            if (dayType == Resources.C)
                return DriverDayType.C;
            if (dayType == Resources.Uo)
                return DriverDayType.Uo;
            if (dayType == Resources.Nn)
                return DriverDayType.Nn;
            if (dayType == Resources.Bw)
                return DriverDayType.Bw;
            if (dayType == Resources.M)
                return DriverDayType.M;
            if (dayType == Resources.Uoj)
                return DriverDayType.Uoj;
            if (dayType == Resources.D)
                return DriverDayType.D;
            if (dayType == Resources.Ps)
                return DriverDayType.Ps;
            if (dayType == Resources.Pw)
                return DriverDayType.Pw;
            if (dayType == Resources.Xw)
                return DriverDayType.Xw;
            if (dayType == Resources.Xb)
                return DriverDayType.Xb;
            if (dayType == Resources.Uz)
                return DriverDayType.Uz;
            if (dayType == Resources.U2)
                return DriverDayType.U2;
            if (dayType == Resources.Cn)
                return DriverDayType.Cn;
            if (dayType == Resources.Cb)
                return DriverDayType.Cb;
            if (dayType == Resources.Z)
                return DriverDayType.Z;
            if (dayType == Resources.Zb)
                return DriverDayType.Zb;
            if (dayType == Resources.Zs)
                return DriverDayType.Zs;
            if (dayType == Resources.Zw)
                return DriverDayType.Zw;
            if (dayType == Resources.Zn)
                return DriverDayType.Zn;
            if (dayType == Resources.Od)
                return DriverDayType.Od;
            if (dayType == Resources.Or)
                return DriverDayType.Or;
            if (dayType == Resources.Np)
                return DriverDayType.Np;
            if (dayType == Resources.Nu)
                return DriverDayType.Nu;
            if (dayType == Resources.Ui)
                return DriverDayType.Ui;
            if (dayType == Resources.Un)
                return DriverDayType.Un;
            if (dayType == Resources.Ur)
                return DriverDayType.Ur;
            if (dayType == Resources.Ux)
                return DriverDayType.Ux;
            if (dayType == Resources.Us)
                return DriverDayType.Us;
            if (dayType == Resources.Um)
                return DriverDayType.Um;
            if (dayType == Resources.Uf)
                return DriverDayType.Uf;
            if (dayType == Resources.Bp)
                return DriverDayType.Bp;
            if (dayType == Resources.Rc)
                return DriverDayType.Rc;
            if (dayType == Resources.Rw)
                return DriverDayType.Rw;
            if (dayType == Resources.Rb)
                return DriverDayType.Rb;
            if (dayType == Resources.Oo)
                return DriverDayType.Oo;
            if (dayType == Resources.D1)
                return DriverDayType.D1;
            if (dayType == Resources.D2)
                return DriverDayType.D2;
            if (dayType == Resources.Sw)
                return DriverDayType.Sw;
            if (dayType == Resources.Prz)
                return DriverDayType.Prz;
            if (dayType == Resources.Xd)
                return DriverDayType.Xd;

            if (dayType == Resources.Wo)
                return DriverDayType.Wo;
            if (dayType == Resources.Os)
                return DriverDayType.Os;


            if (dayType == Resources.MergedC)
                return DriverDayType.MergedC;
            if (dayType == Resources.MergedU)
                return DriverDayType.MergedU;

            // Fallback when no resource string matches, for example null input, a label with
            // different casing or surrounding spaces, or the "-" placeholder when no resource
            // equals "-".
            return DriverDayType.None;
        }
    }
}
