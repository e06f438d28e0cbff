using Xunit;

// WinForms under Mono runs one message loop per process: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
