/*
 * Tests ImagePatternFinderWrapper on bitmaps drawn by TestChart. WithFinder locks the pixels and
 * gives the finder the locked buffer, then unlocks them. Day is shared with
 * TachographChartReaderTests.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using ObvoRaLargeDataModel;
using Xunit;

namespace ObvoRa.Tests.ChartImport
{
    public class ImagePatternFinderWrapperTests
    {
        /// <summary>
        /// 06:00 work, 06:30 driving, 10:00 rest, 10:45 driving, 13:00 availability, 13:20 rest:
        /// 345 minutes of driving, 69 strokes of 5 km.
        /// </summary>
        internal static readonly Tuple<int, int, int>[] Day =
        {
            Tuple.Create(360, 390, TestChart.Work), Tuple.Create(390, 600, TestChart.Driving),
            Tuple.Create(645, 780, TestChart.Driving), Tuple.Create(780, 800, TestChart.Availability)
        };

        /// <summary>
        /// The finder works directly on the locked 32-bit ARGB buffer at Scan0 and is disposed
        /// before UnlockBits. Changes such as MedianFilter's therefore end up in the bitmap.
        /// </summary>
        private static void WithFinder(Bitmap bitmap, Action<ImagePatternFinderWrapper> action)
        {
            var data = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            using (var finder = new ImagePatternFinderWrapper(bitmap.Width, bitmap.Height, data.Scan0))
                action(finder);
            bitmap.UnlockBits(data);
        }

        [Fact]
        public void FindsDistanceCircleAndItsWholeStrokes()
        {
            using (var chart = TestChart.Draw(0, Day))
                WithFinder(chart, finder =>
                {
                    // The search starts a couple of pixels from the drawn centre at 700,700, and
                    // the found centre must lie within one pixel of it.
                    var circle = finder.FindCircle(702, 699);
                    Assert.InRange(circle.centerX, 699, 701);
                    Assert.InRange(circle.centerY, 699, 701);
                    Assert.InRange(circle.radius, TestChart.DistanceCircleRadius - 1, TestChart.DistanceCircleRadius + 3);
                    var lines = finder.FindDistanceLines(circle.centerX, circle.centerY, circle.radius);
                    // Driving runs 390 to 600 and 645 to 780, which is 210 + 135 = 345 minutes; at
                    // one stroke per 5 minutes that gives 69. Only strokes with both ends on the
                    // circle count.
                    Assert.Equal(69, lines.Count(x => x.isStartPointInCircle && x.isEndPointInCircle));
                });
        }

        [Fact]
        public void FindsRotationAroundTheHole()
        {
            // The chart is drawn turned by 33 degrees, and the result must lie within half a
            // degree of that.
            using (var chart = TestChart.Draw(33, Day))
                WithFinder(chart, finder => Assert.InRange(finder.FindImageRotation(712, 690, 30), 32.5f, 33.5f));
        }

        [Fact]
        public void MedianFilterRemovesSpecksAndKeepsLines()
        {
            using (var bitmap = new Bitmap(20, 20))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    g.FillRectangle(Brushes.Black, 10, 0, 3, 20);
                }
                // A one-pixel speck sits beside a 3-pixel-wide bar at x 10 to 12. The filter must
                // clear the speck and keep the bar's middle column.
                bitmap.SetPixel(5, 5, Color.Black);
                WithFinder(bitmap, finder => finder.MedianFilter());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
                Assert.Equal(Color.Black.ToArgb(), bitmap.GetPixel(11, 10).ToArgb());
            }
        }
    }
}
