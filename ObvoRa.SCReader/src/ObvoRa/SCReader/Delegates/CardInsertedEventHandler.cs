/*
 * Callback signature that receives the name of the reader where a card was inserted.
 */
namespace ObvoRa.SCReader.Delegates
{
    public delegate void CardInsertedEventHandler(string readerName);
}
