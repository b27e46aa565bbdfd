using System;
using System.Collections.Generic;

namespace Taltezo.Services.Security
{
	/// <summary>
	/// The licence that comes with Taltezo's own hardware platform. This machine is not known as
	/// such a platform, so the licence is never valid and grants no feature.
	/// </summary>
	internal class HWPLicense : ICaldeviaLicenseInt
	{
		public event EventHandler<LicenseEventArgs> StateChanged;

		public void AddFeature(LicensedFeature lt) { }

		public string LicenseBrand { get { return "Taltezo HWP"; } }

		public Dictionary<string, string> Description { get { return new Dictionary<string, string>(); } }

		public string LicenseHost { get { return "localhost"; } set { } }

		public LicenseType LicenseType { get { return LicenseType.TaltezoHWP; } }

		public bool StoreLicenseHost(string host) { return false; }

		public void Dispose() { }

		public void Update() { }

		public bool DriverOK { get { return true; } }

		public bool this[LicensedFeature f] { get { return false; } }

		public bool Valid { get { return false; } }
	}
}
