using Xunit;

// One scene and InterClientEvent's static events for the whole process: the test classes run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
