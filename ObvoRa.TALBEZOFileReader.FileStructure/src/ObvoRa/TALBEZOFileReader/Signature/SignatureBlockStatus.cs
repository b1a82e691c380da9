using System;

namespace ObvoRa.TALBEZOFileReader.Signature {
  /// <summary>
  /// Outcome of one signed block: the file type, whether its signature holds and, for a day of
  /// vehicle activities, the day.
  /// </summary>
  public class SignatureBlockStatus {
    public Type SignatureBlockType { get; set; }
    public bool SignatureCorrect { get; set; }
    public string ActivityDateFormatted { get; set; }
  }
}
