using Xunit;

// InterClientEvent's events are static: the classes that subscribe to them run one after another.
[CollectionDefinition("InterClientEvent", DisableParallelization = true)]
public class InterClientEventCollection
{
}
