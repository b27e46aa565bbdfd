// The NAV Engine's DataPool records as the HMI reads them (system solution, attitude, sensor and
// link states, processing unit); the engine publishes them, the HMI's models convert them.
namespace Taltezo.Services.DataStructures.DapNavEngine
{
    /// <summary>State of a correction link.</summary>
    public enum SxeCorrLinkState
    {
        Idle,
        OK,
        OK_NoPosition,
        Timeout
    }

    /// <summary>Integrity of the position solution.</summary>
    public enum SxIntFlag
    {
        Ok,
        Warning,
        Alarm
    }

    /// <summary>Quality of a part of the system solution.</summary>
    public enum SxSystemStatusFlag
    {
        Invalid,
        Reduced,
        Normal
    }

    /// <summary>Status of a sensor or of the system time, as the engine reports it.</summary>
    public enum SxStatusIndicatorFlag
    {
        NotAvailable,
        Invalid,
        Reduced,
        Normal
    }

    public class SxGeoPosition
    {
        /// <summary>Latitude, longitude in radians, height in metres.</summary>
        public double lat, lon, hgt;
    }

    public class SxVector
    {
        public double x, y, z;
    }

    /// <summary>Horizontal error ellipse: standard deviations (m) and major axis direction (rad).</summary>
    public class SxErrorEllipse
    {
        public float fMaxStd, fMinStd, fDirMajorAxis;
    }

    /// <summary>The system's position, velocity and time solution.</summary>
    public class SxSystemPVT
    {
        public SxGeoPosition Position = new SxGeoPosition();
        public SxVector Velocity = new SxVector();
        public SxErrorEllipse HErrorEll = new SxErrorEllipse();
        public double dFixTime;
        public double dLastValidGnssFix;
        public bool bValidPosition;
        public bool bValidVelocity;
        public uint uiPositionFlags;
        public uint uiPosVelStatus;
        public byte btDQI;
        public float fEPE2D;
        public float fHdop;
        public double dAccLimit;
        public double dComputedAcc;
        public SxIntFlag IntegrityFlag;
        public SxSystemStatusFlag StatusPosVel;
    }

    /// <summary>Attitude (roll, pitch, yaw) and its rates, radians.</summary>
    public class SxSystemAttitude
    {
        public double[] adAtt = new double[3];
        public double[] adAngVel = new double[3];
        public SxSystemStatusFlag StatusYaw, StatusYawVel, StatusRP, StatusRPVel;
    }

    /// <summary>Lever arm from the vessel's reference point.</summary>
    public class LeverArm
    {
        public Taltezo.Services.GeoLib.Cart Arm = new Taltezo.Services.GeoLib.Cart();
    }

    public class SxSensorStatus
    {
        public bool bEnabled;
        public SxStatusIndicatorFlag Status;
    }

    /// <summary>Status of the GNSS receivers, gyros, correction links and IMU.</summary>
    public class SxSystemSensorStatus
    {
        public SxSensorStatus[] Rec = new SxSensorStatus[0];
        public SxSensorStatus[] Gyro = new SxSensorStatus[0];
        public SxSensorStatus[] Link = new SxSensorStatus[0];
        public SxSensorStatus Imu = new SxSensorStatus();
    }

    /// <summary>The processing unit: temperatures and zero-terminated identity strings.</summary>
    public class SxPUInfo
    {
        public float fTemperature, fMaxTemperature;
        public byte[] SerialNumber = new byte[0], FWVersion = new byte[0], HWVersion = new byte[0], HwType = new byte[0];
    }

    /// <summary>Source of the system time; numbered as SystemTimeStatus.</summary>
    public enum SxTimeMode
    {
        Standby = 0x00,
        PC = 0x01,
        Saved = 0x02,
        GNSS = 0x04,
        PPS = 0x08
    }
}

namespace Taltezo.Services.DataStructures.DapSwLib
{
    using Taltezo.Services.DataStructures.DapNavEngine;

    /// <summary>The system time: source, status, GPS time (s) and GPS-UTC difference (s).</summary>
    public class SxSystemTime
    {
        public SxTimeMode Mode;
        public SxStatusIndicatorFlag Status;
        public double dGPSTime;
        public short hDiffGpsUtc;
    }
}
