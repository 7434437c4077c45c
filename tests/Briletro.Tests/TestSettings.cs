// The engine stand-in and the game's managers are static, and test classes of different collections
// ("Engine", "Static managers") start and stop them: the collections run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Briletro.Tests
{
	static class GameMainSingleton
	{
		// The field's menus register with GameMain.Instance. SingletonBehaviour answers null for good once
		// any GameMain is destroyed (an earlier test's quit), and otherwise makes a live one that starts
		// the title over the field: the field's tests get a GameMain that never starts.
		public static void UseInactive()
		{
			var holder = new UnityEngine.GameObject("GameMain");
			holder.SetActive(false);
			var flags = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
			typeof(SingletonBehaviour<GameMain>).GetField("applicationIsQuitting", flags).SetValue(null, false);
			typeof(SingletonBehaviour<GameMain>).GetField("instance", flags).SetValue(null, holder.AddComponent<GameMain>());
		}
	}
}
