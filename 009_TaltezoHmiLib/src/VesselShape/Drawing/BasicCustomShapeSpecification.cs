using Taltezo.UI.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
	/// <summary>
	/// Marks the shape as SymbolShape.Custom and keeps the drawing format name as given. Each
	/// CreateImplementation call builds a new BasicCustomShapeImplementation.
	/// </summary>
	public class BasicCustomShapeSpecification : BasicVesselShapeSpecification
	{
		private string _drawingFormat;

		public BasicCustomShapeSpecification(string drawingFormat)
		{
			_drawingFormat = drawingFormat;
		}

		public override SymbolShape VesselShape
		{
			get
			{
				return SymbolShape.Custom;
			}
		}

		/// <summary>
		/// The name of the drawing format this BasicCustomShapeSpecification expects.
		/// Could be used to validate against known format declarations elsewhere
		/// to avoid mixing different custom vessel shape types.
		/// </summary>
		public string DrawingFormat
		{
			get
			{
				return _drawingFormat;
			}
		}

		public override IVesselShapeImplementation CreateImplementation()
		{
			return new BasicCustomShapeImplementation(this);
		}
	}
}
