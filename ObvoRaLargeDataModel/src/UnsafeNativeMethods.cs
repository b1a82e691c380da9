using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObvoRaLargeDataModel
{
  /// <summary>
  /// The finder's image work, done over the caller's pixels. Angles are in degrees and run like the
  /// chart reader's rays: angle a from (x, y) points at (x - r cos a, y - r sin a), so 0 is left of
  /// the centre and 90 above it. Ink is a pixel whose grey ((R + G + B) / 3) is below 128; pixels
  /// outside the image count as white paper.
  /// </summary>
  internal static unsafe class UnsafeNativeMethods
  {
    private const int Ink = 128;

    /// <summary>
    /// The centre mask is 348 pixels square and drawn around its pixel 174; 36 masks, one per 10 degrees.
    /// </summary>
    private const int MaskHalf = 174;

    private const int MaskAngles = 36;

    /// <summary>
    /// The chart centre (see the chartCenterMask resource): a dark hole of radius 40 and a dark bar
    /// from radius 95 to 140 pointing at the chart's rotation.
    /// </summary>
    private const int HoleSearchRadius = 64;

    private const int BarInnerRadius = 100;

    private const int BarOuterRadius = 130;

    /// <summary>
    /// The distance trace runs from 3 to 52 pixels outside the distance circle.
    /// </summary>
    private const int DistanceBandStart = 3;

    private const int DistanceBandEnd = 52;

    /// <summary>
    /// A stroke end within this many pixels of its band edge is a whole stroke's end; the trace
    /// must turn back by more than DistanceSwing pixels to end a stroke.
    /// </summary>
    private const int DistanceEdgeTolerance = 10;

    private const int DistanceSwing = 15;

    public static ImagePatternFinder* ImagePatternFinder_Create(int width, int height, IntPtr pixels)
    {
      var finder = (ImagePatternFinder*)Marshal.AllocHGlobal(sizeof(ImagePatternFinder));
      finder->Width = width;
      finder->Height = height;
      finder->Pixels = pixels;
      return finder;
    }

    /// <summary>
    /// Nothing to release: the pixels belong to the caller.
    /// </summary>
    public static void ImagePatternFinder_Destroy(ImagePatternFinder* finder)
    {
    }

    /// <summary>
    /// Frees an object from ImagePatternFinder_Create; the size is the native object's and is not needed.
    /// </summary>
    public static void Delete(void* pointer, uint size)
    {
      Marshal.FreeHGlobal((IntPtr)pointer);
    }

    private static int Grey(ImagePatternFinder* f, int x, int y)
    {
      if (x < 0 || y < 0 || x >= f->Width || y >= f->Height)
        return 255;
      byte* p = (byte*)f->Pixels + ((long)y * f->Width + x) * 4;
      return (p[0] + p[1] + p[2]) / 3;
    }

    private static int Grey(ImagePatternFinder* f, double x, double y, double radius, double angle)
    {
      angle *= Math.PI / 180;
      return Grey(f, (int)Math.Round(x - radius * Math.Cos(angle)), (int)Math.Round(y - radius * Math.Sin(angle)));
    }

    /// <summary>
    /// 3x3 median of each colour channel, in place; the border pixels stay as they are.
    /// </summary>
    public static void ImagePatternFinder_MedianFilter(ImagePatternFinder* f)
    {
      int stride = f->Width * 4;
      var source = new byte[stride * f->Height];
      Marshal.Copy(f->Pixels, source, 0, source.Length);
      byte* target = (byte*)f->Pixels;
      var window = new byte[9];
      for (int y = 1; y < f->Height - 1; y++)
        for (int x = 1; x < f->Width - 1; x++)
          for (int channel = 0; channel < 3; channel++)
          {
            int n = 0;
            for (int dy = -1; dy <= 1; dy++)
              for (int dx = -1; dx <= 1; dx++)
              {
                byte value = source[(y + dy) * stride + (x + dx) * 4 + channel];
                int i = n++;
                for (; i > 0 && window[i - 1] > value; i--)
                  window[i] = window[i - 1];
                window[i] = value;
              }
            target[y * stride + x * 4 + channel] = window[4];
          }
    }

    /// <summary>
    /// Matches the 36 scaled masks (masksSize[angle] points of (X, Y, grey) each, masksSize[36]
    /// points apart) over the image cut into scale x scale cells, for every cell from (left, top) up
    /// to (right, bottom), and gives the best cell and its angle. Cells are laid so that the mask
    /// centre falls inside the found cell, i.e. the full-size centre lies in the scale x scale
    /// pixels from the cell times scale.
    /// </summary>
    public static List<PatternMatch> FindPatternInScalledImage(ImagePatternFinder* f, int scale, int left, int top, int right, int bottom, IntPtr masks, IntPtr masksSize)
    {
      int offset = MaskHalf % scale - scale / 2, width = f->Width / scale + 1, height = f->Height / scale + 1;
      var cells = new int[width * height];
      for (int cellY = 0; cellY < height; cellY++)
        for (int cellX = 0; cellX < width; cellX++)
        {
          int sum = 0;
          for (int y = 0; y < scale; y++)
            for (int x = 0; x < scale; x++)
              sum += Grey(f, cellX * scale - offset + x, cellY * scale - offset + y);
          cells[cellY * width + cellX] = sum / (scale * scale);
        }

      int* size = (int*)masksSize;
      var best = new PatternMatch { error = long.MaxValue };
      for (int angle = 0; angle < MaskAngles; angle++)
      {
        int* mask = (int*)masks + angle * size[MaskAngles] * 3;
        for (int centerY = Math.Max(top, 0); centerY < Math.Min(bottom, height); centerY++)
          for (int centerX = Math.Max(left, 0); centerX < Math.Min(right, width); centerX++)
          {
            long error = 0;
            for (int i = 0; i < size[angle] * 3; i += 3)
            {
              int x = centerX + mask[i], y = centerY + mask[i + 1];
              error += Math.Abs(mask[i + 2] - (x < 0 || y < 0 || x >= width || y >= height ? 255 : cells[y * width + x]));
            }
            // Masks of other angles have other point counts, so errors are compared per point.
            error = error * size[MaskAngles] / Math.Max(size[angle], 1);
            if (error < best.error)
              best = new PatternMatch { centerX = centerX, centerY = centerY, angle = angle * 360f / MaskAngles, error = error };
          }
      }
      return best.error == long.MaxValue ? new List<PatternMatch>() : new List<PatternMatch> { best };
    }

    /// <summary>
    /// Matches the full-size mask (maskPoints points of (X, Y, grey)) with its centre on every pixel
    /// from (left, top) to (right, bottom), both included.
    /// </summary>
    public static PatternMatch FindPatternInImage(ImagePatternFinder* f, int left, int top, int right, int bottom, IntPtr mask, int maskPoints)
    {
      int* points = (int*)mask;
      var best = new PatternMatch { error = long.MaxValue };
      for (int centerY = top; centerY <= bottom; centerY++)
        for (int centerX = left; centerX <= right; centerX++)
        {
          long error = 0;
          for (int i = 0; i < maskPoints * 3 && error < best.error; i += 3)
            error += Math.Abs(points[i + 2] - Grey(f, centerX + points[i], centerY + points[i + 1]));
          if (error < best.error)
            best = new PatternMatch { centerX = centerX, centerY = centerY, error = error };
        }
      return best;
    }

    /// <summary>
    /// The chart's rotation: the angle of the centre bar, searched 20 degrees either side of the
    /// approximate angle around the centre of the hole, which is found first because the given
    /// centre can be a scale cell off.
    /// </summary>
    public static float FindImageRotation(ImagePatternFinder* f, int centerX, int centerY, float approximateAngle)
    {
      double sumX = 0, sumY = 0, sumAngle = 0;
      int count = 0;
      for (int y = -HoleSearchRadius; y <= HoleSearchRadius; y++)
        for (int x = -HoleSearchRadius; x <= HoleSearchRadius; x++)
          if (x * x + y * y <= HoleSearchRadius * HoleSearchRadius && Grey(f, centerX + x, centerY + y) < Ink)
          {
            sumX += x;
            sumY += y;
            count++;
          }
      double holeX = centerX + (count > 0 ? sumX / count : 0), holeY = centerY + (count > 0 ? sumY / count : 0);
      count = 0;
      for (double angle = approximateAngle - 20; angle <= approximateAngle + 20; angle += 0.25)
        for (int radius = BarInnerRadius; radius <= BarOuterRadius; radius += 2)
          if (Grey(f, holeX, holeY, radius, angle) < Ink)
          {
            sumAngle += angle;
            count++;
          }
      return count > 0 ? (float)(sumAngle / count) : approximateAngle;
    }

    /// <summary>
    /// The distance circle: around the centre (give or take 2 pixels), the ring outside the centre
    /// field that is inked at most of 720 points; of equal rings the outermost, and only rings that
    /// leave room for the distance band inside the image.
    /// </summary>
    public static Circle FindCircle(ImagePatternFinder* f, int centerX, int centerY)
    {
      var best = new Circle();
      int bestScore = -1;
      for (int dy = -2; dy <= 2; dy++)
        for (int dx = -2; dx <= 2; dx++)
        {
          int x = centerX + dx, y = centerY + dy;
          int maxRadius = Math.Min(Math.Min(x, y), Math.Min(f->Width - x, f->Height - y)) - DistanceBandEnd - 1;
          for (int radius = MaskHalf; radius <= maxRadius; radius++)
          {
            int score = 0;
            for (int i = 0; i < 720; i++)
              if (Grey(f, x, y, radius, i * 0.5) < Ink)
                score++;
            if (score > bestScore || score == bestScore && radius > best.radius)
            {
              bestScore = score;
              best = new Circle { centerX = x, centerY = y, radius = radius };
            }
          }
        }
      return best;
    }

    /// <summary>
    /// Follows the distance trace (its radius in the band, every 1/16 degree from angle 0) and cuts
    /// it into strokes where it turns back; each stroke becomes a line from its inner to its outer end.
    /// </summary>
    public static List<DistanceLine> FindDistanceLines(ImagePatternFinder* f, int centerX, int centerY, int radius)
    {
      int inner = radius + DistanceBandStart, outer = radius + DistanceBandEnd, direction = 0;
      var turns = new List<KeyValuePair<double, double>>();
      var extreme = new KeyValuePair<double, double>();
      double trace = double.NaN;
      for (int step = 0; step < 360 * 16; step++)
      {
        double angle = step / 16.0, value = double.NaN;
        for (int r = inner, runStart = -1; r <= outer + 1; r++)
          if (r <= outer && Grey(f, centerX, centerY, r, angle) < Ink)
          {
            if (runStart < 0)
              runStart = r;
          }
          else if (runStart >= 0)
          {
            // Of the ink runs on this ray, the one nearest the trace so far continues it.
            double middle = (runStart + r - 1) / 2.0;
            if (double.IsNaN(value) || Math.Abs(middle - trace) < Math.Abs(value - trace))
              value = middle;
            runStart = -1;
          }
        if (double.IsNaN(value))
          continue;
        var point = new KeyValuePair<double, double>(angle, value);
        if (turns.Count == 0 || direction == 0 && Math.Abs(value - trace) > DistanceSwing)
        {
          // The first turn is where the trace starts, or starts again after a jump, e.g. where the
          // end of the day meets its start.
          turns.Clear();
          turns.Add(point);
          extreme = point;
        }
        else if (direction == 0)
        {
          // Until the trace first moves, the first turn follows it, so it lies where the stroke begins.
          if (Math.Abs(point.Value - extreme.Value) <= 2)
            turns[0] = point;
          else if (Math.Abs(point.Value - extreme.Value) > DistanceSwing)
          {
            direction = Math.Sign(point.Value - extreme.Value);
            extreme = point;
          }
        }
        // A turn is kept where the trace first reaches it, not where the pen stood after it.
        else if ((point.Value - extreme.Value) * direction > 2)
          extreme = point;
        else if ((extreme.Value - point.Value) * direction > DistanceSwing)
        {
          turns.Add(extreme);
          direction = -direction;
          extreme = point;
        }
        trace = value;
      }
      if (direction != 0)
        turns.Add(extreme);

      var lines = new List<DistanceLine>();
      for (int i = 1; i < turns.Count; i++)
      {
        var start = turns[i - 1].Value < turns[i].Value ? turns[i - 1] : turns[i];
        var end = turns[i - 1].Value < turns[i].Value ? turns[i] : turns[i - 1];
        lines.Add(new DistanceLine
        {
          startX = (int)Math.Round(centerX - start.Value * Math.Cos(start.Key * Math.PI / 180)),
          startY = (int)Math.Round(centerY - start.Value * Math.Sin(start.Key * Math.PI / 180)),
          endX = (int)Math.Round(centerX - end.Value * Math.Cos(end.Key * Math.PI / 180)),
          endY = (int)Math.Round(centerY - end.Value * Math.Sin(end.Key * Math.PI / 180)),
          isStartPointInCircle = start.Value <= inner + DistanceEdgeTolerance,
          isEndPointInCircle = end.Value >= outer - DistanceEdgeTolerance
        });
      }
      return lines;
    }
  }
}
