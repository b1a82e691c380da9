// Stand-in for WiX BootstrapperCore's engine event arguments, with the members the application reads or answers.
using System;

namespace Microsoft.Tools.WindowsInstallerXml.Bootstrapper
{
    /// <summary>
    /// Every property here has a public setter so that a host can fill it in. In BootstrapperCore
    /// most are read-only, and only answers such as Result, or a planned package State, can be set.
    /// </summary>
    public class ResultEventArgs : EventArgs { public Result Result { get; set; } }

    public class StatusEventArgs : EventArgs { public int Status { get; set; } }

    public class DetectRelatedMsiPackageEventArgs : EventArgs
    {
        public string PackageId { get; set; }
        public RelatedOperation Operation { get; set; }
    }

    public class DetectPackageCompleteEventArgs : EventArgs
    {
        public string PackageId { get; set; }
        public PackageState State { get; set; }
    }

    public class DetectRelatedBundleEventArgs : EventArgs { public RelatedOperation Operation { get; set; } }

    public class DetectCompleteEventArgs : EventArgs { }

    public class PlanBeginEventArgs : EventArgs { }

    public class PlanPackageBeginEventArgs : EventArgs
    {
        public string PackageId { get; set; }
        public RequestState State { get; set; }
    }

    public class PlanPackageCompleteEventArgs : EventArgs
    {
        public string PackageId { get; set; }
        public ActionState Execute { get; set; }
    }

    public class PlanCompleteEventArgs : StatusEventArgs { }

    public class ApplyCompleteEventArgs : StatusEventArgs { }

    public class ExecuteMsiMessageEventArgs : ResultEventArgs { }

    public class ExecuteProgressEventArgs : ResultEventArgs
    {
        public string PackageId { get; set; }
        public int OverallPercentage { get; set; }
    }

    public class ExecutePackageCompleteEventArgs : EventArgs { public string PackageId { get; set; } }

    public class ProgressEventArgs : ResultEventArgs { public int OverallPercentage { get; set; } }

    public class CacheAcquireProgressEventArgs : ResultEventArgs { public int OverallPercentage { get; set; } }

    public class CacheCompleteEventArgs : EventArgs { }

    public class ErrorEventArgs : ResultEventArgs
    {
        public int ErrorCode { get; set; }
        public string ErrorMessage { get; set; }
        public int UIHint { get; set; }
    }
}
