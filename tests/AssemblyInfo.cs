using Xunit;

// The network tests share the namespaces, ports and the device stand-in: run one class at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
