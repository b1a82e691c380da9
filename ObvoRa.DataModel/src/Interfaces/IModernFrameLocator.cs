/*
 * Asks whether navigation may proceed and returns the answer through a bool callback; the check
 * can optionally be skipped.
 */
using System;

namespace ObvoRa.DataModel.Interfaces
{
    public interface IModernFrameLocator
    {
        void CheckIfCanNagivateRecursive(Action<bool> navigateActionCallback, bool skipChecking = false, bool valueAfterSkipChecking = false);
    }
}
