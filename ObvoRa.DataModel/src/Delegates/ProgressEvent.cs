/*
 * Callback signature for progress, given as a percentage plus descriptive text.
 */
namespace ObvoRa.DataModel.Delegates
{
    public delegate void ProgressEvent(int percent, string text);
}
