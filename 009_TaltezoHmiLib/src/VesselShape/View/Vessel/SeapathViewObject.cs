/*
 * View-side Seapath equipment. It fixes its equipment type and refuses rename, rotate, resize and
 * delete, so editors cannot change it. The constructors pass a direction of zero to the base
 * unless one is given, and the shortest constructor uses a default size of 0.1 × 0.1 × 0.15. Clone
 * rebuilds the object from its current values, including the orientation angles.
 */
using Taltezo.HmiLib.VesselShape.Common;
using Taltezo.Services.GeoLib;

namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    /// <summary>
    /// Represent a Seapath MRU in <see cref="VesselShapeScreenObject"/>.
    /// </summary>
    public class SeapathViewObject : BaseEquipmentViewObject
    {
        #region Constructions
        /// <summary>
        /// EquipmentViewObjectFactory calls this constructor when placing a new Seapath without a
        /// size.
        /// </summary>
        public SeapathViewObject(PointF3D location, int id, string name)
            : base(location, new SizeF3D(0.1f, 0.1f, 0.15f), 0F, id, name)
        {
        }

        /// <summary>
        /// Direction is fixed at zero here. The factory's sized path calls the overload that takes
        /// a direction instead.
        /// </summary>
        public SeapathViewObject(PointF3D location, SizeF3D size, int id, string name)
            : base(location, size, 0F, id, name)
        {
        }

        public SeapathViewObject(PointF3D location, SizeF3D size, int id, string name, float direction)
            : base(location, size, direction, id, name)
        {
        }

        public SeapathViewObject(PointF3D location, SizeF3D size, int id, string name, float direction, EulerAngles angle)
            : base(location, size, direction, id, name, angle)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// <see cref="IEquipmentViewObject"/>
        /// </summary>
        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Seapath; }
        }
        /// <summary>
        /// <see cref="BaseEquipmentViewObject"/>
        /// </summary>
        public override bool CanRename
        {
            get { return false; }
        }
        /// <summary>
        /// <see cref="BaseEquipmentViewObject"/>
        /// </summary>
        public override bool CanRotate
        {
            get { return false; }
        }
        /// <summary>
        /// <see cref="BaseEquipmentViewObject"/>
        /// </summary>
        public override bool CanResize
        {
            get { return false; }
        }
        /// <summary>
        /// <see cref="BaseEquipmentViewObject"/>
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }
        #endregion

        #region Methods
        /// <summary>
        /// <see cref="ICloneable"/>
        /// </summary>
        public override object Clone()
        {
            // The clone keeps the same Id and Name as the original, and Angle carries over through
            // the six-argument constructor.
            return new SeapathViewObject(Location, Size, Id, Name, Direction, Angle);
        }
        #endregion
    }
}
