/*
 * Collects a numeric result and a list of errors, and renders both as text. ToString starts with
 * the result line and appends each error's "Field: Message" on its own line, so Result -1 with one
 * error gives two lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObvoRa.IntegrationDataModel.Model
{
    public class OperationResult
    {
        public OperationResult()
        {
            // Starting with an empty list lets callers add errors and call ToString without a null
            // check; assigning Errors = null later makes Aggregate throw.
            Errors = new List<OperationError>();
        }

        public long Result { get; set; }
        public List<OperationError> Errors { get; set; }

        public override string ToString()
        {
            var baseString = $"Rezultat operacji: {Result}";

            return Errors.Aggregate(baseString,
                (current, error) => current + Environment.NewLine + error);
        }
    }
}
