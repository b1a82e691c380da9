/*
 * Stores one X/Y point of a tachograph chart's distance trace, with a start-point flag and an
 * optional link to its chart.
 */
namespace ObvoRa.DataAccess.Entities
{
    public class TachographChartDistancePointEntity
    {
        public long TachographChartDistancePointEntityId { get; set; }

        public bool IsStartPoint { get; set; }

        public double PositionX { get; set; }

        public double PositionY { get; set; }

        public long? DriverTachographChartEntityId { get; set; }

        public virtual DriverTachographChartEntity TachographChart { get; set; }
    }
}
