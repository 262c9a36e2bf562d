// The tests share one database: receipts, shipments, rentals and the scan post-processing move the
// same articles' stock, so the test classes run one after the other.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
