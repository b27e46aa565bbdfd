using System.Collections.Generic;

using Taltezo.UI.Drawing;
using Taltezo.HmiLib.VesselShape.Common;

namespace Taltezo.HmiLib.VesselShape.Drawing
{
	/// <summary>
	/// A generic vessel shape specification for simple vessel shape implementations
	/// (elliptical shapes, as in SPM510 and the simulator, and vessel shapes supporting
	/// external vessel shape definition). For more complex vessel shapes, including
	/// such that are signal-driven or might change over time (adding more sensor antenna
	/// positions, for instance), a custom implementation of IVesselShapeImplementation
	/// should be used, as well as a specification that returns this implementation from
	/// CreateImplementation().
	/// </summary>
	public class BasicVesselShapeSpecification : IVesselShapeSpecification
	{
		private SizeF3D _vesselWorldSize;
		private IVesselShapeImplementation _original;
		private readonly List<IVesselShapeImplementation> _clones;
		private readonly SymbolShape _vesselShape = SymbolShape.Ship;

		/// <summary>
		/// A basic shape of the given symbol type.
		/// </summary>
		public BasicVesselShapeSpecification(SymbolShape vesselShape)
			: this()
		{
			_vesselShape = vesselShape;
		}

		public BasicVesselShapeSpecification()
		{
			_vesselWorldSize = SizeF3D.Empty;
			
			_clones = new List<IVesselShapeImplementation>();
		}

		public virtual SymbolShape VesselShape
		{
			get { return _vesselShape; }
		}

		public virtual bool UsesCustomVesselModel
		{
			get { return false; }
		}

		public SizeF3D VesselWorldSize
		{
			get { return _vesselWorldSize; }
			set { _vesselWorldSize = value; }
		}

		public virtual IVesselShapeImplementation CreateImplementation()
		{
			return new BasicVesselShapeImplementation(this);
		}

		protected IVesselShapeImplementation Original
		{
			get
			{
				return _original; 
			}

			// The previous implementation is disposed here, so nothing may keep using an old
			// Original after it is replaced.
			set
			{
				if (_original != null)
				{
					_original.Dispose();
				}

				_original = value;
			}
		}

		/// <summary>
		/// Requires Original to be set; with none, the Clone call throws. Each clone stays in the
		/// list until it raises Disposed, and any opacity change it reports is copied to the other
		/// copies.
		/// </summary>
		protected IVesselShapeImplementation CloneImplementation()
		{
			IVesselShapeImplementation result = (IVesselShapeImplementation)_original.Clone();
			result.Disposed += OnCloneDisposed;
			result.VesselShapeOpacityChanged += OnCloneVesselShapeOpacityChanged;
			_clones.Add(result);
			return result;
		}

		void OnCloneDisposed(object sender, System.EventArgs e)
		{
			_clones.Remove(sender as IVesselShapeImplementation);
		}

		/// <summary>
		/// Copies a clone's new opacity to the original and to every other clone. The Opacity
		/// setter raises its event only on a real change, so the nested notifications this sets off
		/// stop once every copy holds the value.
		/// </summary>
		void OnCloneVesselShapeOpacityChanged(object sender, VesselShapeOpacityChangedEventArgs e)
		{
			_original.Opacity = e.Opacity;

			foreach (IVesselShapeImplementation clone in _clones)
			{
				if (!object.ReferenceEquals(sender, clone))
				{
					clone.Opacity = e.Opacity;
				}
			}
		}
	}
}
