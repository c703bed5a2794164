using Xunit;

// The program keeps its form and document in statics, and WinForms wants one thread: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]
