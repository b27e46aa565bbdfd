/*
 * Pins the shared interface properties to an inbound direction that users may always edit.
 */
using System;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.DataEntity
{
	internal class HeadingLinkProperties : SharedProperties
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
