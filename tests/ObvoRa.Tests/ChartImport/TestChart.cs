using System;
using System.Drawing;
using System.Linq;

namespace ObvoRa.Tests.ChartImport
{
    /// <summary>
    /// Draws a scanned chart: white paper, the centre (hole, bar pointing at the rotation, ring) as
    /// chartCenterMask has it, the activity trace (line width tells the activity) and the distance
    /// circle with the distance trace, one 5 km stroke every StrokeMinutes while driving. Minute m of
    /// the day lies at angle m / 4 degrees, 0 left of the centre, turning clockwise.
    /// </summary>
    internal static class TestChart
    {
        public const int Center = 700, ActivityRadius = 330, DistanceCircleRadius = 450, StrokeInner = 456, StrokeOuter = 500, StrokeMinutes = 5;

        public const int Rest = 4, Availability = 11, Work = 18, Driving = 30;

        public static PointF At(double angle, double radius, float centerX = Center, float centerY = Center)
        {
            angle *= Math.PI / 180;
            return new PointF((float)(centerX - radius * Math.Cos(angle)), (float)(centerY - radius * Math.Sin(angle)));
        }

        /// <summary>
        /// periods: (first minute, minute after the last, line width); rest is drawn under them all day.
        /// </summary>
        public static Bitmap Draw(float rotation, params Tuple<int, int, int>[] periods)
        {
            var bitmap = new Bitmap(2 * Center, 2 * Center);
            using (var g = Graphics.FromImage(bitmap))
            {
                g.Clear(Color.White);
                g.FillEllipse(Brushes.Black, Center - 40, Center - 40, 80, 80);
                g.DrawEllipse(new Pen(Color.Black, 8), Center - 154, Center - 154, 308, 308);
                PointF near = At(rotation, 95), far = At(rotation, 140);
                g.FillPolygon(Brushes.Black, new[] { At(rotation + 90, 12, near.X, near.Y), At(rotation - 90, 12, near.X, near.Y), At(rotation - 90, 12, far.X, far.Y), At(rotation + 90, 12, far.X, far.Y) });
                DrawArc(g, 0, 1440, Rest, ActivityRadius);
                foreach (var period in periods)
                    DrawArc(g, period.Item1, period.Item2, period.Item3, ActivityRadius);
                DrawArc(g, 0, 1440, 2, DistanceCircleRadius);

                double driven = 0;
                var trace = Enumerable.Range(0, 1440 * 4 + 1).Select(i =>
                {
                    if (periods.Any(p => p.Item3 == Driving && p.Item1 * 4 < i && i <= p.Item2 * 4))
                        driven += 0.25;
                    double stroke = driven / StrokeMinutes % 2;
                    return At(i / 16.0, StrokeInner + (StrokeOuter - StrokeInner) * (stroke <= 1 ? stroke : 2 - stroke));
                }).ToArray();
                g.DrawLines(new Pen(Color.Black, 3), trace);
            }
            return bitmap;
        }

        private static void DrawArc(Graphics g, int from, int to, int width, int radius)
        {
            g.DrawArc(new Pen(Color.Black, width), Center - radius, Center - radius, 2 * radius, 2 * radius, from / 4f + 180, (to - from) / 4f);
        }
    }
}
