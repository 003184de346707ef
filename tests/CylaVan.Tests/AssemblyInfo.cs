using Xunit;

// Mono's WinForms draws through one X connection: forms of two tests painting at once crash it.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
