// Windows Forms under Mono does not cope with tests running in parallel.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
