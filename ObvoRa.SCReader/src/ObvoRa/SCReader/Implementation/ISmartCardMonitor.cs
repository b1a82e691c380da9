/*
 * Contract for a card detection loop that is started and stopped explicitly and raises events on
 * card insertion, card removal and loop delay.
 */
namespace ObvoRa.SCReader.Implementation
{
    using ObvoRa.SCReader.Delegates;

    public interface ISmartCardMonitor
    {
        event DetectingLoopDelayEvent OnDetectingLoopDelay;
        event CardInsertedEventHandler OnCardInserted;
        event CardRemovedEventHandler OnCardRemoved;

        void RunCardDetection();

        void StopCardDetection();
    }
}
