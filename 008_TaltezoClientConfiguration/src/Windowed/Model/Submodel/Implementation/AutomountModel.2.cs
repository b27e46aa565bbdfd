/*
 * Holds one numbered unit's two sets of roll, pitch and yaw angles, a main rotation and a mounting
 * angle set, together with an image string. It is purely in-memory: nothing here loads or persists
 * the values. Callers can set each angle through its own property or replace a whole triple at
 * once through the two Save methods.
 */
using Taltezo.ClientConfiguration.Windowed.Model.Submodel.Interface;
using Taltezo.HmiLib.VesselShape.Model;

namespace Taltezo.ClientConfiguration.Windowed.Model.Submodel.Implementation
{
    class AutomountModel : IAutomountModel
    {
        /// <summary>
        /// Main rotation triple; written together by SaveMainRotation along with _imageString.
        /// </summary>
        double _mainRotRoll;
        double _mainRotPitch;
        double _mainRotYaw;

        /// <summary>
        /// Mounting angle triple; written together by SaveMountAngles.
        /// </summary>
        double _mountAngRoll;
        double _mountAngPitch;
        double _mountAngYaw;

        int _id;
        string _imageString = "";

        /// <summary>
        /// The id is fixed at construction and exposed read-only as MRUId, so one instance always
        /// represents the same unit; all angles start at 0.
        /// </summary>
        public AutomountModel(int id)
        {
            _id = id;
        }

        #region IAutomountModel Members

        public int MRUId
        {
            get
            {
                return _id;
            }
        }

        public double MainRotRoll
        {
            get
            {
                return _mainRotRoll;
            }
            set
            {
                _mainRotRoll = value;
            }
        }
        public double MainRotPitch
        {
            get
            {
                return _mainRotPitch;
            }
            set
            {
                _mainRotPitch = value;
            }
        }
        public double MainRotYaw
        {
            get
            {
                return _mainRotYaw;
            }
            set
            {
                _mainRotYaw = value;
            }
        }
        public double MountAngRoll
        {
            get
            {
                return _mountAngRoll;
            }
            set
            {
                _mountAngRoll = value;
            }
        }
        public double MountAngPitch
        {
            get
            {
                return _mountAngPitch;
            }
            set
            {
                _mountAngPitch = value;
            }
        }
        public double MountAngYaw
        {
            get
            {
                return _mountAngYaw;
            }
            set
            {
                _mountAngYaw = value;
            }
        }


        /// <summary>
        /// Replaces all three main-rotation angles and the image string in one call, so they stay
        /// consistent with each other; the mount angles are left untouched.
        /// </summary>
        public void SaveMainRotation(double roll, double pitch, double yaw, string image)
        {
            _mainRotRoll = roll;
            _mainRotPitch = pitch;
            _mainRotYaw = yaw;
            _imageString = image;
        }

        /// <summary>
        /// Replaces only the mount triple; the image string is not changed here.
        /// </summary>
        public void SaveMountAngles(double roll, double pitch, double yaw)
        {
            _mountAngRoll = roll;
            _mountAngPitch = pitch;
            _mountAngYaw = yaw;
        }

        public string ImageString
        {
            get
            {
                return _imageString;
            }
            set
            {
                _imageString = value;
            }
        }

        #endregion
    }
}
