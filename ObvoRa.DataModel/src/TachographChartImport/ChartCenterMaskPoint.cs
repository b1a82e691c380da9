/*
 * A plain data holder pairing a byte value with integer X and Y coordinates.
 */
namespace ObvoRa.DataModel.TachographChartImport
{
    public class ChartCenterMaskPoint
    {
        public byte Value { get; set; }

        public int X { get; set; }
        public int Y { get; set; }
    }
}
