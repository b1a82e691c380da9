/*
 * Converts a card signature verification report into SignatureInfo rows, one per signature block
 * in report order. Each row is named through the Type.Description extension, with the block's
 * activity date text appended when present; a null report yields an empty list.
 */
using System.Collections.Generic;
using ObvoRa.DataModel.Containers.CardReading;
using ObvoRa.TALBEZOFileReader.Signature;

namespace ObvoRa.DataModel.Converters.CardReading
{
    public static class VerifyReportToSignatureInfoConverter
    {
        public static List<SignatureInfo> ToSignatureInfo(this CardSignatureVerifyReport cardSignatureVerifyReport)
        {
            var returnCollection = new List<SignatureInfo>();
            if (cardSignatureVerifyReport == null)
                return returnCollection;

            foreach (var siged in cardSignatureVerifyReport.SignatureInfos)
            {
                var result = ConvertToSignatureInfo(siged);
                returnCollection.Add(result);
            }
            return returnCollection;
        }

        /// <summary>
        /// If ActivityDateFormatted is non-empty it is appended after a single space. For example,
        /// description "X" with date text "D" becomes "X D"; otherwise the bare description is
        /// kept.
        /// </summary>
        private static SignatureInfo ConvertToSignatureInfo(SignatureBlockStatus signatureBlockStatus)
        {
            SignatureInfo info = new SignatureInfo
            {
                SignatureBlockName = signatureBlockStatus.SignatureBlockType.Description(),
                SignatureCorrect = signatureBlockStatus.SignatureCorrect
            };
            if (!string.IsNullOrEmpty(signatureBlockStatus.ActivityDateFormatted))
                info.SignatureBlockName = info.SignatureBlockName + " " + signatureBlockStatus.ActivityDateFormatted;
            return info;
        }
    }
}
