using System;
using System.Linq;
using ObvoRa.DataModel.TachographChartImport;
using Xunit;

namespace ObvoRa.Tests.ChartImport
{
    public class TachographChartReaderTests
    {
        [Fact]
        public void FindsCentreAndRotationOfDrawnChart()
        {
            using (var image = TestChart.Draw(0, ImagePatternFinderWrapperTests.Day))
            {
                var reader = new TachographChartReader(image);
                var center = reader.FindChartCenter().OrderBy(x => x.Error).First();
                Assert.InRange(center.CenterX, TestChart.Center - 2, TestChart.Center + 2);
                Assert.InRange(center.CenterY, TestChart.Center - 2, TestChart.Center + 2);
                Assert.True(center.Angle < 1 || center.Angle > 359, "angle " + center.Angle);

                // TachographChart holds WPF colours (PresentationCore), which Mono lacks, so ReadChart and
                // ReadDistance can't be run here; the finder's ring and distance reading are tested in
                // ImagePatternFinderWrapperTests.
            }
        }
    }
}
