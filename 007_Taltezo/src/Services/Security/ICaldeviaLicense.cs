/*
 * Public licence contract; Dispose is declared directly rather than inherited from IDisposable, so
 * a using statement cannot take this type.
 */
using System;

namespace Taltezo.Services.Security
{
	public interface ICaldeviaLicense
	{
		event EventHandler<LicenseEventArgs> StateChanged;

		void AddFeature(LicensedFeature lt);
		void Dispose();
		void Update();

		bool Valid { get; }
		bool HWLicense { get; }

		bool SetLicenseHost(LicenseType license_type, string host, bool permanent);
	}
}
