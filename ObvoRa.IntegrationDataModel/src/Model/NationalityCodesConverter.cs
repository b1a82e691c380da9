/*
 * Converts a country between three forms: an integer nationality code from 0 to 255, a tachograph
 * country symbol, and an ISO two-letter code. The symbol form comes from a dictionary that the
 * static constructor fills once, before any member of the class is first used, and that is only
 * read afterwards. The two ISO conversions do not use that dictionary; they are separate switch
 * statements that must be edited together to stay inverse. The string-to-code method is an
 * extension method, so it can be called as "PL".GetNationalityCodeFromCountryIsoSymbol(), which
 * returns 40; that 40 then gives "PL" from both GetCountryIsoSymbolFromNationalityCode and
 * GetSymbolFromCode.
 */
using System.Collections.Generic;

namespace ObvoRa.IntegrationDataModel.Model
{
    /// <summary>
    /// Maps between tachograph nationality codes, tachograph country symbols and ISO two-letter
    /// country codes.
    /// </summary>
    public static class NationalityCodesConverter
    {
        /// <summary>
        /// The named constants are the same numbers used in the table and switches below, so
        /// changing one changes all three mappings.
        /// </summary>
        public const int PolandCountryCode = 40;
        /// <summary>
        /// AustriaCountryCode equals the literal 1 that the table uses for "A" and both ISO
        /// switches use for "AT", but none of those places refer to the constant, so changing it
        /// moves none of them.
        /// </summary>
        public const int AustriaCountryCode = 1;
        public const int FranceCountryCode = 17;
        public const int GermanyCountryCode = 13;
        public const int HollandCountryCode = 38;
        public const int ItalyCountryCode = 26;
        public const int NorwayCountryCode = 37;
        public const int FaroeIslandsCountryCode = 20;


        /// <summary>
        /// Code to tachograph symbol table, filled once in the static constructor and read-only
        /// afterwards.
        /// </summary>
        private static readonly Dictionary<int, string> CodeToSymbolDictionary;

        /// <summary>
        /// The runtime runs a static constructor once per type, before the first access to any
        /// static member, so callers never see a partly filled table.
        /// </summary>
        static NationalityCodesConverter()
        {
            // Uses the default int comparer, and keys are assigned by indexer, so a repeated key
            // would overwrite silently instead of throwing as Add would.
            CodeToSymbolDictionary = new Dictionary<int, string>();
            // Clear on a newly built dictionary has no effect; the table contents come only from
            // the assignments below.
            CodeToSymbolDictionary.Clear();
            // GetSymbolFromCode returns an empty string for 0 before it ever looks in the table,
            // so this entry does not change what that method gives.
            CodeToSymbolDictionary[0] = "";
            // Some table symbols differ from the ISO code for the same number, as here: code 1 is
            // "A" in the table but "AT" in the ISO switches.
            CodeToSymbolDictionary[1] = "A";
            CodeToSymbolDictionary[2] = "AL";
            CodeToSymbolDictionary[3] = "AND";
            CodeToSymbolDictionary[4] = "ARM";
            CodeToSymbolDictionary[5] = "AZ";
            CodeToSymbolDictionary[6] = "B";
            CodeToSymbolDictionary[7] = "BG";
            CodeToSymbolDictionary[8] = "BIH";
            CodeToSymbolDictionary[9] = "BY";
            CodeToSymbolDictionary[10] = "CH";
            CodeToSymbolDictionary[11] = "CY";
            CodeToSymbolDictionary[12] = "CZ";
            CodeToSymbolDictionary[GermanyCountryCode] = "D";
            CodeToSymbolDictionary[14] = "DK";
            CodeToSymbolDictionary[15] = "E";
            CodeToSymbolDictionary[16] = "EST";
            CodeToSymbolDictionary[FranceCountryCode] = "F";
            CodeToSymbolDictionary[18] = "FIN";
            CodeToSymbolDictionary[19] = "FL";
            // Code 20 maps to symbol "FR", while the ISO mapping gives "FO" for the same code and
            // "FR" for code 17. Tachograph symbols and ISO codes must not be mixed.
            CodeToSymbolDictionary[FaroeIslandsCountryCode] = "FR";
            // Code 21 is "UK" here, but the ISO conversions use "GB". Passing "UK" to
            // GetNationalityCodeFromCountryIsoSymbol returns -1.
            CodeToSymbolDictionary[21] = "UK";
            CodeToSymbolDictionary[22] = "GE";
            CodeToSymbolDictionary[23] = "GR";
            CodeToSymbolDictionary[24] = "H";
            CodeToSymbolDictionary[25] = "HR";
            CodeToSymbolDictionary[ItalyCountryCode] = "I";
            CodeToSymbolDictionary[27] = "IRL";
            CodeToSymbolDictionary[28] = "IS";
            CodeToSymbolDictionary[29] = "KZ";
            CodeToSymbolDictionary[30] = "L";
            CodeToSymbolDictionary[31] = "LT";
            CodeToSymbolDictionary[32] = "LV";
            CodeToSymbolDictionary[33] = "M";
            CodeToSymbolDictionary[34] = "MC";
            CodeToSymbolDictionary[35] = "MD";
            CodeToSymbolDictionary[36] = "MK";
            CodeToSymbolDictionary[NorwayCountryCode] = "N";
            CodeToSymbolDictionary[HollandCountryCode] = "NL";
            CodeToSymbolDictionary[39] = "P";
            CodeToSymbolDictionary[PolandCountryCode] = "PL";
            CodeToSymbolDictionary[41] = "RO";
            CodeToSymbolDictionary[42] = "RSM";
            CodeToSymbolDictionary[43] = "RUS";
            CodeToSymbolDictionary[44] = "S";
            CodeToSymbolDictionary[45] = "SK";
            CodeToSymbolDictionary[46] = "SLO";
            CodeToSymbolDictionary[47] = "TM";
            CodeToSymbolDictionary[48] = "TR";
            CodeToSymbolDictionary[49] = "UA";
            // Codes 50 and 51 have table symbols but no ISO case, so
            // GetCountryIsoSymbolFromNationalityCode returns "" for them while GetSymbolFromCode
            // returns "V" and "YU".
            CodeToSymbolDictionary[50] = "V";
            CodeToSymbolDictionary[51] = "YU";
            // Codes 52 to 252 have no entry, so GetSymbolFromCode returns "UNK" for them.
            CodeToSymbolDictionary[253] = "EC";
            // 254 and 255 are within the upper bound checked in GetSymbolFromCode, so they reach
            // this table and return "EUR" and "WLD".
            CodeToSymbolDictionary[254] = "EUR";
            CodeToSymbolDictionary[255] = "WLD";
        }


        /// <summary>
        /// Covers ISO codes for nationality codes 1 to 49 only. Any other input, including null,
        /// lowercase or a three-letter symbol, returns -1.
        /// </summary>
        public static int GetNationalityCodeFromCountryIsoSymbol(this string countryIsoSymbol)
        {
            // A switch on a string compares with exact ordinal equality, so " PL" or "Pl" fall to
            // default. Examples: "DE" gives 13 and "XX" gives -1.
            switch (countryIsoSymbol)
            {
                case ("AT"):
                    return 1;
                case ("AL"):
                    return 2;
                case ("AD"):
                    return 3;
                case ("AM"):
                    return 4;
                case ("AZ"):
                    return 5;
                case ("BE"):
                    return 6;
                case ("BG"):
                    return 7;
                case ("BA"):
                    return 8;
                case ("BY"):
                    return 9;
                case ("CH"):
                    return 10;
                case ("CY"):
                    return 11;
                case ("CZ"):
                    return 12;
                case ("DE"):
                    return GermanyCountryCode;
                case ("DK"):
                    return 14;
                case ("ES"):
                    return 15;
                case ("EE"):
                    return 16;
                case ("FR"):
                    return FranceCountryCode;
                case ("FI"):
                    return 18;
                case ("LI"):
                    return 19;
                // "FO" gives 20, and GetSymbolFromCode(20) gives "FR", which is not the same as
                // passing "FR" here, where the result is 17.
                case ("FO"):
                    return FaroeIslandsCountryCode;
                // "GB" gives 21, whose table symbol is "UK", so going from ISO code to symbol
                // changes the letters.
                case ("GB"):
                    return 21;
                case ("GE"):
                    return 22;
                case ("GR"):
                    return 23;
                case ("HU"):
                    return 24;
                case ("HR"):
                    return 25;
                case ("IT"):
                    return ItalyCountryCode;
                case ("IE"):
                    return 27;
                case ("IS"):
                    return 28;
                case ("KZ"):
                    return 29;
                case ("LU"):
                    return 30;
                case ("LT"):
                    return 31;
                case ("LV"):
                    return 32;
                case ("MT"):
                    return 33;
                case ("MC"):
                    return 34;
                case ("MD"):
                    return 35;
                case ("MK"):
                    return 36;
                case ("NO"):
                    return NorwayCountryCode;
                case ("NL"):
                    return HollandCountryCode;
                case ("PT"):
                    return 39;
                case ("PL"):
                    return PolandCountryCode;
                case ("RO"):
                    return 41;
                case ("SM"):
                    return 42;
                case ("RU"):
                    return 43;
                case ("SE"):
                    return 44;
                case ("SK"):
                    return 45;
                case ("SI"):
                    return 46;
                case ("TM"):
                    return 47;
                case ("TR"):
                    return 48;
                case ("UA"):
                    return 49;
                // -1 is outside 0 to 255, so if it is passed on without a check, GetSymbolFromCode
                // turns it into "UNK" and GetCountryIsoSymbolFromNationalityCode turns it into "".
                default:
                    return -1;
            }
        }


        /// <summary>
        /// Inverse of the ISO mapping above for codes 1 to 49. Every other code, including 0, 50,
        /// 51 and 253 to 255, returns an empty string, not "UNK".
        /// </summary>
        public static string GetCountryIsoSymbolFromNationalityCode(int nationalityCode)
        {
            // The case labels here are literal numbers, not the named constants. For example, case
            // 13 stays "DE" even if GermanyCountryCode is changed, while the reverse switch would
            // then return the new value for "DE".
            switch (nationalityCode)
            {
                case (1):
                    return "AT";
                case (2):
                    return "AL";
                case (3):
                    return "AD";
                case (4):
                    return "AM";
                case (5):
                    return "AZ";
                case (6):
                    return "BE";
                case (7):
                    return "BG";
                case (8):
                    return "BA";
                case (9):
                    return "BY";
                case (10):
                    return "CH";
                case (11):
                    return "CY";
                case (12):
                    return "CZ";
                case (13):
                    return "DE";
                case (14):
                    return "DK";
                case (15):
                    return "ES";
                case (16):
                    return "EE";
                case (17):
                    return "FR";
                case (18):
                    return "FI";
                case (19):
                    return "LI";
                case (20):
                    return "FO";
                case (21):
                    return "GB";
                case (22):
                    return "GE";
                case (23):
                    return "GR";
                case (24):
                    return "HU";
                case (25):
                    return "HR";
                case (26):
                    return "IT";
                case (27):
                    return "IE";
                case (28):
                    return "IS";
                case (29):
                    return "KZ";
                case (30):
                    return "LU";
                case (31):
                    return "LT";
                case (32):
                    return "LV";
                case (33):
                    return "MT";
                case (34):
                    return "MC";
                case (35):
                    return "MD";
                case (36):
                    return "MK";
                case (37):
                    return "NO";
                case (38):
                    return "NL";
                case (39):
                    return "PT";
                case (40):
                    return "PL";
                case (41):
                    return "RO";
                case (42):
                    return "SM";
                case (43):
                    return "RU";
                case (44):
                    return "SE";
                case (45):
                    return "SK";
                case (46):
                    return "SI";
                case (47):
                    return "TM";
                case (48):
                    return "TR";
                case (49):
                    return "UA";
                // Codes with no case give an empty string, so a caller cannot tell 0 from 300 or
                // 51 by this result alone.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Three outcomes: 0 and codes above 255 give an empty string, a code missing from the
        /// table gives "UNK", and any other code gives its table symbol. Negative codes are not in
        /// the table, so -1 gives "UNK".
        /// </summary>
        public static string GetSymbolFromCode(int nationalityCode)
        {
            // The range check comes before the table lookup. That order makes 0 give an empty
            // string even though the table has an entry for 0, and makes 300 give an empty string
            // rather than "UNK". Negative codes pass this check and are handled by the lookup
            // below.
            if (nationalityCode == 0 || nationalityCode > 255)
            {
                return string.Empty;
            }

            // Example: 100 passes the range check, is not a key, and gives "UNK"; 40 is a key and
            // goes on to the indexer.
            if (!CodeToSymbolDictionary.ContainsKey(nationalityCode))
            {
                // "UNK" differs from the empty string returned above, so a caller can tell an
                // unmapped code in range from 0 or an out-of-range code.
                return "UNK";
            }

            // The indexer cannot throw here, because the key was just checked and the table is
            // never changed after the static constructor.
            return CodeToSymbolDictionary[nationalityCode];
        }
    }
}
