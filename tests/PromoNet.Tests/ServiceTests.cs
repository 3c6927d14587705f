using Xunit;

// The service tests share one running stand-in service and clear it first, so none run in parallel.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
