using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SWC.Tests
{
	// every test starts the engine stand-in afresh, with its own save folder
	public abstract class HostTest : IDisposable
	{
		protected readonly string dataPath;

		protected HostTest()
		{
			// A fresh folder per test, so one test's saves never reach the next.
			dataPath = Path.Combine(Path.GetTempPath(), "swc-tests", Guid.NewGuid().ToString("N"));
			UnityHost.PersistentDataPath = dataPath;
			UnityHost.Reset();
		}

		public virtual void Dispose()
		{
			UnityHost.Reset();
			// A file still held open must not fail the test; the folder is left behind instead.
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
