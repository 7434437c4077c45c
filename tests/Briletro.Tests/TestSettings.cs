// The engine stand-in and the game's managers are static, and test classes of different collections
// ("Engine", "Static managers") start and stop them: the collections run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
