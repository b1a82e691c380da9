/*
 * Defines the driver day codes as an int-backed enum whose members run without gaps from 0 to 73,
 * each value used once. Members 0 to 69 each carry a LocalizedDescription attribute naming a key
 * in the Localization resources, so their display text comes from that resource class rather than
 * from the member name. Members 70 to 73 carry no such attribute. The file holds no logic, so the
 * rules to keep are the fixed numbers and the exact key strings.
 */
using ObvoRa.DataAccess.Attributes;
using System.Security.Cryptography.X509Certificates;

namespace ObvoRa.DataModel.Containers.Driver
{
    /// <summary>
    /// Values are explicit and may be stored as integers, so members must keep their numbers. New
    /// members go at the end with the next free value. The two-letter names are used as they stand.
    /// </summary>
    public enum DriverDayType
    {
        /// <summary>
        /// Zero is the default for an unset day, so None must stay at 0.
        /// </summary>
        [LocalizedDescription("DriverDayTypeNone", typeof(ObvoRa.Localization.Properties.Resources))]
        None = 0,
        /// <summary>
        /// From P to Xb (1 to 17), each key is "DriverDayType" followed by the member name, so P
        /// maps to "DriverDayTypeP". Renaming a member does not change its key unless the attribute
        /// string is edited as well.
        /// </summary>
        [LocalizedDescription("DriverDayTypeP", typeof(ObvoRa.Localization.Properties.Resources))]
        P = 1,
        [LocalizedDescription("DriverDayTypeW", typeof(ObvoRa.Localization.Properties.Resources))]
        W = 2,
        /// <summary>
        /// Member names are case-sensitive, so W, Ws, Wn and Wx are four separate codes with their
        /// own values and keys. Only the attribute string ties each of them to its resource text.
        /// </summary>
        [LocalizedDescription("DriverDayTypeWs", typeof(ObvoRa.Localization.Properties.Resources))]
        Ws = 3,
        [LocalizedDescription("DriverDayTypeWn", typeof(ObvoRa.Localization.Properties.Resources))]
        Wn = 4,
        [LocalizedDescription("DriverDayTypeWx", typeof(ObvoRa.Localization.Properties.Resources))]
        Wx = 5,
        /// <summary>
        /// U is the first of many codes starting with U, such as U2, Uz, Ui, Un and Uf. Each has
        /// its own value and key, and nothing in the enum groups them, so code that tests for all
        /// of them must list each member.
        /// </summary>
        [LocalizedDescription("DriverDayTypeU", typeof(ObvoRa.Localization.Properties.Resources))]
        U = 6,
        [LocalizedDescription("DriverDayTypeC", typeof(ObvoRa.Localization.Properties.Resources))]
        C = 7,
        [LocalizedDescription("DriverDayTypeUo", typeof(ObvoRa.Localization.Properties.Resources))]
        Uo = 8,
        /// <summary>
        /// This key starts with "N", unlike the "DriverDayType" prefix used by the other members,
        /// so renaming the resource means following this exact string.
        /// </summary>
        [LocalizedDescription("NDriverDayTypeNn", typeof(ObvoRa.Localization.Properties.Resources))]
        Nn = 9,
        /// <summary>
        /// Bw goes back to the usual "DriverDayType" prefix right after Nn, so the odd key on Nn is
        /// the only exception from 1 to 47.
        /// </summary>
        [LocalizedDescription("DriverDayTypeBw", typeof(ObvoRa.Localization.Properties.Resources))]
        Bw = 10,
        [LocalizedDescription("DriverDayTypeM", typeof(ObvoRa.Localization.Properties.Resources))]
        M = 11,
        [LocalizedDescription("DriverDayTypeUoj", typeof(ObvoRa.Localization.Properties.Resources))]
        Uoj = 12,
        [LocalizedDescription("DriverDayTypeD", typeof(ObvoRa.Localization.Properties.Resources))]
        D = 13,
        [LocalizedDescription("DriverDayTypePs", typeof(ObvoRa.Localization.Properties.Resources))]
        Ps = 14,
        [LocalizedDescription("DriverDayTypePw", typeof(ObvoRa.Localization.Properties.Resources))]
        Pw = 15,
        [LocalizedDescription("DriverDayTypeXw", typeof(ObvoRa.Localization.Properties.Resources))]
        Xw = 16,
        [LocalizedDescription("DriverDayTypeXb", typeof(ObvoRa.Localization.Properties.Resources))]
        Xb = 17,
        /// <summary>
        /// The "Wo" members from 48 to 67 pair with earlier codes that have the same suffix. They
        /// have their own values and do not combine as flags.
        /// </summary>
        [LocalizedDescription("DriverDayTypeUz", typeof(ObvoRa.Localization.Properties.Resources))]
        Uz = 18,
        [LocalizedDescription("DriverDayTypeU2", typeof(ObvoRa.Localization.Properties.Resources))]
        U2 = 19,
        [LocalizedDescription("DriverDayTypeCn", typeof(ObvoRa.Localization.Properties.Resources))]
        Cn = 20,
        [LocalizedDescription("DriverDayTypeCb", typeof(ObvoRa.Localization.Properties.Resources))]
        Cb = 21,
        [LocalizedDescription("DriverDayTypeZ", typeof(ObvoRa.Localization.Properties.Resources))]
        Z = 22,
        [LocalizedDescription("DriverDayTypeZb", typeof(ObvoRa.Localization.Properties.Resources))]
        Zb = 23,
        [LocalizedDescription("DriverDayTypeZs", typeof(ObvoRa.Localization.Properties.Resources))]
        Zs = 24,
        [LocalizedDescription("DriverDayTypeZw", typeof(ObvoRa.Localization.Properties.Resources))]
        Zw = 25,
        [LocalizedDescription("DriverDayTypeZn", typeof(ObvoRa.Localization.Properties.Resources))]
        Zn = 26,
        [LocalizedDescription("DriverDayTypeOd", typeof(ObvoRa.Localization.Properties.Resources))]
        Od = 27,
        [LocalizedDescription("DriverDayTypeOr", typeof(ObvoRa.Localization.Properties.Resources))]
        Or = 28,
        [LocalizedDescription("DriverDayTypeNp", typeof(ObvoRa.Localization.Properties.Resources))]
        Np = 29,
        [LocalizedDescription("DriverDayTypeNu", typeof(ObvoRa.Localization.Properties.Resources))]
        Nu = 30,
        [LocalizedDescription("DriverDayTypeUi", typeof(ObvoRa.Localization.Properties.Resources))]
        Ui = 31,
        [LocalizedDescription("DriverDayTypeUn", typeof(ObvoRa.Localization.Properties.Resources))]
        Un = 32,
        [LocalizedDescription("DriverDayTypeUr", typeof(ObvoRa.Localization.Properties.Resources))]
        Ur = 33,
        [LocalizedDescription("DriverDayTypeUx", typeof(ObvoRa.Localization.Properties.Resources))]
        Ux = 34,
        [LocalizedDescription("DriverDayTypeUs", typeof(ObvoRa.Localization.Properties.Resources))]
        Us = 35,
        [LocalizedDescription("DriverDayTypeUm", typeof(ObvoRa.Localization.Properties.Resources))]
        Um = 36,
        [LocalizedDescription("DriverDayTypeUf", typeof(ObvoRa.Localization.Properties.Resources))]
        Uf = 37,
        [LocalizedDescription("DriverDayTypeBp", typeof(ObvoRa.Localization.Properties.Resources))]
        Bp = 38,
        [LocalizedDescription("DriverDayTypeRc", typeof(ObvoRa.Localization.Properties.Resources))]
        Rc = 39,
        [LocalizedDescription("DriverDayTypeRw", typeof(ObvoRa.Localization.Properties.Resources))]
        Rw = 40,
        [LocalizedDescription("DriverDayTypeRb", typeof(ObvoRa.Localization.Properties.Resources))]
        Rb = 41,
        [LocalizedDescription("DriverDayTypeOo", typeof(ObvoRa.Localization.Properties.Resources))]
        Oo = 42,
        [LocalizedDescription("DriverDayTypeD1", typeof(ObvoRa.Localization.Properties.Resources))]
        D1 = 43,
        [LocalizedDescription("DriverDayTypeD2", typeof(ObvoRa.Localization.Properties.Resources))]
        D2 = 44,
        [LocalizedDescription("DriverDayTypeSw", typeof(ObvoRa.Localization.Properties.Resources))]
        Sw = 45,
        [LocalizedDescription("DriverDayTypePrz", typeof(ObvoRa.Localization.Properties.Resources))]
        Prz = 46,
        /// <summary>
        /// NoContract at 47 is the only member from 1 to 67 whose name is a full word rather than a
        /// short code. Its key still uses the "DriverDayType" prefix.
        /// </summary>
        [LocalizedDescription("DriverDayTypeNoContract", typeof(ObvoRa.Localization.Properties.Resources))]
        NoContract = 47,
        [LocalizedDescription("DriverDayTypeWo", typeof(ObvoRa.Localization.Properties.Resources))]
        Wo = 48,
        /// <summary>
        /// No fixed offset links a Wo member to the code with the same suffix. WoC is 49 and C is
        /// 7, a gap of 42, while WoM is 63 and M is 11, a gap of 52. Any mapping between the two
        /// sets has to name the members one by one.
        /// </summary>
        [LocalizedDescription("DriverDayTypeWoC", typeof(ObvoRa.Localization.Properties.Resources))]
        WoC = 49,
        [LocalizedDescription("DriverDayTypeWoCn", typeof(ObvoRa.Localization.Properties.Resources))]
        WoCn = 50,
        [LocalizedDescription("DriverDayTypeWoCb", typeof(ObvoRa.Localization.Properties.Resources))]
        WoCb = 51,
        [LocalizedDescription("DriverDayTypeWoZ", typeof(ObvoRa.Localization.Properties.Resources))]
        WoZ = 52,
        [LocalizedDescription("DriverDayTypeWoZb", typeof(ObvoRa.Localization.Properties.Resources))]
        WoZb = 53,
        [LocalizedDescription("DriverDayTypeWoZs", typeof(ObvoRa.Localization.Properties.Resources))]
        WoZs = 54,
        [LocalizedDescription("DriverDayTypeWoZw", typeof(ObvoRa.Localization.Properties.Resources))]
        WoZw = 55,
        [LocalizedDescription("DriverDayTypeWoZn", typeof(ObvoRa.Localization.Properties.Resources))]
        WoZn = 56,
        [LocalizedDescription("DriverDayTypeWoOd", typeof(ObvoRa.Localization.Properties.Resources))]
        WoOd = 57,
        [LocalizedDescription("DriverDayTypeWoOr", typeof(ObvoRa.Localization.Properties.Resources))]
        WoOr = 58,
        [LocalizedDescription("DriverDayTypeWoRc", typeof(ObvoRa.Localization.Properties.Resources))]
        WoRc = 59,
        [LocalizedDescription("DriverDayTypeWoRw", typeof(ObvoRa.Localization.Properties.Resources))]
        WoRw = 60,
        [LocalizedDescription("DriverDayTypeWoRb", typeof(ObvoRa.Localization.Properties.Resources))]
        WoRb = 61,
        [LocalizedDescription("DriverDayTypeWoOo", typeof(ObvoRa.Localization.Properties.Resources))]
        WoOo = 62,
        [LocalizedDescription("DriverDayTypeWoM", typeof(ObvoRa.Localization.Properties.Resources))]
        WoM = 63,
        [LocalizedDescription("DriverDayTypeWoUoj", typeof(ObvoRa.Localization.Properties.Resources))]
        WoUoj = 64,
        /// <summary>
        /// Xd and Os, at 65 and 66, sit among the Wo members without the Wo prefix, and WoOs at 67
        /// comes after Os. A numeric range test over 48 to 67 therefore includes these two codes as
        /// well.
        /// </summary>
        [LocalizedDescription("DriverDayTypeXd", typeof(ObvoRa.Localization.Properties.Resources))]
        Xd = 65,
        [LocalizedDescription("DriverDayTypeOs", typeof(ObvoRa.Localization.Properties.Resources))]
        Os = 66,
        [LocalizedDescription("DriverDayTypeWoOs", typeof(ObvoRa.Localization.Properties.Resources))]
        WoOs = 67,
        /// <summary>
        /// The resource key here is "MertedU", not "MergedU". A lookup by the member name would not
        /// find it.
        /// </summary>
        [LocalizedDescription("MertedU", typeof(ObvoRa.Localization.Properties.Resources))]
        MergedU = 68,
        /// <summary>
        /// MergedU and MergedC have the highest values, so the next new member takes 70.
        /// </summary>
        [LocalizedDescription("MergedC", typeof(ObvoRa.Localization.Properties.Resources))]
        MergedC = 69,
        /// <summary>
        /// DriverSpan, NotDriverSpan, Ok and Error have no LocalizedDescription attribute. Anything
        /// that reads display text from that attribute finds no key for these four.
        /// </summary>
        DriverSpan = 70,
        NotDriverSpan = 71,
        /// <summary>
        /// Ok and Error share this enum with the day codes, so a variable of this type can hold
        /// either a day code or one of these results. Casting any int outside 0 to 73 to this type
        /// still compiles and gives a value with no member name.
        /// </summary>
        Ok = 72,
        /// <summary>
        /// Error holds the highest value, 73, so a member added after it takes 74 to keep the
        /// values without gaps.
        /// </summary>
        Error = 73,
    }
}
