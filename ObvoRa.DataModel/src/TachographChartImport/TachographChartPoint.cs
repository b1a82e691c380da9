namespace ObvoRa.DataModel.TachographChartImport
{
    /// <summary>
    /// A position on the drawn chart, in the chart view's coordinates.
    /// </summary>
    public class TachographChartPoint
    {
        public TachographChartPoint(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; }

        public double Y { get; }
    }
}
