using System;

namespace ObvoRa.TALBEZOFileReader.FileStructure.Structures.Collections
{
    /// <summary>
    /// Helpers for the card's cyclic activity buffer.
    /// </summary>
    public static class CyclicBuffer
    {
        /// <summary>
        /// Distance from the oldest record to the start of the newest one, counted around the end of
        /// the buffer; e.g. oldest 90, newest 10, length 100 gives 20.
        /// </summary>
        public static int GetCyclicBufferRealLength(int pointerOldest, int pointerNewest, int bufferLength)
        {
            return pointerNewest >= pointerOldest
                ? pointerNewest - pointerOldest
                : bufferLength - pointerOldest + pointerNewest;
        }

        /// <summary>
        /// Returns a copy rotated so that the byte at startOffset comes first.
        /// </summary>
        public static byte[] ConvertToLinera(byte[] data, int startOffset)
        {
            var linear = new byte[data.Length];
            if (data.Length == 0)
            {
                return linear;
            }
            startOffset %= data.Length;
            Array.Copy(data, startOffset, linear, 0, data.Length - startOffset);
            Array.Copy(data, 0, linear, data.Length - startOffset, startOffset);
            return linear;
        }
    }
}
