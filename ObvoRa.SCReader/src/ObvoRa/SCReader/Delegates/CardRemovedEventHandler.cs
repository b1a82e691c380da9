/*
 * Callback signature that receives the name of the reader whose card was removed.
 */
namespace ObvoRa.SCReader.Delegates
{
    public delegate void CardRemovedEventHandler(string readerName);
}
