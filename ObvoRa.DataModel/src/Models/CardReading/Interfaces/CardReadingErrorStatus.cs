/*
 * Outcome of a card read: no error, or a reader, card or insertion problem.
 */
namespace ObvoRa.DataModel.Models.CardReading.Interfaces
{
    public enum CardReadingErrorStatus {
        NoError,
        NoReaderIsConnected,
        NoCardInReader,
        CardReadingError,
        IncorrectCardInsertion,
    }
}
