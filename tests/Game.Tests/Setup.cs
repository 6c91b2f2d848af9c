using Xunit;

// The game keeps its state in statics, as a Unity game does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
