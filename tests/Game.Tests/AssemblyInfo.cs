using Xunit;

// The tests share the engine stand-in's static scene, time and input, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
