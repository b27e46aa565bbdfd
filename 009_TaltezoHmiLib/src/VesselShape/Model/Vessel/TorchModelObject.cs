/*
 * Describes a torch as vessel equipment whose bounding box is derived from its direction and size
 * rather than stored. The direction, an angle in radians with 0 straight forward along X, is
 * turned into a tip vector of length Size.Length in the horizontal plane plus Size.Height
 * vertically. Bounds spans from the location to that tip, keeping every size component positive.
 */
using Taltezo.HmiLib.VesselShape.Common;
using System;

namespace Taltezo.HmiLib.VesselShape.Model.Vessel
{
    public class TorchModelObject : BaseModelObject
    {
        public TorchModelObject(string contextName)
            : base(contextName)
        {

        }

        public override EquipmentType EquipmentType
        {
            get { return EquipmentType.Torch; }
        }

        public override BoxF Bounds
        {
            get
            {
                PointF3D bLocation = new PointF3D();

                SizeF3D bSize = new SizeF3D();

                PointF3D torchTipVector = CalculateTorchTipVector();

                // A negative tip component moves the box start back by that amount so the size
                // stays positive. Example: direction PI gives tip (-L, 0, H), so the box starts L
                // before Location.X with length L and width 0.
                if (torchTipVector.X >= 0)
                {
                    bLocation.X = Location.X;
                    bSize.Length = torchTipVector.X;
                }
                else
                {
                    bLocation.X = Location.X + torchTipVector.X;
                    bSize.Length = Math.Abs(torchTipVector.X);
                }

                if (torchTipVector.Y >= 0)
                {
                    bLocation.Y = Location.Y;
                    bSize.Width = torchTipVector.Y;
                }
                else
                {
                    bLocation.Y = Location.Y + torchTipVector.Y;
                    bSize.Width = Math.Abs(torchTipVector.Y);
                }

                // Height is not split by sign: the box always spans from Location.Z minus
                // Size.Height up to Location.Z.
                bLocation.Z = Location.Z - torchTipVector.Z;
                bSize.Height = torchTipVector.Z;

                return new BoxF(bLocation, bSize);
            }
        }

        /// <summary>
        /// Every branch yields (cos d * L, sin d * L, H); the exact-angle branches return 0 where
        /// Math.Cos or Math.Sin would leave a tiny nonzero residue. Example: d = 0.5236 (about 30
        /// degrees) with L = 10 gives (8.66, 5.0, H).
        /// </summary>
        private PointF3D CalculateTorchTipVector()
        {
            if (Direction == 0) // Straight forward
                return new PointF3D(Size.Length, 0, Size.Height);

            if (Direction < Math.PI / 2)
                return new PointF3D(Convert.ToSingle(Math.Cos(Direction) * Size.Length), Convert.ToSingle(Math.Sin(Direction) * Size.Length), Size.Height);

            if (Direction == Math.PI / 2) // Straight right
                return new PointF3D(0, Size.Length, Size.Height);

            // For angles between PI/2 and 1.5*PI the cosine is already negative, so X comes out
            // negative (aft) without any negation.
            if (Direction < Math.PI) // Right aft
                return new PointF3D(Convert.ToSingle(Math.Cos(Direction) * Size.Length), Convert.ToSingle(Math.Sin(Direction) * Size.Length), Size.Height);

            if (Direction == Math.PI) // Straight aft
                return new PointF3D(-Size.Length, 0, Size.Height);

            if (Direction < Math.PI * 1.5f) // Left aft
                return new PointF3D(Convert.ToSingle(Math.Cos(Direction) * Size.Length), Convert.ToSingle(Math.Sin(Direction) * Size.Length), Size.Height);

            if (Direction == Math.PI * 1.5)
                return new PointF3D(0, -Size.Length, Size.Height);

            // Left forward
            return new PointF3D(Convert.ToSingle(Math.Cos(Direction) * Size.Length), Convert.ToSingle(Math.Sin(Direction) * Size.Length), Size.Height);
        }
    }
}
