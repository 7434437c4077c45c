/*
 * Exercises static engine managers and helpers whose work is queued and finished by a later Update
 * call. The helpers covered are a Lua coroutine paced by scheduler time deltas, file requests
 * served one per FileManager.Update, XXTEA encryption round trips, reference-counted resource
 * loading, and sound tracks. Each test follows the same order: queue the work, advance the
 * manager, then check the state in between and after. Tests that start a static manager call
 * Initialize first and Terminate in finally, so the next test in the "Engine" collection starts
 * from a fresh manager.
 */
using System.IO;
using System.Text;
using Briletro;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	// The managers are static; tests that start them run one after another.
	[Collection("Engine")]
	public class ScriptAndFileTests
	{
		[Fact]
		public void ShippedScriptWaitsAndResumesThroughTheScheduler()
		{
			// ResourceManager is started before ScriptManager and shut down after it in finally,
			// because the container's script load goes through ResourceManager.
			ResourceManager.Initialize();
			ScriptManager.Initialize();
			var container = ScriptManager.GetContainer();
			try {
				// The coroutine name is registered before the script is loaded, and StartCoroutine
				// is later called with the same name.
				container.RegistCoroutine("boot");
				// LoadExecute returns true while the load is only queued: IsLoading stays true
				// until ResourceManager.Update serves the pending request.
				Assert.True(container.LoadExecute("boot", new LuaNativeFunctionEntry[0]));
				Assert.True(container.IsLoading);
				ResourceManager.Update();
				Assert.False(container.IsLoading);

				// Runs up to Wait(1), which yields 1000 ms to the scheduler.
				container.StartCoroutine("boot");
				Assert.True(container.IsProcess());
				// Timing trace: two 0.5 s updates add up to exactly the 1.0 s wait, yet the
				// coroutine is still in process afterwards; only the third update lets it run to
				// its end.
				container.Update(0.5f);
				container.Update(0.5f);
				Assert.True(container.IsProcess());
				container.Update(0.5f);
				Assert.False(container.IsProcess());
			}
			finally {
				// The container is released before the managers are terminated, in reverse of
				// their Initialize order.
				ScriptManager.ReleaseContainer(container);
				ScriptManager.Terminate();
				ResourceManager.Terminate();
			}
		}

		[Fact]
		public void ResumeCommandHoldsTheCoroutineUntilItReportsFalse()
		{
			// A bare LuaScript drives CoroutineScheduler without ScriptManager; Create must come
			// first, and Destroy in finally frees the script.
			var script = new LuaScript();
			script.Create();
			try {
				script.LoadCoroutinePackage2();
				// The common commands include WaitMs, which the script below calls after the hold.
				script.SetRegister(CommonScriptCommands.Commands);
				// Lua 5.4 hands an integer yield back as long.
				script.ExecuteStringBinary(Encoding.UTF8.GetBytes("function cam() coroutine.yield(0, 'rCMD_Hold') WaitMs(100) end"));
				var scheduler = new CoroutineScheduler(script);
				bool hold = true;
				// The callback is polled, and the coroutine stays held while it returns true; its
				// name must equal the string the script yields.
				scheduler.RegistResumeCommand("rCMD_Hold", () => hold);
				scheduler.RegistCoroutine("cam");
				scheduler.StartCoroutine("cam");

				// A full second of delta does not release the hold, so the wait depends on the
				// callback and not on elapsed time.
				scheduler.Update(1f);
				Assert.True(scheduler.IsProcess());
				hold = false;
				scheduler.Update(0f);	// the command reports false: the wait ends
				scheduler.Update(0f);	// resumed, now in WaitMs(100)
				// A 0.1 s delta covers the 100 ms of WaitMs, but the coroutine still counts as in
				// process; one more update with no time ends it, the same one-update lag seen in
				// the first test.
				scheduler.Update(0.1f);
				Assert.True(scheduler.IsProcess());
				scheduler.Update(0f);
				Assert.False(scheduler.IsProcess());
			}
			finally {
				script.Destroy();
			}
		}

		[Fact]
		public void FileWrittenThroughFileManagerReadsBack()
		{
			FileManager.Initialize();
			string name = "file_manager_test.bin";
			// The device folder may not exist in a fresh test run, and the write-open needs it.
			Directory.CreateDirectory(FileIO.GetDevicePath(FileDevice.HDD));
			byte[] data = Encoding.ASCII.GetBytes("briletro");
			byte[] back = new byte[data.Length];
			var results = new System.Collections.Generic.List<ResultCode>();

			// Six requests are queued here and none has run yet; Open returns its handle at once,
			// before the file is opened.
			int w = FileManager.Open(FileDevice.HDD, name, FileOpen.Write, r => results.Add(r.GetCode()));
			FileManager.Write(w, data, data.Length, (n, r) => results.Add(r.GetCode()));
			FileManager.Close(w, r => results.Add(r.GetCode()));
			int rd = FileManager.Open(FileDevice.HDD, name, FileOpen.Read, r => results.Add(r.GetCode()));
			FileManager.Read(rd, back, back.Length, (n, r) => results.Add(r.GetCode()));
			FileManager.Close(rd, r => results.Add(r.GetCode()));
			// With its requests still queued, the write handle reports busy.
			Assert.True(FileManager.IsBusy(w));

			// One queued request runs per Update.
			for (int i = 0; i < 6; i++) {
				FileManager.Update();
			}
			// Six updates serve the six requests in queue order; the read-open comes after the
			// write-close, so the read sees the bytes just written.
			Assert.Equal(new[] { ResultCode.Success, ResultCode.Success, ResultCode.Success, ResultCode.Success, ResultCode.Success, ResultCode.Success }, results);
			Assert.Equal(data, back);
			// Once closed, the write handle is no longer valid.
			Assert.False(FileManager.IsValid(w));

			// A missing file fails to open.
			ResultCode missing = ResultCode.Success;
			// The handle is not kept; the failure reaches the callback only after one Update.
			FileManager.Open(FileDevice.HDD, "no_such_file.bin", FileOpen.Read, r => missing = r.GetCode());
			FileManager.Update();
			Assert.Equal(ResultCode.Failed, missing);
		}

		[Fact]
		public void XxteaRoundTripsWithAShortKey()
		{
			byte[] data = Encoding.UTF8.GetBytes("print('hello')");
			// A 5-byte key, shorter than XXTEA's 128-bit key, must still round-trip.
			byte[] key = Encoding.ASCII.GetBytes("short");
			byte[] sealedData = XXTEA.Encrypt(data, key);
			Assert.NotEqual(data, sealedData);
			Assert.Equal(data, XXTEA.Decrypt(sealedData, key));
			// A wrong key makes Decrypt return an empty array, not garbled bytes.
			Assert.Empty(XXTEA.Decrypt(sealedData, Encoding.ASCII.GetBytes("another key")));
		}

		[Fact]
		public void ResourceLoadedTwiceIsReleasedOnlyAfterItsSecondUnload()
		{
			ResourceManager.Initialize();
			try {
				var results = new System.Collections.Generic.List<ResultCode>();
				// Only the first two loads take callbacks, so a fully successful run records
				// exactly two results.
				IResource first = ResourceManager.Load("scripts/boot.lua", (p, res, r) => results.Add(r.GetCode()));
				IResource second = ResourceManager.Load("scripts/boot", (p, res, r) => results.Add(r.GetCode()));
				IResource again = ResourceManager.Load("scripts/boot.lua");
				// Loading the same path again returns the same IResource object, so the two loads
				// share one reference-counted entry.
				Assert.Same(first, again);
				Assert.False(first.IsReady());
				ResourceManager.Update();
				Assert.True(first.IsReady());
				Assert.NotNull(second.GetResource());

				// UnloadImmidiate drops only one reference; the data stays while again still holds
				// the entry.
				ResourceManager.UnloadImmidiate(first);
				Assert.NotNull(again.GetResource());
				// Unload is deferred: the data stays until the next ResourceManager.Update drops
				// the last reference.
				ResourceManager.Unload(again);
				Assert.NotNull(again.GetResource());
				ResourceManager.Update();
				Assert.Null(again.GetResource());
				Assert.Equal(new[] { ResultCode.Success, ResultCode.Success }, results);

				// A missing resource reports Failed.
				ResourceManager.Load("scripts/no_such_script.lua", (p, res, r) => results.Add(r.GetCode()));
				ResourceManager.Update();
				// Index 2 holds the result of the failed load, after the two successes.
				Assert.Equal(ResultCode.Failed, results[2]);
			}
			finally {
				ResourceManager.Terminate();
			}
		}

		[Fact]
		public void ResourceLoaderAutoUnloadDropsEveryHandleOnceAllHaveLoaded()
		{
			ResourceManager.Initialize();
			try {
				// kept holds one reference to the entry before the loader asks for it.
				IResource kept = ResourceManager.Load("scripts/boot.lua");
				var loader = new ResourceLoader();
				int calls = 0;
				loader.RequestAndAutoUnload(new[] { "scripts/boot.lua", "scripts/boot" }, (res, result) => {
					calls++;
					Assert.All(res, Assert.NotNull);
				});
				// kept's reference plus the loader's give a count of 2 while the loader holds its
				// handles.
				Assert.Equal(2, kept.GetRefCount());
				// One Update finishes every request; the callback runs once with all handles set,
				// then the loader releases them, leaving it empty and the count back at 1.
				ResourceManager.Update();
				Assert.Equal(1, calls);
				Assert.True(loader.IsEmpty());
				Assert.Equal(1, kept.GetRefCount());
			}
			finally {
				ResourceManager.Terminate();
			}
		}

		[Fact]
		public void SoundCuePlaysOneTrackAtATime()
		{
			SoundManager.Initialize();
			try {
				// PlaySE returns a track id; starting another sound effect makes the earlier track
				// inactive, so only the newest id is active.
				int first = SoundManager.PlaySE(1004);
				int second = SoundManager.PlaySE(SoundManager.SESortNumber.UI_GENERICBUTTON);
				Assert.False(SoundManager.IsActiveTrack(first));
				Assert.True(SoundManager.IsActiveTrack(second));
				Assert.True(SoundManager.IsActiveTrack(SoundManager.PlaySE(1001)));

				// Play, Pause, Resume and Stop each flip IsPlay as asserted, starting from a
				// playing state.
				MusicPlayer.Play(10);
				Assert.True(MusicPlayer.IsPlay());
				MusicPlayer.Pause();
				Assert.False(MusicPlayer.IsPlay());
				MusicPlayer.Resume();
				Assert.True(MusicPlayer.IsPlay());
				MusicPlayer.Stop();
				Assert.False(MusicPlayer.IsPlay());
				Assert.Equal(0, SoundManager.PlayBGM(0));
			}
			finally {
				SoundManager.Terminate();
			}
		}
	}
}
