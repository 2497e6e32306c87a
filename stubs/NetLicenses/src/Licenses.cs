// Stand-in for the product's licence store (NetLicenses), which is outside these sources and is
// not rebuilt here: it holds no licence, so every licence-gated file is refused. Only the members
// 008 calls.
using System;

namespace NetLicenses
{
	/// <summary>
	/// The licences installed on this machine for one product and major version: none here.
	/// </summary>
	public class Licenses
	{
		private static Licenses instance;

		private readonly string product;
		private readonly int version;

		/// <summary>
		/// Selects the product and major version whose licences get() returns.
		/// </summary>
		public static void init(string product, int version)
		{
			instance = new Licenses(product, version);
		}

		public static Licenses get()
		{
			return instance ?? new Licenses("", 0);
		}

		private Licenses(string product_, int version_)
		{
			product = product_;
			version = version_;
		}

		/// <summary>
		/// "product:version:package" for each licensed package, separated by ';'; always empty,
		/// since the stand-in holds no licence.
		/// </summary>
		public string getFormattedLicenseString()
		{
			return "";
		}
	}
}
