// The engine stand-in is static (one object tree, one loop), so the tests run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
