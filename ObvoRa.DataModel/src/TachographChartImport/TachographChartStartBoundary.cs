/*
 * A start boundary whose time is the earliest chart time and whose brush is fixed.
 */
using System.Windows.Media;

namespace ObvoRa.DataModel.TachographChartImport
{
	public class TachographChartStartBoundary : TachographChartBoundary
	{
		public TachographChartStartBoundary()
		{
			BoundaryTime = MinValue;
			BoundaryColor = new SolidColorBrush( Color.FromRgb( 0, 188, 128 ) );
		}
	}
}
