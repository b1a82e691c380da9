/*
 * Holds a center position, an angle and an error value as plain settable properties; nothing here
 * computes, validates or links them.
 */
namespace ObvoRa.DataModel.TachographChartImport
{
    public class CenterPoint
    {
        public int CenterX
        {
            get;
            set;
        }

        public int CenterY
        {
            get;
            set;
        }

        public float Angle
        {
            get;
            set;
        }

        public long Error
        {
            get;
            set;
        }
    }
}
