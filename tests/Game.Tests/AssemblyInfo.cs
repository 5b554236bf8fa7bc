using Xunit;

// The tests share the engine stand-in's statics (the scene, Driver.Instance, PlayerPrefs, Application.platform).
[assembly: CollectionBehavior(DisableTestParallelization = true)]
