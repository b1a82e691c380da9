/*
 * Holds an optional percentage with a text, both set by the constructor and writable afterwards.
 */
namespace ObvoRa.DataModel.Models.CardReading
{
    public class SavingInfo
    {
        public int? Percentage { get; set; }

        public string Text { get; set; }

        public SavingInfo(int? percentage, string text)
        {
            Percentage = percentage;
            Text = text;
        }
    }
}
