/*
 * Boundary marker whose point lies on a line of length radius minus 5 drawn from the chart center
 * at (radius, radius), at an angle set by the time of day, and drawn with a red brush.
 */
using System;
using System.Windows.Media;

namespace ObvoRa.DataModel.TachographChartImport
{
    public class TachographChartEndBoundary : TachographChartBoundary
    {
        public TachographChartEndBoundary()
        {
            BoundaryTime = MinValue;
            BoundaryColor = new SolidColorBrush(Color.FromRgb(252, 0, 0));
        }

        protected override void RefreshBoundaryPoint()
        {
            var lineLength = TachographChartRadius - 5;
            // 06:00 is 360 minutes, or a quarter turn, giving dx 0 and dy 1, so the point lands at
            // (radius, 5) on the top of the chart; 00:00 lands at (5, radius) on the left.
            var dy = Math.Sin(((BoundaryTime.Hour * 60 + BoundaryTime.Minute)) * 2 * Math.PI / (24 * 60));
            var dx = Math.Cos(((BoundaryTime.Hour * 60 + BoundaryTime.Minute)) * 2 * Math.PI / (24 * 60));

            BoundaryPoint = new TachographChartPoint(-lineLength * dx + TachographChartRadius, -lineLength * dy + TachographChartRadius);
        }
    }
}
