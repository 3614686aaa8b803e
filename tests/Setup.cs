using Xunit;

// The tests share the engine's scene, PlayerPrefs and the game's static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
