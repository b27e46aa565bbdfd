using System;

namespace Taltezo.Services.Network
{
	/// <summary>
	/// Has the Flags attribute. Read, Write and Execute each occupy a separate bit, so each can
	/// be tested on its own.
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
		Read = 4,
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
