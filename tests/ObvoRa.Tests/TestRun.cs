using Xunit;

// The tests share process-wide state (the administration database named in App.config, UnityContainerHelper.Container),
// so they run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
