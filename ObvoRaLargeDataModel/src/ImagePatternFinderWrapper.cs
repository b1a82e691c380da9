/*
 * Holds a pointer to a native image pattern finder built over a caller's 32bpp pixel buffer. Each
 * search, circle, rotation and filter method passes that pointer and its arguments to
 * UnsafeNativeMethods. The constructor creates the pointer, and every method shares it. Dispose
 * destroys the native object, frees its memory and clears the pointer, so the methods are meant to
 * be called only between construction and Dispose.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ObvoRaLargeDataModel
{
  public class ImagePatternFinderWrapper : IDisposable
  {

    unsafe ImagePatternFinder* _imagePatternFinder;

    /// <summary>
    /// image points to width * height 32bpp ARGB pixels (Bitmap.LockBits, Format32bppArgb).
    /// </summary>
    public unsafe ImagePatternFinderWrapper(int width, int height, IntPtr image)
    {
      _imagePatternFinder = UnsafeNativeMethods.ImagePatternFinder_Create(width, height, image);
    }

    public unsafe PatternMatch FindPatternInImage(int left, int top, int right, int bottom, IntPtr mask, int maskPoints)
    {
      // The search rectangle and mask pointer are passed on unchanged, and the returned match
      // comes straight from the native call.
      return UnsafeNativeMethods.FindPatternInImage(_imagePatternFinder, left, top, right, bottom, mask, maskPoints);
    }

    public unsafe List<PatternMatch> FindPatternInScalledImage(int scale, int left, int top, int right, int bottom, IntPtr masks, IntPtr masksSize)
    {
      return UnsafeNativeMethods.FindPatternInScalledImage(_imagePatternFinder, scale, left, top, right, bottom, masks, masksSize);
    }

    public unsafe Circle FindCircle(int centerX, int centerY)
    {
      return UnsafeNativeMethods.FindCircle(_imagePatternFinder, centerX, centerY);
    }

    public unsafe List<DistanceLine> FindDistanceLines(int centerX, int centerY, int radius)
    {
      return UnsafeNativeMethods.FindDistanceLines(_imagePatternFinder, centerX, centerY, radius);
    }

    #region IDisposable Members

    private unsafe void CleanupResources()
    {
      ImagePatternFinder* t = _imagePatternFinder;

      // Clearing the pointer below makes this check fail on a second Dispose, so the native object
      // is destroyed and freed only once.
      if (t != null)
      {
        UnsafeNativeMethods.ImagePatternFinder_Destroy(t);
        // Runs after Destroy, because the destroy call still needs the object's memory in place.
        UnsafeNativeMethods.Delete((void*)t, 12u);
        _imagePatternFinder = null;
      }
    }

    public unsafe float FindImageRotation(int centerX, int centerY, float approximateAngle)
    {
      return UnsafeNativeMethods.FindImageRotation(_imagePatternFinder, centerX, centerY, approximateAngle);
    }

    public unsafe void MedianFilter()
    {
      UnsafeNativeMethods.ImagePatternFinder_MedianFilter(_imagePatternFinder);
    }

    /// <summary>
    /// With disposing false nothing is freed, so the native object is released only through
    /// Dispose().
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
      if (disposing)
      {
        CleanupResources();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Cleanup has already run with disposing true, so finalization is suppressed for this
      // object.
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
