using System;
using System.IO;
using System.Linq;
using Obtavo.Config3;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
	/// <summary>
	/// The test install folder that run.sh prepares (tests/run/bin: binaries, configuration, plugins).
	/// </summary>
	static class TestSite
	{
		public static readonly string Bin = Path.GetFullPath(Environment.GetEnvironmentVariable("PSID_TEST_BIN") ?? "../../run/bin");

		static TestSite()
		{
			Configuration3.SetBinDirectory(Bin);
		}

		public static void Init()
		{
		}

		/// <summary>
		/// The last one-time code the authentication plugin wrote to the outbox for the user.
		/// </summary>
		public static string LastCode(string user)
		{
			string line = File.ReadAllLines(Path.Combine(Bin, "plugins/outbox.txt")).Last(l => l.StartsWith(user + "\t"));
			return line.Substring(line.IndexOf("One-time code: ") + 15);
		}

		public static string LastOutboxLine()
		{
			return File.ReadAllLines(Path.Combine(Bin, "plugins/outbox.txt")).Last();
		}
	}
}
