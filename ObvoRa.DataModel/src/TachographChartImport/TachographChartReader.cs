/*
 * Reads a scanned round tachograph chart through a native pattern finder. FindChartCenter finds
 * candidate chart centers on a downscaled copy, then refines each one's rotation and position at
 * full resolution. ReadChart samples the trace along one ray per minute around a given center,
 * turns the widest dark run on each ray into an activity type, and stores the timeline on the
 * chart. ReadDistance locates the distance circle and its line endpoints. GetPointsOnDriving then
 * needs both the Activities written by ReadChart and the circle center written by ReadDistance.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Runtime.InteropServices;
using Caliburn.Micro;
using ObvoRa.DataAccess;
using ObvoRa.DataModel.Containers.DriverActivity;
using ObvoRaLargeDataModel;

namespace ObvoRa.DataModel.TachographChartImport
{
	public class TachographChartReader
	{
		/// <summary>
		/// Supplies both the downscaled mask for the coarse center search and the full-size mask
		/// used for refinement.
		/// </summary>
		private readonly TachographChartCenterMask _chartCenterMask;
		/// <summary>
		/// One sample per minute of a day, so the full 2π turn of the chart is split into steps of
		/// about 0.00436 rad.
		/// </summary>
		private const int MinutesToRead = 24*60;
		/// <summary>
		/// Every method copies this into a new Bitmap, so the median filter in ReadChart changes
		/// only that copy.
		/// </summary>
		private readonly Image _chart;

		public TachographChartReader( Image chart )
		{
			_chart = chart;
			_chartCenterMask = new TachographChartCenterMask();
		}

		public List<CenterPoint> FindChartCenter()
		{
			using ( var bitmap = new Bitmap( _chart ) )
			{
				// Forcing 32bpp ARGB gives the native code four bytes per pixel whatever the
				// source format.
				var bitmapData = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb );
				int scale = 16;
				// The coarse search runs at 1/16 scale and skips a 300-pixel margin: the rectangle
				// starts at 300/16 = 18 scaled pixels, with width and height of (size - 300)/16.
				List<CenterPoint> patterns = FindInSmallerImage( bitmap.Width, bitmap.Height, scale, bitmapData.Scan0, new Rectangle( 300 / scale, 300 / scale, ( bitmap.Width - 300 ) / scale, ( bitmap.Height - 300 ) / scale ) );
				var maskArray = _chartCenterMask.GetMaskArrayForAngle( 0 );
				// Pinning keeps the mask at a fixed address while native code reads it through
				// ptrDpn.
				GCHandle publicPinnedArray = GCHandle.Alloc( maskArray, GCHandleType.Pinned );
				IntPtr ptrDpn = publicPinnedArray.AddrOfPinnedObject();
				foreach ( var centerPoint in patterns )
				{
					// The bits stay locked until the loop ends, so the wrapper reads locked memory.
					var imageWrap = new ImagePatternFinderWrapper( bitmap.Width, bitmap.Height, bitmapData.Scan0 );
					// Coarse hits are in scaled units, so a hit at (40, 55) becomes (640, 880),
					// the corner of the 16-pixel cell the refinement searches.
					centerPoint.CenterX *= scale;
					centerPoint.CenterY *= scale;
					centerPoint.Angle = imageWrap.FindImageRotation( centerPoint.CenterX, centerPoint.CenterY, centerPoint.Angle );

					// A rotation of -15 becomes 345.
					if ( centerPoint.Angle < 0 )
						centerPoint.Angle += 360;

					var patternCenter = imageWrap.FindPatternInImage( centerPoint.CenterX, centerPoint.CenterY, centerPoint.CenterX + scale, centerPoint.CenterY + scale, ptrDpn, maskArray.Length / 3 );
					centerPoint.CenterX = patternCenter.centerX;
					centerPoint.CenterY = patternCenter.centerY;
					centerPoint.Error = patternCenter.error;
				}
				// The pin and the lock must both last until the last native call in the loop, or
				// the wrapper would read memory that can move or is no longer locked.
				publicPinnedArray.Free();
				bitmap.UnlockBits( bitmapData );

				return patterns;
			}
		}

		/// <summary>
		/// Pins the scaled mask and its size, runs the downscaled search inside searchArea, and
		/// copies each native result into a CenterPoint whose coordinates stay in scaled units for
		/// the caller to multiply back.
		/// </summary>
		private List<CenterPoint> FindInSmallerImage(int width, int height, int scale, IntPtr chartArray, Rectangle searchArea)
		{
			var patternArray = _chartCenterMask.GetScaledMask( scale );
			var maskSize = _chartCenterMask.GetScaledMaskSize();
			GCHandle publicPinnedArray = GCHandle.Alloc( patternArray, GCHandleType.Pinned );
			IntPtr ptrDpn = publicPinnedArray.AddrOfPinnedObject();
			GCHandle size = GCHandle.Alloc( maskSize, GCHandleType.Pinned );
			IntPtr sizePtr = size.AddrOfPinnedObject();
			var imageWrap = new ImagePatternFinderWrapper( width, height, chartArray );
			var patternCenterPoints = imageWrap.FindPatternInScalledImage( scale, searchArea.Left, searchArea.Top, searchArea.Width, searchArea.Height, ptrDpn, sizePtr );
			publicPinnedArray.Free();
			size.Free();

			return patternCenterPoints.Select( x => new CenterPoint
			{
				CenterX = x.centerX,
				CenterY = x.centerY,
				Angle = x.angle,
				Error = x.error
			} ).ToList();
		}

		/// <summary>
		/// [startRadius, endRadius) is the band searched outward in one-pixel steps from the
		/// center; a sample outside the image makes GetPixel throw.
		/// </summary>
		public void ReadChart( double centerX, double centerY, double startRadius, double endRadius, TachographChart tachographChart )
		{
			var minutes = new Dictionary<int, int>();
			const double progress = 0; // [0 .. 2 * Math.PI]
			double progressStep = 2 * Math.PI / MinutesToRead;

			using ( var bitmap = new Bitmap( _chart ) )
			{
				var bitmapData = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb );
				var imgPattern = new ImagePatternFinderWrapper( bitmap.Width, bitmap.Height, bitmapData.Scan0 );
				// The filter runs in place on the locked copy, and the bits are unlocked first
				// because GetPixel below cannot read a locked bitmap.
				imgPattern.MedianFilter();
				bitmap.UnlockBits( bitmapData );

				double i = progress;
				// The loop is inclusive and takes 1441 samples. Minute 1440 lies at 2π, the same
				// ray as minute 0, and only closes the last activity below.
				for ( var minute = 0; minute <= MinutesToRead; minute++ )
				{
					int startFillIndex = 0;
					int maxFillIndex = 0;
					bool needComponentSplit = false;
					// Finds the longest dark run along the ray and allows single-pixel gaps. A
					// single light pixel keeps the count, but a second one in a row resets it. So
					// dark, dark, light, dark gives 3, and dark, dark, light, light, dark gives 2.
					for ( double radius = startRadius; radius < endRadius; radius += 1 )
					{
						if ( IsPixelSet( centerX, centerY, radius, i, progressStep, bitmap ) )
						{
							startFillIndex++;
							if ( startFillIndex > maxFillIndex )
							{
								maxFillIndex = startFillIndex;
							}
							needComponentSplit = true;
						}
						else
						{
							if ( startFillIndex > maxFillIndex )
							{
								maxFillIndex = startFillIndex;
							}
							if ( !needComponentSplit )
							{
								startFillIndex = 0;
							}
							needComponentSplit = false;
						}
					}
					minutes[ minute ] = maxFillIndex;
					i += progressStep;
				}
			}

			var activities = new BindableCollection<TachographChartActivity>();
			DriverActivity.ActivityTypes newActivityType = DriverActivity.ActivityTypes.NoData;
			DateTime sTime = TachographChartActivity.MinValue;
			DateTime eTime = TachographChartActivity.MinValue;
			// Times start at TachographChartActivity.MinValue, and NoData is only the initial
			// state, so the first minute never closes an activity. Types Rest, Rest, Rest, Driving
			// yield Rest from +0 to +3 min, then Driving starts at +3 min.
			for ( int minute = 0; minute <= MinutesToRead; minute++ )
			{
				DriverActivity.ActivityTypes type = GetActivityType( minutes[ minute ] );
				if ( newActivityType != type && newActivityType != DriverActivity.ActivityTypes.NoData
					|| minute == MinutesToRead )
				{
					activities.Add( new TachographChartActivity( sTime, eTime, newActivityType, tachographChart, TimeSpan.Zero ) );

					newActivityType = type;
					sTime = eTime;
					eTime = eTime.Add( new TimeSpan( 0, 1, 0 ) );
				}
				else
				{
					newActivityType = type;
					eTime = eTime.Add( new TimeSpan( 0, 1, 0 ) );
				}
			}
			// Short blips are folded into the following long block before MergeSameTypes runs.
			MergeShortActivitiesBeforeLargeBlock( activities );
			activities.MergeSameTypes( true );

			tachographChart.Activities = activities;
		}

		public void ReadDistance( double centerX, double centerY, TachographChart tachographChart)
		{
			using ( var bitmap = new Bitmap( _chart ) )
			{
				var bitmapData = bitmap.LockBits( new Rectangle( 0, 0, bitmap.Width, bitmap.Height ), ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb );
				var imagePattern = new ImagePatternFinderWrapper( bitmap.Width, bitmap.Height, bitmapData.Scan0 );
				var circle = imagePattern.FindCircle( (int) centerX, (int) centerY );
				var lines = imagePattern.FindDistanceLines( circle.centerX, circle.centerY, circle.radius );
				bitmap.UnlockBits( bitmapData );
			
				tachographChart.DistanceCircleCenterX = circle.centerX;
				tachographChart.DistanceCircleCenterY = circle.centerY;
				// The endpoint band runs from 3 to 52 pixels outside the found circle; for radius
				// 200 that is 203 to 252.
				tachographChart.DistanceCircleStartPointsRadius = circle.radius + 3;
				tachographChart.DistanceCircleEndPointsRadius = circle.radius + 30 + 22;
				// Each list takes only the lines whose own end lies inside the circle, so the two
				// lists can differ in length.
				tachographChart.DistanceStartPoints = new BindableCollection<TachographChartDistance>( lines.Where( x => x.isStartPointInCircle ).Select( x => new TachographChartDistance { IsStart = true, PositionX = x.startX, PositionY = x.startY } ).ToList() );
				tachographChart.DistanceEndPoints = new BindableCollection<TachographChartDistance>( lines.Where( x => x.isEndPointInCircle ).Select( x => new TachographChartDistance { PositionX = x.endX, PositionY = x.endY } ).ToList() );
			}
		}

		/// <summary>
		/// Moves each kept point in place onto the distanceRadius circle around the stored distance
		/// circle center, then merges near-duplicates.
		/// </summary>
		public List<TachographChartDistance> GetPointsOnDriving( int radius, TachographChart tachographChart, int distanceRadius, List<TachographChartDistance> pointsToProcess )
		{
			var drivingActivities = tachographChart.Activities.Where( x => x.Type == DriverActivity.ActivityTypes.Driving ).ToList();
			var drivingPoints = new List<TachographChartDistance>();

			foreach ( var point in pointsToProcess )
			{
				var minutes = GetMinutesBaseOnPoint( point.PositionX, point.PositionY, radius );
				if ( IsDriving( minutes, drivingActivities ) )
				{
					FitPointToRadius( point, distanceRadius, tachographChart.DistanceCircleCenterX, tachographChart.DistanceCircleCenterY );
					drivingPoints.Add( point );
				}
			}
			return GetDistinctDistancePoints( drivingPoints, radius );
		}

		/// <summary>
		/// Averages each point, in minute order, into the kept one when they are at most 3 minutes
		/// apart. The gap is measured from the already averaged position. So minutes 100, 102 and
		/// 110 give a point near 101 and a separate one at 110; empty input gives an empty list.
		/// </summary>
		private List<TachographChartDistance> GetDistinctDistancePoints( List<TachographChartDistance> points, int radius )
		{
			var ret = new List<TachographChartDistance>();
			TachographChartDistance lastDistance = null;

			foreach ( var point in points.OrderBy( x => GetMinutesBaseOnPoint( x.PositionX, x.PositionY, radius ) ) )
			{
				if ( lastDistance == null )
				{
					lastDistance = point;
					continue;
				}

				var minute = GetMinutesBaseOnPoint( lastDistance.PositionX, lastDistance.PositionY, radius );
				if ( GetMinutesBaseOnPoint( point.PositionX, point.PositionY, radius ) - minute <= 3 )
				{
					lastDistance.PositionX = (lastDistance.PositionX + point.PositionX) / 2;
					lastDistance.PositionY = (lastDistance.PositionY + point.PositionY) / 2;
				}
				else
				{
					ret.Add( lastDistance );
					lastDistance = point;
				}
			}
			if ( lastDistance != null )
				ret.Add( lastDistance );

			return ret;
		}

		/// <summary>
		/// Keeps the direction from the center and sets the distance to radius. With center (100,
		/// 100), point (130, 140) and radius 10, the result is (106, 108).
		/// </summary>
		private void FitPointToRadius( TachographChartDistance point, int radius, int centerX, int centerY )
		{
			var xx2 = point.PositionX - centerX;
			var yy2 = point.PositionY - centerY;
			var angle = Math.Atan2( yy2, xx2 );

			point.PositionX = radius * Math.Cos( angle ) + centerX;
			point.PositionY = radius * Math.Sin( angle ) + centerY;
		}

		/// <summary>
		/// A minute counts as driving if any driving activity Contains it or the time three minutes
		/// before or after.
		/// </summary>
		private bool IsDriving( int minute, List<TachographChartActivity> drivingActivities )
		{
			var time = TachographChartActivity.MinValue + TimeSpan.FromMinutes( minute );
			foreach ( var driving in drivingActivities )
			{
				if ( driving.Contains( time ) || driving.Contains( time.AddMinutes( 3 ) ) || driving.Contains( time.AddMinutes( -3 ) ) )
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Measures the angle around (radius, radius) with the same orientation as ReadChart. A
		/// point to the left maps to 1440 (minute 0's ray), one to the right to 720, and one
		/// straight above to 360.
		/// </summary>
		private int GetMinutesBaseOnPoint( double x, double y, double radius )
		{
			var xx2 = x - radius;
			var yy2 = y - radius;
			var angle = Math.Atan2( yy2, xx2 );

			return (int) Math.Round( ( angle * ( 180 / Math.PI ) + 180 ) * ( MinutesToRead ) / 360d, MidpointRounding.AwayFromZero );
		}

		/// <summary>
		/// Any of three dark pixels (brightness below 0.5) sets the ray: the one on the ray and
		/// those half a step either side, covering a full minute of arc.
		/// </summary>
		private bool IsPixelSet( double centerX, double centerY, double position, double readingAngle, double angleStep, Bitmap bitmap )
		{
			if ( bitmap.GetPixel( (int) ( centerX - position * Math.Cos( readingAngle ) ), (int) ( centerY - position * Math.Sin( readingAngle ) ) ).GetBrightness() < 0.5
				|| bitmap.GetPixel( (int) ( centerX - position * Math.Cos( readingAngle - angleStep / 2 ) ), (int) ( centerY - position * Math.Sin( readingAngle - angleStep / 2 ) ) ).GetBrightness() < 0.5
				|| bitmap.GetPixel( (int) ( centerX - position * Math.Cos( readingAngle + angleStep / 2 ) ), (int) ( centerY - position * Math.Sin( readingAngle + angleStep / 2 ) ) ).GetBrightness() < 0.5 )
				return true;
			return false;
		}

		/// <summary>
		/// Removes activities of one minute or less before a longer block and moves that block's
		/// start back. Driving from +5 min preceded by Work and Rest of 1 min each then starts at
		/// +3 min. The index stays put after a removal, and the last activity is never folded.
		/// </summary>
		private void MergeShortActivitiesBeforeLargeBlock( IList<TachographChartActivity> activities )
		{
			int i = 0;
			while ( i < activities.Count - 1 )
			{
				if ( activities[ i ].Duration > new TimeSpan( 0, 1, 0 ) )
				{
					i++;
				}
				else if ( activities[ i + 1 ].Duration > new TimeSpan( 0, 1, 0 ) )
				{
					var act = activities[ i + 1 ];
					activities.RemoveAt( i );
					act.ForceNewStartTime( act.StartTime.Add( new TimeSpan( 0, -1, 0 ) ) );
				}
					// Dwie z 1 minuta, potem >1 minuta
				else if ( activities.Count > i + 2 && activities[ i + 1 ].Duration == new TimeSpan( 0, 1, 0 ) && activities[ i + 2 ].Duration > new TimeSpan( 0, 1, 0 ) )
				{
					var act = activities[ i + 2 ];
					activities.RemoveAt( i );
					activities.RemoveAt( i );
					act.ForceNewStartTime( act.StartTime.Add( new TimeSpan( 0, -2, 0 ) ) );
				}
				else
				{
					i++;
				}
			}
		}

		/// <summary>
		/// Trace width 0 to 8 pixels is Rest, 9 to 14 Availability, 15 to 22 Work, and anything
		/// wider is Driving; for example 10 gives Availability.
		/// </summary>
		private DriverActivity.ActivityTypes GetActivityType( int activitySize )
		{
			if ( activitySize <= 8 )
				return DriverActivity.ActivityTypes.Rest;
			if ( activitySize <= 14 )
				return DriverActivity.ActivityTypes.Availability;
			if ( activitySize <= 22 )
				return DriverActivity.ActivityTypes.Work;
			return DriverActivity.ActivityTypes.Driving;
		}
	}
}
