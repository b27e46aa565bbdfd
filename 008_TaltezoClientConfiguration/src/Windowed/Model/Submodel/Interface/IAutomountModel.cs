/*
 * Exposes two roll, pitch and yaw triples: the main rotation, which comes with an image string,
 * and the mount angles. Each triple has its own save method that takes the values as arguments and
 * no container. MRUId is read-only.
 */
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface
{
    public interface IAutomountModel
    {
        int MRUId { get; }

        double MainRotRoll { get; set; }
        double MainRotPitch { get; set; }
        double MainRotYaw { get; set; }
        string ImageString { get; set; }
        double MountAngRoll { get; set; }
        double MountAngPitch { get; set; }
        double MountAngYaw { get; set; }

        void SaveMainRotation(double roll, double pitch, double yaw, string imageString);

        void SaveMountAngles(double roll, double pitch, double yaw);
    }
}
