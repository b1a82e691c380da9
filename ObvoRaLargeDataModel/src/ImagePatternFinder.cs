using System;

namespace ObvoRaLargeDataModel
{
  /// <summary>
  /// The finder object the wrapper holds in unmanaged memory: the image size and the caller's
  /// pixels, 32bpp ARGB as Bitmap.LockBits gives them (B, G, R, A; stride width * 4). The pixels
  /// stay the caller's; the median filter writes into them.
  /// </summary>
  internal struct ImagePatternFinder
  {
    public int Width;
    public int Height;
    public IntPtr Pixels;
  }

  /// <summary>
  /// A found pattern centre; angle (degrees) and error (sum of grey differences, lower is better).
  /// </summary>
  public struct PatternMatch
  {
    public int centerX;
    public int centerY;
    public float angle;
    public long error;
  }

  public struct Circle
  {
    public int centerX;
    public int centerY;
    public int radius;
  }

  /// <summary>
  /// One stroke of the distance trace, from its inner end (start) to its outer end; a flag is set
  /// when that end reaches its edge of the distance band, so the stroke is a whole 5 km one.
  /// </summary>
  public struct DistanceLine
  {
    public int startX;
    public int startY;
    public int endX;
    public int endY;
    public bool isStartPointInCircle;
    public bool isEndPointInCircle;
  }
}
