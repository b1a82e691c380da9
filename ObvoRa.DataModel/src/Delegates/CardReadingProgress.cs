/*
 * Callback signature for card-reading progress, giving total bytes, bytes already read and
 * details.
 */
using SCReader.Structures;

namespace ObvoRa.DataModel.Delegates
{
    public delegate void CardReadingProgress(int totalBytesToRead, int alreadyReadBytes, DetailedReadProgressInfo details);
}
