using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	/// <summary>
	/// GNSS receiver interface: an input the user may move to another serial port; it carries no
	/// telegram settings of its own.
	/// </summary>
	internal class GnssProperties : SharedProperties
	{
		public override NetworkDirection Direction
		{
			get { return NetworkDirection.In; }
		}

		public override Boolean AllowUserEdit
		{
			get { return true; }
		}
	}
}
