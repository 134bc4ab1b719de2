using Xunit;

// The engine stand-in and the game keep static state, as one Unity player does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
