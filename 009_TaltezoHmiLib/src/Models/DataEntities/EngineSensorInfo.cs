/*
 * Turns the engine's raw sensor and link records into read-only values that can be compared. Each
 * constructor takes the id and enabled flag and converts the byte-buffer name fields to strings.
 * For a link, the engine state is also mapped to a LinkStatus. Equality compares every field, but
 * the hash uses only the id.
 */
using System;
using Taltezo.Services.Conversion;
using Taltezo.Services.DataStructures.DapNavEngine;

namespace Taltezo.HmiLib.Models.DataEntities
{
    /// <summary>
    /// A sensor the engine reads (GNSS receiver, gyro, IMU), keyed by its id.
    /// </summary>
    public class EngineSensorInfo : IEquatable<EngineSensorInfo>
    {
        public EngineSensorInfo(SxSensorInfo info)
        {
            Key = info.hId;
            Enabled = info.bEnabled;
            Name = Strings.SxByteBufferToString(info.szName);
            Firmware = Strings.SxByteBufferToString(info.szFirmware);
        }

        public short Key { get; private set; }
        public bool Enabled { get; private set; }
        public string Name { get; private set; }
        public string Firmware { get; private set; }

        /// <summary>
        /// An unused slot has a negative id.
        /// </summary>
        public bool IsValid
        {
            get { return Key >= 0; }
        }

        public bool Equals(EngineSensorInfo other)
        {
            // Every field must match, so a changed name, firmware or enabled flag alone makes two
            // records for the same id unequal. A null other is never equal.
            return other != null && Key == other.Key && Enabled == other.Enabled && Name == other.Name && Firmware == other.Firmware;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EngineSensorInfo);
        }

        public override int GetHashCode()
        {
            // Equal records always share their key, so hashing on the key alone stays consistent
            // with Equals, even though Equals checks more fields.
            return Key;
        }
    }

    /// <summary>
    /// A correction or relative link of the engine, keyed by its id.
    /// </summary>
    public class EngineLinkInfo : IEquatable<EngineLinkInfo>
    {
        public EngineLinkInfo(SxLinkInfo info)
        {
            Key = info.hId;
            Enabled = info.bEnabled;
            Name = Strings.SxByteBufferToString(info.szName);
            Status = LinkInfo.FromSxeCorrLinkState(info.State);
        }

        public short Key { get; private set; }
        public bool Enabled { get; private set; }
        public string Name { get; private set; }
        public LinkStatus Status { get; private set; }

        public bool IsValid
        {
            // Uses the same rule as sensors: a negative id marks an unused slot.
            get { return Key >= 0; }
        }

        public bool Equals(EngineLinkInfo other)
        {
            // Equal only if id, enabled flag, name and mapped status all match. A status change
            // alone therefore makes two records unequal.
            return other != null && Key == other.Key && Enabled == other.Enabled && Name == other.Name && Status == other.Status;
        }

        public override bool Equals(object obj)
        {
            return Equals(obj as EngineLinkInfo);
        }

        public override int GetHashCode()
        {
            return Key;
        }
    }
}
