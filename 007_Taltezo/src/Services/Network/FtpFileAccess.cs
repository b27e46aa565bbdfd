using System;

namespace Taltezo.Services.Network
{
	/// <summary>
	/// Has the Flags attribute. None and Read share the value 0, so Read cannot be tested as a
	/// separate bit.
	/// </summary>
	[Flags]
	public enum FtpFileAccess
	{
		/// <summary>
		/// The specified file can access neither for Read, nor for Write, nor for Execute access.
		/// </summary>
		None = 0,
		/// <summary>
		/// The specified file can be read.
		/// </summary>
		Read = 0,
		/// <summary>
		/// The specified file can be written to.
		/// </summary>
		Write = 1,
		/// <summary>
		///  The specified file can be executed.
		/// </summary>
		Execute = 2
	}
}
