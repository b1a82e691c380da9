/*
 * Loads 36 greyscale mask images of 348 by 348 bytes from an embedded resource and turns them into
 * lists of non-transparent points placed relative to the mask's middle. The constructor
 * downsamples every mask by 16 and packs the results into one flat int buffer of (X, Y, Value)
 * triples, using the largest point count as the stride between masks. A second array gives each
 * mask's real point count, so readers can skip the zero padding. Full-resolution masks are built
 * on request for a single angle index.
 */
using System;
using System.Collections.Generic;
using ObvoRa.DataModel.Properties;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartCenterMask
    {
        private const int MaskWidth = 348;

        private const int MaskHeight = 348;

        private const byte TransparentColor = 128;

        private const int Step = 10;

        /// <summary>
        /// Indexed as [angle index, row, column]; the block copy fills it in row-major order, so
        /// each image's rows come one after another.
        /// </summary>
        private readonly byte[,,] _masks = new byte[36, MaskHeight, MaskWidth];

        private int[] _scaledMasks;

        /// <summary>
        /// Entries 0 to 35 hold each mask's point count at scale 16; entry 36 holds the largest of
        /// them, which is the per-mask stride in triples of the flat buffer.
        /// </summary>
        private int[] _scaledMasksSize = new int[37];

        public TachographChartCenterMask()
        {
            LoadMasks();
            int maxSize = 0;
            List<List<ChartCenterMaskPoint>> scaledMasks = new List<List<ChartCenterMaskPoint>>();
            for (int angle = 0; angle < 36; angle++)
            {
                List<ChartCenterMaskPoint> scaledMask = ScaleMask(16, angle);
                if (scaledMask.Count > maxSize)
                {
                    maxSize = scaledMask.Count;
                }
                _scaledMasksSize[angle] = scaledMask.Count;
                scaledMasks.Add(scaledMask);
            }
            _scaledMasksSize[36] = maxSize;
            // At scale 16 each mask has at most 21 by 21 = 441 blocks, so the stride is at most
            // 441 triples; slots past a mask's own count stay zero.
            _scaledMasks = new int[36*maxSize*3];
            for (int i = 0; i < 36; i++)
            {
                for (int j = 0; j < scaledMasks[i].Count; j++)
                {
                    _scaledMasks[i*maxSize*3 + j*3] = scaledMasks[i][j].X;
                    _scaledMasks[i*maxSize*3 + j*3 + 1] = scaledMasks[i][j].Y;
                    _scaledMasks[i*maxSize*3 + j*3 + 2] = scaledMasks[i][j].Value;
                }
            }
        }

        /// <summary>
        /// Returns the buffer built once in the constructor at scale 16; mask i starts at i *
        /// stride * 3, where the stride is the last entry of GetScaledMaskSize.
        /// </summary>
        public int[] GetScaledMask(int scale)
        {
            return _scaledMasks;
        }

        public int[] GetScaledMaskSize()
        {
            return _scaledMasksSize;
        }

        public List<ChartCenterMaskPoint> GetMaskForAngle(int angle)
        {
            return ScaleMask(1, angle);
        }

        /// <summary>
        /// Unlike the packed buffer, this array has no padding: its length is exactly three times
        /// the number of non-transparent pixels for that angle index.
        /// </summary>
        public int[] GetMaskArrayForAngle(int angle)
        {
            List<ChartCenterMaskPoint> mask = ScaleMask(1, angle);
            int index = 0;
            int[] result = new int[mask.Count * 3];
            foreach (ChartCenterMaskPoint point in mask)
            {
                result[index++] = point.X;
                result[index++] = point.Y;
                result[index++] = point.Value;
            }
            return result;
        }

        private void LoadMasks()
        {
            // Copies 36 * 348 * 348 = 4,359,744 bytes, so the resource must be at least that long
            // or the copy throws.
            Buffer.BlockCopy(Resources.chartCenterMask, 0, _masks, 0, 36*MaskWidth*MaskHeight);
        }

        /// <summary>
        /// Averages the non-transparent source pixels in each scale-by-scale block and emits one
        /// point per block; a block where every pixel is transparent yields no point. The outer
        /// variable y walks columns (the last array index) and x walks rows, so a point's X is a
        /// column offset and its Y a row offset.
        /// </summary>
        private List<ChartCenterMaskPoint> ScaleMask(int scale, int angleIndex)
        {
            List<ChartCenterMaskPoint> scaledMask = new List<ChartCenterMaskPoint>();
            int scaledMaskWidth = MaskWidth / scale;
            int scaledMaskHeight = MaskHeight / scale;
            int midX = scaledMaskWidth / 2;
            int midY = scaledMaskHeight / 2;
            for (int y = 0; y < scaledMaskWidth; y++)
            {
                for (int x = 0; x < scaledMaskHeight; x++)
                {
                    int value = 0;
                    int count = 0;
                    for (int scaleX = 0; scaleX < scale; scaleX++)
                    {
                        for (int scaleY = 0; scaleY < scale; scaleY++)
                        {
                            // A pixel equal to the transparent value of 128 is neither summed nor
                            // counted, so it cannot pull the block average toward grey.
                            if (y * scale + scaleX < MaskWidth && x * scale + scaleY < MaskHeight && _masks[angleIndex, x * scale + scaleY, y*scale + scaleX] != TransparentColor)
                            {
                                value += _masks[angleIndex, x * scale + scaleY, y * scale + scaleX];
                                count++;
                            }
                        }
                    }
                    if (count != 0)
                    {
                        // Integer division truncates, e.g. pixels 100 and 101 average to 100.
                        // Offsets are centred: at scale 1 midX is 174, so X runs from -174 to 173;
                        // at scale 16 midX is 10, so X runs from -10 to 10.
                        scaledMask.Add(new ChartCenterMaskPoint {Value = (byte) (value/count), X = y - midX, Y = x - midY});
                    }
                }
            }
            return scaledMask;
        }
    }
}
