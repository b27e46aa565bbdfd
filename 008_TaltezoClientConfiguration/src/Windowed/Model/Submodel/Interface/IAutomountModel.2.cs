/*
 * Roll, pitch and yaw for an MRU's main rotation and for its mount angles, plus an image string.
 * Each save method sets one triple in one call, and the main rotation is saved together with the
 * image string.
 */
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
