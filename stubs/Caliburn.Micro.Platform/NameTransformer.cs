// Stand-in for Caliburn.Micro's NameTransformer: regex rules that turn a view model's type name into view type names.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Caliburn.Micro
{
    public class NameTransformer
    {
        private readonly List<Tuple<Regex, string, Regex>> _rules = new List<Tuple<Regex, string, Regex>>();

        /// <summary>
        /// A rule applies to names that match globalFilterPattern (when given) and replacePattern.
        /// </summary>
        public void AddRule(string replacePattern, string replaceValue, string globalFilterPattern = null)
        {
            _rules.Add(Tuple.Create(new Regex(replacePattern), replaceValue, globalFilterPattern == null ? null : new Regex(globalFilterPattern)));
        }

        /// <summary>
        /// Names from the rules added last come first.
        /// </summary>
        public IEnumerable<string> Transform(string source)
        {
            return Enumerable.Reverse(_rules)
                .Where(r => (r.Item3 == null || r.Item3.IsMatch(source)) && r.Item1.IsMatch(source))
                .Select(r => r.Item1.Replace(source, r.Item2));
        }
    }
}
