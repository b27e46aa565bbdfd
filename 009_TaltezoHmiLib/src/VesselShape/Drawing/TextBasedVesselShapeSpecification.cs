/*
 * Describes a vessel shape whose drawing is read from text in an external source, given directly
 * or loaded from a file when constructed. CreateImplementation builds one original implementation,
 * fills it from that source, and returns clones of it.
 */
using System.IO;

using Taltezo.UI.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
	public class TextBasedVesselShapeSpecification : BasicCustomShapeSpecification
	{
		private readonly string _filePath;
		private readonly IExternalSource _externalSource;

		public IExternalSource ExternalSource
		{
			get
			{
				return _externalSource;
			}
		}
		
		public TextBasedVesselShapeSpecification(string filePath) : this(SymbolShape.Custom, filePath)
		{
		}

		public TextBasedVesselShapeSpecification(SymbolShape vesselShape, string filePath) : base("TEXT", vesselShape)
		{
			_filePath = filePath;

			// A missing file leaves the source null, so CreateImplementation later returns null.
			if (File.Exists(filePath))
			{
				using (Stream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
				{
					_externalSource = new MemorySource(stream, false);
				}
			}
		}

		public TextBasedVesselShapeSpecification(IExternalSource source) : this(SymbolShape.Custom, source)
		{
		}

		public TextBasedVesselShapeSpecification(SymbolShape vesselShape, IExternalSource source) : base("TEXT", vesselShape)
		{
			_externalSource = source;
		}

		/// <summary>
		/// No file and no source, so CreateImplementation returns null unless a derived class sets
		/// Original first.
		/// </summary>
		protected TextBasedVesselShapeSpecification() : base("TEXT")
		{
		}

		public string FilePath
		{
			get
			{
				return _filePath;
			}
		}

		TextBasedVesselShapeImplementation InternalOriginal
		{
			get
			{
				return Original as TextBasedVesselShapeImplementation;
			}
		}
	
		public override IVesselShapeImplementation CreateImplementation()
		{
			// The source is read only once; later calls just clone the original, and each clone is
			// tracked so opacity changes reach the original and other clones.
			if (Original	== null)
			{
				if (_externalSource != null)
				{
					// Original must be assigned before InternalOriginal is read, since that
					// property casts Original.
					Original = new TextBasedVesselShapeImplementation(this);
					InternalOriginal.DeserializeFromExternalSource(_externalSource);
				}
				else
				{
					return null;
				}
			}

			return CloneImplementation();
		}
	}
}
