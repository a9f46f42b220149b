// Stand-in for a third-party OATH token plugin (a vendor's token seed records); also ObtavoAPI's example.
// Reads tokens.csv beside the assembly: "serial,hexsecret,counter,codedigits,truncation,checksum" per line.
using System;
using System.IO;
using Obtavo.API.Users;

namespace Stubs.Plugins
{
	public class CsvTokenPlugin : IOATHTokenPlugin
	{
		public string Name { get { return "CsvTokens"; } }

		public string Description { get { return "OATH token records by serial number from tokens.csv beside the plugin assembly."; } }

		public bool GetTokenData(string identifier, out string secret, out long counter,
		                         out int codeDigits, out int dynamicTruncation, out bool addCheckSum)
		{
			string path = Path.Combine(Path.GetDirectoryName(typeof(CsvTokenPlugin).Assembly.Location), "tokens.csv");
			foreach (string line in File.ReadAllLines(path))
			{
				if (line.StartsWith("#"))
					continue;
				string[] f = line.Split(',');
				if (f.Length == 6 && f[0].Trim() == identifier)
				{
					secret = f[1].Trim();
					counter = long.Parse(f[2]);
					codeDigits = int.Parse(f[3]);
					dynamicTruncation = int.Parse(f[4]);
					addCheckSum = bool.Parse(f[5].Trim());
					return true;
				}
			}
			secret = null;
			counter = 0;
			codeDigits = 0;
			dynamicTruncation = 0;
			addCheckSum = false;
			return false;
		}
	}
}
