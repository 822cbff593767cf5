using Xunit;

// Form tests change the current folder and the process arguments: run them one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
