/*
 * Spells integers out as words taken from localized resource strings, following Polish rules for
 * the form of the thousand, million and higher group words. ConvertToText splits the number into
 * three-digit groups starting from the lowest and looks each digit up in the static word tables.
 * It then picks one of three conjugation forms for each group and joins the groups highest first.
 * ConvertCurrencyToText and ConvertPennyToText use a similar three-way rule to pick the unit word
 * that follows an amount. The tables are static, so they are read from Resources once, when the
 * class is first used.
 */
using ObvoRa.Localization.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Media.Converters;

namespace ObvoRa.DataModel.Converters
{
    public class NumberToTextConverter
    {
        /// <summary>
        /// Indexed by a units digit; entry 0 is empty, so a zero digit adds no word.
        /// </summary>
        protected static string[] Singles =
        {
        "",
       Resources.One,
        Resources.Two,
        Resources.Three,
        Resources.Four,
        Resources.Five,
        Resources.Six,
        Resources.Seven,
        Resources.Eight,
        Resources.Nine,
    };

        /// <summary>
        /// Index n gives the word for 10 + n; entry 0 is the empty word, used whenever the group
        /// holds no teen.
        /// </summary>
        protected static string[] Teens =
        {
        "",
        Resources.Eleven,
        Resources.Twelve,
        Resources.Thirteen,
        Resources.Fourteen,
        Resources.Fifteen,
        Resources.Sixteen,
        Resources.Seventeen,
        Resources.Eighteen,
        Resources.Nineteen,
    };

        /// <summary>
        /// Indexed by the tens digit; entry 1 is the word for ten and is used only for an exact 10,
        /// since 11–19 go through Teens.
        /// </summary>
        protected static string[] Tens =
        {
        "",
        Resources.Ten,
        Resources.Twenty,
        Resources.Thirty,
        Resources.Forty,
        Resources.Fifty,
        Resources.Sixty,
        Resources.Seventy,
        Resources.Eighty,
        Resources.Ninety,
    };

        /// <summary>
        /// Indexed by the hundreds digit of a group.
        /// </summary>
        protected static string[] Hundreds =
        {
        "",
        Resources.OneHundred,
        Resources.TwoHundred,
        Resources.ThreeHundred,
        Resources.FourHundred,
        Resources.FiveHundred,
        Resources.SixHundred,
        Resources.SevenHundred,
        Resources.EightHundred,
        Resources.NineHundred,
    };

        /// <summary>
        /// Rows are group levels (0 for units, 1 for thousands, up to 5) and columns are the three
        /// forms chosen by conjugationTypeIndex. Row 0 is empty, so the lowest group gets no group
        /// word. With six rows, ConvertToText handles magnitudes below 10^18.
        /// </summary>
        protected static string[,] Conjugations =
        {
        { "", "", "" },
        { Resources.Thousands, Resources.ThousandsVer2, Resources.ThousandsVer3 },
        { Resources.Million, Resources.MillionVer2, Resources.MillionVer3 },
        { Resources.Billion, Resources.BillionVer2, Resources.BillionVer3 },
        { Resources.Trillion, Resources.TrillionVer2, Resources.TrillionVer3 },
        { Resources.Billiards ,Resources.BilliardsVer2,Resources.BilliardsVer3 },
    };
        /// <summary>
        /// Returns the first form only for exactly 1, the second form when the last digit is 2–4
        /// and the tens digit is not 1, and the third form otherwise. For example, 1 gives Zloty,
        /// 22 gives ZlotyVer2, and 12, 21 and 0 give ZlotyVer3.
        /// </summary>
        static public string ConvertCurrencyToText(long number)
        {
            if (number == 1)
            {
                return Resources.Zloty;
            }
            long j = (number % 10);
            if (number / 10 % 10 != 1)
                if (j == 2 || j == 3 | j == 4)
                {
                    return Resources.ZlotyVer2;
                }

            return Resources.ZlotyVer3;

        }

        /// <summary>
        /// Uses the same rule as ConvertCurrencyToText with the cent forms: 3 gives CentVer2 and 13
        /// gives CentVer3.
        /// </summary>
        static public string ConvertPennyToText(long number)
        {
            if (number == 1)
            {
                return Resources.Cent;
            }

            long j = (number % 10);
            if (number / 10 % 10 != 1)
                if (j == 2 || j == 3 | j == 4)
                {
                    return Resources.CentVer2;
                }

            return Resources.CentVer3;

        }

        /// <summary>
        /// Walks the three-digit groups from the lowest, so conjugationIndex equals the group
        /// level. For 1215, the first group 215 gives hundreds 2 and the teen 15 with no group
        /// word. The second group, 1, takes form 0 of the thousands row and drops its units word.
        /// After the reversal the words read thousand, two hundred, fifteen.
        /// </summary>
        static public string ConvertToText(long number)
        {
            StringBuilder strBuilder = new StringBuilder();

            //Check if number is zero
            if (number == 0)
                return Resources.Zero;

            //Process negative part
            if (number < 0)
            {
                strBuilder.Append(Resources.Minus + " ");
                number = -number;
            }

            long notSingleDigit = 0;
            long lowestTwoDigits = 0;
            long unitsDigit = 0;
            long teensDigit = 0;
            long conjugationIndex = 0;
            long conjugationTypeIndex = 0;

            List<string> strGroups = new List<string>();

            while (number != 0)
            {
                //Get specific digits from which we will make the group
                notSingleDigit = number % 1000 / 100;
                // Despite the names, notSingleDigit holds the hundreds digit and lowestTwoDigits
                // holds the tens digit of the current group.
                lowestTwoDigits = number % 100 / 10;
                unitsDigit = number % 10;

                //Get teen text and cut that part from string
                if (lowestTwoDigits == 1 && unitsDigit > 0)
                {
                    // Moving the units digit into teensDigit and zeroing the tens and units keeps
                    // 11–19 from also emitting a tens word and a units word; an exact 10 is left
                    // alone.
                    teensDigit = unitsDigit;
                    lowestTwoDigits = 0;
                    unitsDigit = 0;
                }
                else
                {
                    teensDigit = 0;
                }

                //The ugliest part of code - depending on group order and rules of Polish language, make a conjugation
                if (unitsDigit == 1 && notSingleDigit + lowestTwoDigits + teensDigit == 0)
                {
                    // Form 0 applies only when the whole group equals 1.
                    conjugationTypeIndex = 0;
                }
                else if (unitsDigit >= 2 && unitsDigit <= 4)
                {
                    // Reached for units 2–4 together with any hundreds or tens, such as 22 or 104,
                    // but never for 12–14, because the teen step zeroed their units digit.
                    conjugationTypeIndex = 1;
                }
                else
                {
                    // Covers 0, 5–9, the teens, and groups such as 21 or 101 that end in 1 without
                    // being exactly 1.
                    conjugationTypeIndex = 2;
                }

                //Add group to list if only it consists any digit
                if (notSingleDigit + lowestTwoDigits + teensDigit + unitsDigit > 0)
                {
                    //Cut unnecessary "одна" when the conjugation is "тисяча"
                    if (unitsDigit == 1 && conjugationTypeIndex == 0 && !string.IsNullOrWhiteSpace(Conjugations[conjugationIndex, conjugationTypeIndex]))
                    {
                        // Only the thousands row and higher have non-empty words, so a lone 1 in
                        // the lowest group still prints its units word.
                        unitsDigit = 0;
                    }

                    // Empty table entries leave runs of spaces here; the Regex.Replace at the end
                    // collapses them.
                    strGroups.Add(String.Format(" {0} {1} {2} {3} {4}",
                        Hundreds[notSingleDigit],
                        Tens[lowestTwoDigits],
                        Teens[teensDigit],
                        Singles[unitsDigit],
                        Conjugations[conjugationIndex, conjugationTypeIndex]));
                }
                // Advanced even for an all-zero group, so 1000000 skips the empty thousands group
                // and still lands on the million row.
                conjugationIndex++;
                number /= 1000;
            }

            //Form final string - do iteration from the last element
            strGroups.Reverse();
            // Groups were collected lowest first; after the reversal they are appended highest
            // first, following any minus word.
            strGroups.ForEach(s => strBuilder.Append(s));

            //Delete unecessary whitespaces
            return Regex.Replace(strBuilder.ToString(), @"\s+", " ").Trim();
        }
    }
}
