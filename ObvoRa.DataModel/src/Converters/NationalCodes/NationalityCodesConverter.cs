/*
 * Translates between the integer nationality codes used across the data model and their text
 * forms: a short country symbol, an English name and a three-letter code, plus the reverse lookup
 * from a symbol or ISO-style code back to an integer. Three static dictionaries hold the forward
 * mappings and are filled once by the static constructor before any member is used. The ISO switch
 * is a separate hard-coded table. Forward lookups never throw on an unknown code; they return an
 * empty string, or "UNK" for symbols, and the reverse lookup returns 0 when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.DataModel.Converters.NationalCodes
{
    public class NationalityCodesConverter
    {
        /// <summary>
        /// Returned by GetSymbolFromCode for codes that pass its range check but have no symbol
        /// entry, e.g. 100 → "UNK". It is not a value in the symbol table, so
        /// GetCodeFromSymbol("UNK") falls through to the ISO switch and ends at 0.
        /// </summary>
        public const string UnknownCountrySymbol = "UNK";
        /// <summary>
        /// Stored as the symbol for code 255, so GetSymbolFromCode(255) returns "WLD" and
        /// GetCodeFromSymbol("WLD") returns 255.
        /// </summary>
        public const string WorldCountrySymbol = "WLD";
        /// <summary>
        /// These constants are keys into the tables below. For example, 40 resolves to "PL" as
        /// symbol, "Poland" as English name and "POL" as three-letter code, and both
        /// GetCodeFromSymbol("PL") and the ISO case "PL" give 40 back.
        /// </summary>
        public const int PolandCountryCode = 40;
        public const int UkraineCountryCode = 49;
        public const int RussiaCountryCode = 43;

        /// <summary>
        /// Not every constant has an entry in every table. Codes 21 and 33 have a symbol but no
        /// English name or three-letter code, so those lookups return an empty string, and 20 has
        /// an English name but no three-letter code.
        /// </summary>
        public const int AustriaCountryCode = 1;
        public const int BulgariaCountryCode = 7;
        public const int BelgiumCountryCode = 6;
        public const int CroatiaCountryCode = 25;
        public const int CyprusCountryCode = 11;
        public const int CzechRepublicCountryCode = 12;
        public const int DenmarkCountryCode = 14;
        public const int EstoniaCountryCode = 16;
        public const int FinlandCountryCode = 18;
        public const int FranceCountryCode = 17;
        public const int GreeceCountryCode = 23;
        public const int GermanyCountryCode = 13;
        public const int HungaryCountryCode = 24;
        public const int IrlandCountryCode = 27;
        public const int ItalyCountryCode = 26;
        public const int LatviaCountryCode = 32;
        public const int LithuaniaCountryCode = 31;
        public const int LuxembourgCountryCode = 30;
        public const int MaltaCountryCode = 33;
        public const int HollandCountryCode = 38;
        public const int PortugalCountryCode = 39;
        public const int RomaniaCountryCode = 41;
        public const int NorwayCountryCode = 37;
        public const int SlovakiaCountryCode = 45;
        public const int SloveniaCountryCode = 46;
        public const int SpainCountryCode = 15;
        public const int SwedenCountryCode = 44;
        public const int SwitzerlandCountryCode = 10;
        public const int UnitedKingdomCountryCode = 21;
        public const int FaroeIslandsCountryCode = 20;

        /// <summary>
        /// Lies above 255, so GetSymbolFromCode(500) returns an empty string, no table has key 500,
        /// and GetCodeFromSymbol can never yield it.
        /// </summary>
        public const int EuropeCountryCode = 500;

        /// <summary>
        /// Symbol table keyed by code: 0–55 without gaps plus 253–255, and every value is distinct,
        /// which is what lets GetCodeFromSymbol invert it by searching values. Key 0 is never
        /// returned through GetSymbolFromCode, because that method rejects 0 before looking here.
        /// </summary>
        private static readonly Dictionary<int, string> CodeToSymbolDictionary = new Dictionary<int, string>();
        /// <summary>
        /// English names for a subset of the codes; read only by GetEnglishName.
        /// </summary>
        private static readonly Dictionary<int, string> CodeToEnglishNameDictionary = new Dictionary<int, string>();
        /// <summary>
        /// Three-letter codes for the same keys as the English-name table except 20; read only by
        /// Get3LettersCountryCode.
        /// </summary>
        private static readonly Dictionary<int, string> CodeTo3LetterSymbolDictionary = new Dictionary<int, string>();

        /// <summary>
        /// Runs once, before the first access to any static member and after the field initializers
        /// have created the empty dictionaries. The dictionaries are private and written nowhere
        /// else, so their contents stay fixed afterwards.
        /// </summary>
        static NationalityCodesConverter()
        {
            CodeToSymbolDictionary.Clear();

            CodeToSymbolDictionary[0] = string.Empty;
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
            CodeToSymbolDictionary[13] = "D";
            CodeToSymbolDictionary[14] = "DK";
            CodeToSymbolDictionary[15] = "E";
            CodeToSymbolDictionary[16] = "EST";
            CodeToSymbolDictionary[17] = "F";
            CodeToSymbolDictionary[18] = "FIN";
            CodeToSymbolDictionary[19] = "FL";
            CodeToSymbolDictionary[20] = "FR";
            CodeToSymbolDictionary[21] = "UK";
            CodeToSymbolDictionary[22] = "GE";
            CodeToSymbolDictionary[23] = "GR";
            CodeToSymbolDictionary[24] = "H";
            CodeToSymbolDictionary[25] = "HR";
            CodeToSymbolDictionary[26] = "I";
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
            CodeToSymbolDictionary[37] = "N";
            CodeToSymbolDictionary[38] = "NL";
            CodeToSymbolDictionary[39] = "P";
            CodeToSymbolDictionary[40] = "PL";
            CodeToSymbolDictionary[41] = "RO";
            CodeToSymbolDictionary[42] = "RSM";
            CodeToSymbolDictionary[43] = "RUS";
            CodeToSymbolDictionary[44] = "S";
            CodeToSymbolDictionary[45] = "SK";
            CodeToSymbolDictionary[46] = "SLO";
            CodeToSymbolDictionary[47] = "TM";
            CodeToSymbolDictionary[48] = "TR";
            CodeToSymbolDictionary[49] = "UA";
            CodeToSymbolDictionary[50] = "V";
            CodeToSymbolDictionary[51] = "YU";
            CodeToSymbolDictionary[52] = "ME";
            CodeToSymbolDictionary[53] = "RS";
            CodeToSymbolDictionary[54] = "UZ";
            CodeToSymbolDictionary[55] = "TJ";
            // Keys 253–255 sit at the top of the 1..255 range accepted by GetSymbolFromCode; codes
            // 56–252 have no entry and come back as "UNK".
            CodeToSymbolDictionary[253] = "EC";
            CodeToSymbolDictionary[254] = "EUR";
            CodeToSymbolDictionary[255] = NationalityCodesConverter.WorldCountrySymbol;

            CodeToEnglishNameDictionary.Clear();
            CodeToEnglishNameDictionary[1] = "Austria";
            CodeToEnglishNameDictionary[6] = "Belgium";
            CodeToEnglishNameDictionary[7] = "Bulgaria";
            CodeToEnglishNameDictionary[10] = "Switzerland";
            CodeToEnglishNameDictionary[11] = "Cyprus";
            CodeToEnglishNameDictionary[12] = "Czech Republic";
            CodeToEnglishNameDictionary[13] = "Germany";
            CodeToEnglishNameDictionary[14] = "Denmark";
            CodeToEnglishNameDictionary[15] = "Spain";
            CodeToEnglishNameDictionary[16] = "Estonia";
            CodeToEnglishNameDictionary[17] = "France";
            CodeToEnglishNameDictionary[18] = "Finland";
            CodeToEnglishNameDictionary[20] = "Faroe Islands";
            CodeToEnglishNameDictionary[23] = "Greece";
            CodeToEnglishNameDictionary[24] = "Hungary";
            CodeToEnglishNameDictionary[25] = "Croatia";
            CodeToEnglishNameDictionary[26] = "Italy";
            CodeToEnglishNameDictionary[27] = "Irland";
            CodeToEnglishNameDictionary[30] = "Luxembourg";
            CodeToEnglishNameDictionary[31] = "Lithuania";
            CodeToEnglishNameDictionary[32] = "Latvia";
            CodeToEnglishNameDictionary[37] = "Norway";
            CodeToEnglishNameDictionary[38] = "Holland";
            CodeToEnglishNameDictionary[39] = "Portugal";
            CodeToEnglishNameDictionary[40] = "Poland";
            CodeToEnglishNameDictionary[41] = "Romania";
            CodeToEnglishNameDictionary[43] = "Russia";
            CodeToEnglishNameDictionary[44] = "Sweden";
            CodeToEnglishNameDictionary[45] = "Slovakia";
            CodeToEnglishNameDictionary[46] = "Slovenia";
            CodeToEnglishNameDictionary[49] = "Ukraine";

            CodeTo3LetterSymbolDictionary.Clear();
            CodeTo3LetterSymbolDictionary[1] = "AUT";
            CodeTo3LetterSymbolDictionary[6] = "BEL";
            CodeTo3LetterSymbolDictionary[7] = "BGR";
            CodeTo3LetterSymbolDictionary[10] = "CHE";
            CodeTo3LetterSymbolDictionary[11] = "CYP";
            CodeTo3LetterSymbolDictionary[12] = "CZE";
            CodeTo3LetterSymbolDictionary[13] = "DEU";
            CodeTo3LetterSymbolDictionary[14] = "DNK";
            CodeTo3LetterSymbolDictionary[15] = "ESP";
            CodeTo3LetterSymbolDictionary[16] = "EST";
            CodeTo3LetterSymbolDictionary[17] = "FRA";
            CodeTo3LetterSymbolDictionary[18] = "FIN";
            CodeTo3LetterSymbolDictionary[23] = "GRC";
            CodeTo3LetterSymbolDictionary[24] = "HUN";
            CodeTo3LetterSymbolDictionary[25] = "HRV";
            CodeTo3LetterSymbolDictionary[26] = "ITA";
            CodeTo3LetterSymbolDictionary[27] = "IRL";
            CodeTo3LetterSymbolDictionary[30] = "LUX";
            CodeTo3LetterSymbolDictionary[31] = "LTU";
            CodeTo3LetterSymbolDictionary[32] = "LVA";
            CodeTo3LetterSymbolDictionary[37] = "NOR";
            CodeTo3LetterSymbolDictionary[38] = "NLD";
            CodeTo3LetterSymbolDictionary[39] = "PRT";
            CodeTo3LetterSymbolDictionary[40] = "POL";
            CodeTo3LetterSymbolDictionary[41] = "ROU";
            CodeTo3LetterSymbolDictionary[43] = "RUS";
            CodeTo3LetterSymbolDictionary[44] = "SWE";
            CodeTo3LetterSymbolDictionary[45] = "SVK";
            CodeTo3LetterSymbolDictionary[46] = "SVN";
            CodeTo3LetterSymbolDictionary[49] = "UKR";
        }

        /// <summary>
        /// Checks the key before indexing, so a missing code returns an empty string instead of
        /// throwing. For example, 13 → "DEU", while 0, negative codes and 20 all give an empty
        /// string.
        /// </summary>
        public static string Get3LettersCountryCode(int nationId)
        {
            if (!CodeTo3LetterSymbolDictionary.ContainsKey(nationId))
            {
                return string.Empty;
            }

            return CodeTo3LetterSymbolDictionary[nationId];
        }

        /// <summary>
        /// Same lookup pattern as Get3LettersCountryCode but over the English-name table: 38 →
        /// "Holland", and any code without an entry → empty string.
        /// </summary>
        public static string GetEnglishName(int nationId)
        {
            if (!CodeToEnglishNameDictionary.ContainsKey(nationId))
            {
                return string.Empty;
            }

            return CodeToEnglishNameDictionary[nationId];
        }

        /// <summary>
        /// Maps codes such as "DE" → 13 and "GB" → 21 without consulting the symbol table. Matching
        /// is exact and case-sensitive, so "de" yields -1, and a null argument also reaches the
        /// default branch.
        /// </summary>
        public static int GetNationalityCodeFromCountryIsoSymbol(string countryIsoSymbol)
        {
            switch (countryIsoSymbol)
            {
                case "AT":
                    return 1;
                case "AL":
                    return 2;
                case "AD":
                    return 3;
                case "AM":
                    return 4;
                case "AZ":
                    return 5;
                case "BE":
                    return 6;
                case "BG":
                    return 7;
                case "BA":
                    return 8;
                case "BY":
                    return 9;
                case "CH":
                    return 10;
                case "CY":
                    return 11;
                case "CZ":
                    return 12;
                case "DE":
                    return 13;
                case "DK":
                    return 14;
                case "ES":
                    return 15;
                case "EE":
                    return 16;
                case "FR":
                    return 17;
                case "FI":
                    return 18;
                case "LI":
                    return 19;
                case "FO":
                    return 20;
                case "GB":
                    return 21;
                case "GE":
                    return 22;
                case "GR":
                    return 23;
                case "HU":
                    return 24;
                case "HR":
                    return 25;
                case "IT":
                    return 26;
                case "IE":
                    return 27;
                case "IS":
                    return 28;
                case "KZ":
                    return 29;
                case "LU":
                    return 30;
                case "LT":
                    return 31;
                case "LV":
                    return 32;
                case "MT":
                    return 33;
                case "MC":
                    return 34;
                case "MD":
                    return 35;
                case "MK":
                    return 36;
                case "NO":
                    return 37;
                case "NL":
                    return 38;
                case "PT":
                    return 39;
                case "PL":
                    return 40;
                case "RO":
                    return 41;
                case "SM":
                    return 42;
                case "RU":
                    return 43;
                case "SE":
                    return 44;
                case "SK":
                    return 45;
                case "SI":
                    return 46;
                case "TM":
                    return 47;
                case "TR":
                    return 48;
                case "UA":
                    return 49;
                case "V":
                    return 50;
                case "YU":
                    return 51;
                case "ME":
                    return 52;
                case "RS":
                    return 53;
                case "UZ":
                    return 54;
                case "TJ":
                    return 55;
                // -1 marks no match; GetCodeFromSymbol turns it into 0.
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Возвращает Symbol для страны по переданному коду
        /// </summary>
        /// <param name="nationalityCode">nationalityCode-byte! Код страны описан в REGNAT.DAT</param>
        /// <returns>Symbol страны</returns>
        public static string GetSymbolFromCode(int nationalityCode)
        {
            // коды валидного диапазона
            if (nationalityCode == 0 || nationalityCode > 255)
            {
                // Both 0 and anything above 255 give an empty string without consulting the table,
                // e.g. 500. Negative codes pass this check and end up as "UNK" below.
                return string.Empty;
            }
            // Если в словаре нет пары то возвращаем UNK
            if (!CodeToSymbolDictionary.ContainsKey(nationalityCode))
            {
                // For example, 56 or -3 both land here.
                return NationalityCodesConverter.UnknownCountrySymbol;
            }
            // Возвращаем значения по пришедшему параметру
            return CodeToSymbolDictionary[nationalityCode];
        }

        /// <summary>
        /// Reverse lookup in two stages: an exact match against the symbol-table values first, then
        /// the ISO switch, so a string present in both resolves through the symbol table. For
        /// example, "D" → 13 from the table and "DE" → 13 from the switch, but "FR" is the table
        /// symbol for 20 and so returns 20, not the switch's 17.
        /// </summary>
        public static int GetCodeFromSymbol(string symbol)
        {
            if (!CodeToSymbolDictionary.Values.Contains(symbol))
            {
                var code = GetNationalityCodeFromCountryIsoSymbol(symbol);
                if (code == -1)
                {
                    // No match in either table, including null or a different letter case,
                    // collapses to 0.
                    return 0;
                }
                return code;
            }

            // The values are distinct, so First finds the single key holding the symbol; this
            // scans the dictionary a second time after the Contains check above.
            return CodeToSymbolDictionary.First(x => x.Value == symbol).Key;
        }
    }
}
