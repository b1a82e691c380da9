/*
 * Checks what the bootstrapper asks the engine to do. MainWindowViewModel plans and applies by
 * itself for silent and embedded runs. ProgressViewModel applies after planning, edits each
 * package's requested state, maps cache and execute progress onto one bar, and answers the engine
 * with Cancel once cancelled. The engine records each request as a string in Calls, such as "Plan
 * Install" or "Quit 0", so tests compare the whole sequence. Installers.New resets the static
 * flags that both view models read, and the shared "Installer" collection keeps these classes from
 * running in parallel over that static state.
 */
using System;
using Microsoft.Tools.WindowsInstallerXml.Bootstrapper;
using ObvoRa.Installer.BA;
using ObvoRa.Installer.BA.ViewModels;
using Xunit;

namespace ObvoRa.Tests.Installer
{
    internal static class Installers
    {
        /// <summary>
        /// The wizard's state is static, so each test starts from a fresh bootstrapper and cleared flags.
        /// </summary>
        public static ObvoRaBa New()
        {
            MainWindowViewModel.OperationType = OperationType.Install;
            MainWindowViewModel.IsStandaloneSqlDetected = false;
            MainWindowViewModel.IsStandaloneSqlUpgradeDetected = false;
            MainWindowViewModel.IsStandaloneSqlInstalled = false;
            // Null means the EWI question has no answer yet; the PlanningSkipsPackages rows treat
            // null, true and false as three distinct cases.
            ProgressViewModel.IsEwiSystem = null;
            return new ObvoRaBa();
        }
    }

    /// <summary>
    /// The plan and apply calls each action makes, and the progress page's planning rules and bar.
    /// </summary>
    [Collection("Installer")]
    public class PlanTests
    {
        private readonly ObvoRaBa _ba = Installers.New();

        [Fact]
        public void SilentInstallPlansAndAppliesInstall()
        {
            _ba.IsSilentInstall = true;
            new MainWindowViewModel(_ba);
            _ba.Engine.Raise(new DetectPackageCompleteEventArgs { PackageId = MainWindowViewModel.ObvoRaPackage, State = PackageState.Absent });
            _ba.Engine.Raise(new DetectCompleteEventArgs());
            _ba.Engine.Raise(new PlanCompleteEventArgs());

            Assert.Equal(new[] { "Plan Install", "Apply" }, _ba.Engine.Calls);
        }

        [Fact]
        public void EmbeddedUninstallOfOldBundleRunsToTheEnd()
        {
            // The run plans Uninstall from the command's action, applies after PlanComplete and
            // quits with code 0 after ApplyComplete. ContentPage stays null throughout.
            _ba.Command = new Command { Display = Display.Embedded, Action = LaunchAction.Uninstall };
            var main = new MainWindowViewModel(_ba);
            _ba.Engine.Raise(new DetectPackageCompleteEventArgs { PackageId = MainWindowViewModel.ObvoRaPackage, State = PackageState.Present });
            _ba.Engine.Raise(new DetectRelatedBundleEventArgs { Operation = RelatedOperation.MajorUpgrade });
            _ba.Engine.Raise(new PlanCompleteEventArgs());
            _ba.Engine.Raise(new ApplyCompleteEventArgs());

            Assert.Null(main.ContentPage);
            Assert.Equal(new[] { "Plan Uninstall", "Apply", "Quit 0" }, _ba.Engine.Calls);
        }

        [Fact]
        public void ProgressPageAppliesOnlyAfterSuccessfulPlan()
        {
            new ProgressViewModel(_ba);
            // Status 0 is a successful plan result, so Apply follows at once.
            _ba.Engine.Raise(new PlanCompleteEventArgs { Status = 0 });

            Assert.Equal(new[] { "Apply" }, _ba.Engine.Calls);
        }

        /// <summary>
        /// Each row plans one package under an operation and an EWI answer, and gives the state the
        /// handler leaves in the event. For example, StandaloneSQLServer is requested Present under
        /// both Install and Update, but only Update turns it to None. ServiceMsiId is removed only
        /// on Uninstall; on Repair its Absent request becomes None.
        /// </summary>
        [Theory]
        [InlineData(OperationType.Update, null, "StandaloneSQLServer", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Install, null, "StandaloneSQLServer", RequestState.Present, RequestState.Present)]
        [InlineData(OperationType.Repair, null, "NetFx461Web", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Uninstall, null, "ObvoRaUpdaterOldVersionMsiId", RequestState.Absent, RequestState.None)]
        [InlineData(OperationType.Repair, null, "ServiceMsiId", RequestState.Absent, RequestState.None)]
        [InlineData(OperationType.Uninstall, null, "ServiceMsiId", RequestState.Absent, RequestState.Absent)]
        [InlineData(OperationType.Install, true, "ObvoRaUpdaterMsiId", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Install, true, "EwiSystemUpdaterMsiId", RequestState.Present, RequestState.Present)]
        [InlineData(OperationType.Install, null, "EwiSystemUpdaterMsiId", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Install, true, "ObvoRaMsiId_x64", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Install, false, "ObvoRaMsiEwiSystemId", RequestState.Present, RequestState.None)]
        [InlineData(OperationType.Uninstall, true, "ObvoRaMsiId", RequestState.Absent, RequestState.Absent)]
        public void PlanningSkipsPackages(OperationType operation, bool? ewi, string id, RequestState requested, RequestState expected)
        {
            MainWindowViewModel.OperationType = operation;
            ProgressViewModel.IsEwiSystem = ewi;
            new ProgressViewModel(_ba);
            var e = new PlanPackageBeginEventArgs { PackageId = id, State = requested };
            // The handler edits the raised event object in place, so its State after Raise is the
            // request Burn will plan.
            _ba.Engine.Raise(e);

            Assert.Equal(expected, e.State);
        }

        [Fact]
        public void UpdateKeepsOnlyTheSystemsBitness()
        {
            MainWindowViewModel.OperationType = OperationType.Update;
            new ProgressViewModel(_ba);
            var x86 = new PlanPackageBeginEventArgs { PackageId = "ObvoRaMsiId", State = RequestState.Present };
            var x64 = new PlanPackageBeginEventArgs { PackageId = "ObvoRaMsiId_x64", State = RequestState.Present };
            _ba.Engine.Raise(x86);
            _ba.Engine.Raise(x64);

            // On a 64-bit system the x86 package becomes None and the x64 one stays Present; a
            // 32-bit system gets the reverse.
            Assert.Equal(Environment.Is64BitOperatingSystem ? RequestState.None : RequestState.Present, x86.State);
            Assert.Equal(Environment.Is64BitOperatingSystem ? RequestState.Present : RequestState.None, x64.State);
        }

        [Fact]
        public void BarSharesCacheAndEachPlannedPackage()
        {
            var progress = new ProgressViewModel(_ba);
            // After PlanBegin, each package planned to Install takes an equal share of the bar
            // left after the cache's share. NetFx461Web, planned with None, takes no share.
            _ba.Engine.Raise(new PlanBeginEventArgs());
            foreach (var id in new[] { "ObvoRaMsiId_x64", "ServiceMsiId", "ObvoRaUpdaterMsiId" })
            {
                _ba.Engine.Raise(new PlanPackageCompleteEventArgs { PackageId = id, Execute = ActionState.Install });
            }
            _ba.Engine.Raise(new PlanPackageCompleteEventArgs { PackageId = "NetFx461Web", Execute = ActionState.None });

            _ba.Engine.Raise(new CacheAcquireProgressEventArgs { OverallPercentage = 60 });
            // Cache fills the first quarter of the bar: 60% of 25 is 15.
            Assert.Equal(15, progress.Progress);
            _ba.Engine.Raise(new CacheCompleteEventArgs());
            _ba.Engine.Raise(new ExecuteProgressEventArgs { PackageId = "ObvoRaMsiId_x64", OverallPercentage = 50 });
            // Once cache completes, the bar stands at 25, and each of the three installing
            // packages owns 25 of the remaining 75. Halfway through the first package gives 25 +
            // 12.5, truncated to 37.
            Assert.Equal(37, progress.Progress);
            _ba.Engine.Raise(new ExecutePackageCompleteEventArgs { PackageId = "ServiceMsiId" });
            // Completing ServiceMsiId, the second planned package, brings the bar to 25 plus two
            // whole shares, which is 75.
            Assert.Equal(75, progress.Progress);
        }

        [Fact]
        public void CancelAnswersTheEngineWithCancel()
        {
            var progress = new ProgressViewModel(_ba);
            var before = new ExecuteMsiMessageEventArgs();
            _ba.Engine.Raise(before);
            // Cancelling leaves answers already given alone: the MSI message raised before it kept
            // Ok, and the next progress event is answered with Cancel.
            progress.CancelCommand.Execute(null);
            var after = new ProgressEventArgs { OverallPercentage = 10 };
            _ba.Engine.Raise(after);

            Assert.Equal(Result.Ok, before.Result);
            Assert.Equal(Result.Cancel, after.Result);
        }
    }
}
