/*
 * Internal contract for one licence driver: it shares the public interface's feature, update,
 * dispose and validity calls and its StateChanged event, and adds driver identity, host handling,
 * a DriverOK flag and a per-feature bool indexer.
 */
using System;
using System.Collections.Generic;

namespace Taltezo.Services.Security
{
	/// <summary>
	/// Internal contract for each licence driver behind ICaldeviaLicense.
	/// </summary>
	internal interface ICaldeviaLicenseInt
	{
		event EventHandler<LicenseEventArgs> StateChanged;

		void AddFeature(LicensedFeature lt);

		string LicenseBrand { get; }
		Dictionary<string, string> Description { get; }

		string LicenseHost { set; get; }
		LicenseType LicenseType { get; }
		bool StoreLicenseHost(string host);
		void Dispose();
		void Update();

        bool DriverOK { get; }
		bool this[LicensedFeature f] { get; }
		bool Valid { get; }
	}
}
