// Copy and paste register their serializer in the framework's static SerializationService under one
// name, so two tests that paste at once would read each other's designer host: run tests one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
