/*
 * Stores two sets of roll, pitch and yaw angles, the main rotation and the mount angles, together
 * with an image string, for the id fixed at construction. The values are only held, not checked or
 * converted, and they start at zero with an empty image.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    class AutomountModel : IAutomountModel
    {
        public AutomountModel(int id)
        {
            _id = id;
        }

        /// <summary>
        /// The id is read-only and is set only by the constructor.
        /// </summary>
        public int MRUId { get { return _id; } }

        public double MainRotRoll
        {
            get{return _mainRotRoll;}
            set{_mainRotRoll = value;}
        }

        public double MainRotPitch
        {
            get { return _mainRotPitch; }
            set { _mainRotPitch = value; }
        }

        public double MainRotYaw
        {
            get { return _mainRotYaw; }
            set { _mainRotYaw = value; }
        }

        public double MountAngRoll
        {
            get { return _mountAngRoll; }
            set { _mountAngRoll = value; }
        }

        public double MountAngPitch
        {
            get { return _mountAngPitch; }
            set { _mountAngPitch = value; }
        }

        public double MountAngYaw
        {
            get { return _mountAngYaw; }
            set { _mountAngYaw = value; }
        }

        /// <summary>
        /// This also replaces ImageString, so main rotation angles and image change together.
        /// SaveMountAngles leaves the image untouched.
        /// </summary>
        public void SaveMainRotation(double roll, double pitch, double yaw, string image) 
        {
            _mainRotRoll = roll;
            _mainRotPitch = pitch;
            _mainRotYaw = yaw;
            _imageString = image;
        }

        public void SaveMountAngles(double roll, double pitch, double yaw)
        {
            _mountAngRoll = roll;
            _mountAngPitch = pitch;
            _mountAngYaw = yaw;
        }

        public string ImageString { get { return _imageString; } set { _imageString = value; } }

        private double _mainRotRoll = 0;
        private double _mainRotPitch = 0;
        private double _mainRotYaw = 0;
        private double _mountAngRoll = 0;
        private double _mountAngPitch = 0;
        private double _mountAngYaw = 0;
        private int _id;
        private string _imageString = "";
    }
}
