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
		private readonly SymbolShape _vesselShape = SymbolShape.Custom;

		public BasicCustomShapeSpecification(string drawingFormat)
		{
			_drawingFormat = drawingFormat;
		}

		/// <summary>
		/// A custom drawing shown for a vessel of the given symbol type.
		/// </summary>
		public BasicCustomShapeSpecification(string drawingFormat, SymbolShape vesselShape)
			: this(drawingFormat)
		{
			_vesselShape = vesselShape;
		}

		public override SymbolShape VesselShape
		{
			get
			{
				return _vesselShape;
			}
		}

		public override bool UsesCustomVesselModel
		{
			get { return true; }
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
