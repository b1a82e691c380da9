/*
 * Plain holder pairing an integer dot size with a floating-point radius, with no validation.
 */
namespace ObvoRa.DataModel.TachographChartImport
{
    public class DistanceCircle
    {
        public int DotsSize
        {
            get;
            set;
        }

        public double Radius
        {
            get;
            set;
        }
    }
}
