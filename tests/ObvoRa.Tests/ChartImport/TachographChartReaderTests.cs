using System;
using System.Linq;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRa.DataModel.TachographChartImport;
using Xunit;

namespace ObvoRa.Tests.ChartImport
{
    public class TachographChartReaderTests
    {
        [Fact]
        public void ImportsDrawnChartIntoActivitiesAndDistance()
        {
            using (var image = TestChart.Draw(0, ImagePatternFinderWrapperTests.Day))
            {
                var reader = new TachographChartReader(image);
                var center = reader.FindChartCenter().OrderBy(x => x.Error).First();
                Assert.InRange(center.CenterX, TestChart.Center - 2, TestChart.Center + 2);
                Assert.InRange(center.CenterY, TestChart.Center - 2, TestChart.Center + 2);
                Assert.True(center.Angle < 1 || center.Angle > 359, "angle " + center.Angle);

                var chart = new TachographChart(TestChart.Center, null);
                reader.ReadChart(center.CenterX, center.CenterY, 300, 360, chart);
                var expected = new[]
                {
                    Tuple.Create(360, 390, DriverActivity.ActivityTypes.Work), Tuple.Create(390, 600, DriverActivity.ActivityTypes.Driving),
                    Tuple.Create(600, 645, DriverActivity.ActivityTypes.Rest), Tuple.Create(645, 780, DriverActivity.ActivityTypes.Driving),
                    Tuple.Create(780, 800, DriverActivity.ActivityTypes.Availability), Tuple.Create(800, 360, DriverActivity.ActivityTypes.Rest)
                };
                Assert.Equal(expected.Select(x => x.Item3), chart.Activities.Select(x => x.Type));
                foreach (var pair in expected.Zip(chart.Activities, (e, a) => new { e, a }))
                {
                    Assert.InRange((pair.a.StartTime - TachographChartActivity.MinValue).TotalMinutes, pair.e.Item1 - 2, pair.e.Item1 + 2);
                    Assert.InRange((pair.a.EndTime - TachographChartActivity.MinValue).TotalMinutes, pair.e.Item2 - 2, pair.e.Item2 + 2);
                }

                reader.ReadDistance(center.CenterX, center.CenterY, chart);
                var marks = reader.GetPointsOnDriving(TestChart.Center, chart, chart.DistanceCircleStartPointsRadius, chart.DistanceStartPoints.ToList())
                    .Concat(reader.GetPointsOnDriving(TestChart.Center, chart, chart.DistanceCircleEndPointsRadius, chart.DistanceEndPoints.ToList()))
                    .OrderBy(x => x.GetDistancePointTime(TestChart.Center)).ToList();
                // As TachographChart.RefreshDistanceFromChart counts: 5 km for each start mark next to an end mark.
                Assert.Equal(345, 5 * marks.Zip(marks.Skip(1), (a, b) => a.IsStart != b.IsStart).Count(x => x));
            }
        }
    }
}
