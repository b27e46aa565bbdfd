using System;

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

    /// <summary>A sensor the engine reads (GNSS receiver, gyro, IMU): id (negative: unused slot),
    /// name and firmware as zero-terminated strings.</summary>
    public class SxSensorInfo
    {
        public short hId = -1;
        public bool bEnabled;
        public byte[] szName = new byte[0];
        public byte[] szFirmware = new byte[0];
    }

    /// <summary>A correction or relative link of the engine: id (negative: unused slot), name, state.</summary>
    public class SxLinkInfo
    {
        public short hId = -1;
        public bool bEnabled;
        public byte[] szName = new byte[0];
        public SxeCorrLinkState State;
    }

    /// <summary>The engine and what it is connected to: product, versions, run mode, sensors, links.</summary>
    public class SxNavEngineSystemInfo
    {
        public byte[] ProductName = new byte[0], EngineVersion = new byte[0], EngineOS = new byte[0], HPLib = new byte[0];
        /// <summary>0 normal, 1 debug, 2 simulated, 3 replay, 4 KSX services.</summary>
        public byte btRunMode;
        public SxSensorInfo[] Receiver = new SxSensorInfo[0];
        public SxSensorInfo[] Gyro = new SxSensorInfo[0];
        public SxSensorInfo IMUInfo = new SxSensorInfo();
        public SxLinkInfo[] LinkInfo = new SxLinkInfo[0];
        public SxLinkInfo[] RelativeLinkInfo = new SxLinkInfo[0];
    }

    /// <summary>Satellite state flags as the HMI keeps them (the engine's bits are converted).</summary>
    public static class CommonDefinitions
    {
        [Flags]
        public enum FixStatus : uint
        {
            FIX_NOTOK = 0,
            FIX_WL1 = 0x1,
            FIX_WL2 = 0x2,
            FIX_WL1_PHASE = 0x4,
            FIX_WL2_PHASE = 0x8,
            FIX_WL_HP = 0x10,
            FIX_WL_XP = 0x20,
            FIX_WL_QUAT = 0x40,
            FIX_WL_IONOFREE = 0x80,
            FIX_IONO = 0x100
        }

        [Flags]
        public enum RejectFlags : uint
        {
            REJECT_NONE = 0,
            REJECT_USER_DISABLE = 0x1,
            REJECT_SYSTEM_DISABLE = 0x2,
            REJECT_CALCTYPES = 0x4,
            REJECT_SAT_HEALTH = 0x8,
            REJECT_ELEV_MASK = 0x10,
            REJECT_CALC_FAILED = 0x20,
            REJECT_EPH_AGE = 0x40,
            REJECT_NO_CORRECTIONS = 0x80,
            REJECT_MISSING_L2 = 0x100,
            REJECT_PHASE = 0x200,
            REJECT_NEW_PHASE = 0x400,
            REJECT_BAARDA_TEST = 0x800,
            REJECT_VELOCITY_BAARDA = 0x1000,
            REJECT_FRESH_TRACKING = 0x2000,
            REJECT_INVALID_TRACKING = 0x4000,
            REJECT_RANGE_ACCURACY = 0x8000,
            REJECT_LOCAL_ZONE = 0x10000,
            REJECT_SN = 0x20000,
            REJECT_INV_PSR = 0x40000,
            REJECT_INV_DOPP = 0x80000
        }

        [Flags]
        public enum SatelliteSignal : uint
        {
            NOT_TRACKED = 0,
            SIGNAL_L1 = 0x1,
            SIGNAL_L2 = 0x2,
            SIGNAL_L3 = 0x4
        }
    }

    /// <summary>A satellite as the receivers see it: S/N per receiver and frequency, signal type
    /// per receiver, direction (radians) and the engine's fix and reject bits.</summary>
    public class SxSystemSatInfo
    {
        public byte btPrn;
        public byte[,] abtSn = new byte[2, 2];
        public ushort[] ahSignalType = new ushort[2];
        public float fAzimuth, fElevation;
        public uint uiFixStatus, uiRejectFlags;
    }

    /// <summary>The satellites of one constellation and how many are tracked and used.</summary>
    public class SxSystemGnssSystem
    {
        public SxSystemSatInfo[] Satellite = new SxSystemSatInfo[0];
        public short hUsedSatellites, hTrackedSatellites;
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
    using Taltezo.Services.GeoLib;

    /// <summary>An RTCM reference station: ids, GNSS system (1 GPS, 2 GLONASS) and frequency bits
    /// (1 L1, 2 L2), health, time of its last differential correction (GPS s), position,
    /// distance (m, -1 unknown), satellites corrected, status flags and name.</summary>
    public class SxRtcmStationInfo
    {
        public short hStationId;
        public byte cGnssSystem, cFreq, cLinkId, cDicSats, cStatus;
        public short hHealth;
        public double dDicTime;
        public Geog StationPos = new Geog();
        public double dDistance = -1.0;
        public byte[] szName = new byte[0];
    }

    /// <summary>A Seatrack responder's report: its solution, status, receiver figures and
    /// configuration.</summary>
    public class SxSeatrackInfo
    {
        public SxSeatrackResult Result = new SxSeatrackResult();
        public SxSeatrackStatus Status = new SxSeatrackStatus();
        public SxSeatrackMiscInfo MiscInfo = new SxSeatrackMiscInfo();
        public SxSeatrackConfig Config = new SxSeatrackConfig();
    }

    /// <summary>The responder's position solution: serial id and logical id, absolute position,
    /// time (GPS s), quality, satellites (PRN and use), range, bearing (rad) and height relative
    /// to the own vessel.</summary>
    public class SxSeatrackResult
    {
        public uint hId;
        public byte[] szId = new byte[0];
        public SxGeoPosition gAbsPos = new SxGeoPosition();
        public double dTime, dHdop, dBearing, dRelHgt, dRangeRed, dVarXY;
        public float fAccRel;
        public byte cFixType, btPosAltAid;
        public short hNsatused, hNsatTracked;
        public short[] ahPrn = new short[0];
        public bool[] abInuse = new bool[0];
    }

    public class SxSeatrackStatus
    {
        public float fVoltage;
        public byte[] szGpsRecSwVer = new byte[0], szCpuSwVer = new byte[0];
    }

    public class SxSeatrackMiscInfo
    {
        public double dUpdateRate;
        public byte[] abtFiltSnGPS = new byte[1];
    }

    public class SxSeatrackConfig
    {
        public byte uchSlot;
    }

    /// <summary>An RTK reference station: id, health, distance (m), satellites, correction type,
    /// age (s) and the link's name.</summary>
    public class SxRtkStationInfo
    {
        public short hId;
        public short hHealth;
        public float fDistance;
        public byte btSatellites;
        public ushort uhType;
        public float fAge;
        public byte[] szLinkname = new byte[0];
    }

    /// <summary>The system time: source, status, GPS time (s) and GPS-UTC difference (s).</summary>
    public class SxSystemTime
    {
        public SxTimeMode Mode;
        public SxStatusIndicatorFlag Status;
        public double dGPSTime;
        public short hDiffGpsUtc;
    }

    /// <summary>The GPS almanac as the engine publishes it.</summary>
    public class SxGpsAlmdata
    {
        public Taltezo.Services.Calculations.SatellitePrediction.GpsAlmanac[] Alm = new Taltezo.Services.Calculations.SatellitePrediction.GpsAlmanac[0];
    }

    /// <summary>The GLONASS almanac as the engine publishes it.</summary>
    public class SxGloAlmdata
    {
        public Taltezo.Services.Calculations.SatellitePrediction.GloAlmanac[] Alm = new Taltezo.Services.Calculations.SatellitePrediction.GloAlmanac[0];
    }
}
