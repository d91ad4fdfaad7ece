// The engine stand-in's scene, player loop and game state are global, as in Unity: tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
