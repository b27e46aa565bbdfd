/*
 * Describes interrogator equipment as a non-resizable equipment object that carries a DP id, a
 * serial number, an IP address and its transponders. Clone rebuilds the object from the base
 * geometry and then copies these extra properties across.
 */
namespace Taltezo.HmiLib.VesselShape.View.Vessel
{
    public class InterrogatorViewObject : BaseEquipmentViewObject
    {
        /// <summary>
        /// Uses a default size of 0.5 by 0.1 by 0.4 and a direction of 0.
        /// </summary>
        public InterrogatorViewObject( Taltezo.HmiLib.VesselShape.Common.PointF3D location, int id, string name )
            : base( location, new Taltezo.HmiLib.VesselShape.Common.SizeF3D( 0.5f, 0.1f, 0.4f ), 0, id, name ) 
        {
        }

        public InterrogatorViewObject( Taltezo.HmiLib.VesselShape.Common.PointF3D location, Taltezo.HmiLib.VesselShape.Common.SizeF3D size, int id, string name )
            :base( location, size, 0, id, name )
        {

        }
        public InterrogatorViewObject( Taltezo.HmiLib.VesselShape.Common.PointF3D location, Taltezo.HmiLib.VesselShape.Common.SizeF3D size, float direction, int id, string name )
            : base( location, size, direction, id, name )
        {

        }

        public override Common.EquipmentType EquipmentType
        {
            get { return Common.EquipmentType.Interrogator; }
        }

        public override bool CanResize
        {
            get
            {
                return false;
            }
        }

        public int DPId { get; set; }

        public string Serial { get; set; }

        public System.Net.IPAddress IPAddress { get; set; }

        /// <summary>
        /// Starts as an empty array, not null.
        /// </summary>
        public TransponderViewObject[] Transponders { get; set; } = new TransponderViewObject[0];

        public override object Clone()
        {
            // The clone refers to the same Transponders array and IPAddress instance as the
            // original, so a change to an array element shows in both.
            return new InterrogatorViewObject( Location, Size, Direction, Id, Name ) { DPId = DPId, Serial = Serial, IPAddress = IPAddress, Transponders = Transponders };
        }
    }
}
