using System;
using System.Runtime.InteropServices;

namespace ObvoRaLargeDataModel
{
  public class ImagePatternFinderWrapper : IDisposable
  {

    unsafe ImagePatternFinder* _imagePatternFinder;

    #region IDisposable Members

    private unsafe void CleanupResources()
    {
      ImagePatternFinder* t = _imagePatternFinder;

      if (t != null)
      {
        UnsafeNativeMethods.ImagePatternFinder_Destroy(t);
        // Runs after Destroy, because the destroy call still needs the object's memory in place.
        UnsafeNativeMethods.Delete((void*)t, 12u);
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
      GC.SuppressFinalize(this);
    }
    #endregion
  }
}
