/*
 * Maps MRU 5 output variables to their unit, data type and description through one static lookup
 * table, and builds preset data sets from them. GetVariable finds an entry by matching the enum
 * member's name, and GetVariableByID finds one by converting each entry's Id to an integer. Both
 * scan the table in order and throw ArgumentException when nothing matches. GetMRUDataSet creates
 * a DataSetObject, sets its protocol and channel count, then adds variables one by one. Each
 * preset therefore needs the count set before the first Add, and the count must equal the number
 * of Adds.
 */
using System;
using Taltezo.Services.Conversion;

namespace Taltezo.Services.MRU
{
    public class MRUOutputVariables
    {
        /// <summary>
        /// Lookup table shared by every caller and searched linearly in this order, so a variable
        /// near the end costs a longer scan. Each entry pairs an MRU5Variables member with a unit
        /// label, a DataType and a description. Off is the only entry with a null unit and FNONE
        /// type. The last seven entries use FI32, and all others use FFLOAT.
        /// </summary>
        private static MRUVariable[] _mru5VariableList = new MRUVariable[] 
        {
             new MRUVariable(MRU5Variables.Off, null, DataType.FNONE, "Disable output signal from this channel"),           
             new MRUVariable(MRU5Variables.VelAngR, "[rad/s]", DataType.FFLOAT, "Roll angular velocity"),           
             new MRUVariable(MRU5Variables.VelAngP, "[rad/s]", DataType.FFLOAT, "Pitch angular velocity"),           
             new MRUVariable(MRU5Variables.VelAngY, "[rad/s]", DataType.FFLOAT, "Yaw angular velocity"),           
             new MRUVariable(MRU5Variables.AccMruGR, "[m/s2]", DataType.FFLOAT, "Linear accelration in the MRU R-axis"),           
             new MRUVariable(MRU5Variables.AccMruGP, "[m/s2]", DataType.FFLOAT, "Linear accelration in the MRU P-axis"),           
             new MRUVariable(MRU5Variables.AccMruGY, "[m/s2]", DataType.FFLOAT, "Linear accelration in the MRU Y-axis"),           
             new MRUVariable(MRU5Variables.AccMonRawF, "[m/s2]", DataType.FFLOAT, "Unfiltered linear accelration at the user monitoring point in Forward direction"),           
             new MRUVariable(MRU5Variables.AccMonRawS, "[m/s2]", DataType.FFLOAT, "Unfiltered linear accelration at the user monitoring point in Starboard direction"),           
             new MRUVariable(MRU5Variables.AccMonRawD, "[m/s2]", DataType.FFLOAT, "Unfiltered linear accelration at the user monitoring point in Down direction"),           
             new MRUVariable(MRU5Variables.MagR, "[Tesla]", DataType.FFLOAT, "Linear magnetic field in the MRU R-axis"),           
             new MRUVariable(MRU5Variables.MagP, "[Tesla]", DataType.FFLOAT, "Linear magnetic field in the MRU P-axis"),           
             new MRUVariable(MRU5Variables.MagY, "[Tesla]", DataType.FFLOAT, "Linear magnetic field in the MRU Y-axis"),           
             new MRUVariable(MRU5Variables.MagN, "[Tesla]", DataType.FFLOAT, "Linear magnetic field according to geographic North"),           
             new MRUVariable(MRU5Variables.MagE, "[Tesla]", DataType.FFLOAT, "Linear magnetic field according to geographic East"),           
             new MRUVariable(MRU5Variables.MagD, "[Tesla]", DataType.FFLOAT, "Linear magnetic field according to geographic Down"),           
             new MRUVariable(MRU5Variables.T_sensor_house, "[deg C]", DataType.FFLOAT, "Temperature in sensor house"),           
             new MRUVariable(MRU5Variables.T_electronics, "[deg C]", DataType.FFLOAT, "Temperature in sensor house"),           
             new MRUVariable(MRU5Variables.q_bg_sinf_l1, "[-1 1]", DataType.FFLOAT, "The quaternion of C_bg"),           
             new MRUVariable(MRU5Variables.q_bg_sinf_l2, "[-1 1]", DataType.FFLOAT, "The quaternion of C_bg"),           
             new MRUVariable(MRU5Variables.q_bg_sinf_l3, "[-1 1]", DataType.FFLOAT, "The quaternion of C_bg"),           
             new MRUVariable(MRU5Variables.q_bg_cosf, "[-1 1]", DataType.FFLOAT, "The quaternion of C_bg"),           
             new MRUVariable(MRU5Variables.AccAngR, "[rad/s2]", DataType.FFLOAT, "Estimated roll angular accelration"),           
             new MRUVariable(MRU5Variables.AccAngP, "[rad/s2]", DataType.FFLOAT, "Estimated pitch angular accelration"),              
             new MRUVariable(MRU5Variables.AccAngY, "[rad/s2]", DataType.FFLOAT, "Estimated yaw angular accelration"),   
             new MRUVariable(MRU5Variables.Roll, "[rad]", DataType.FFLOAT, "Roll angle"),           
             new MRUVariable(MRU5Variables.Pitch, "[rad]", DataType.FFLOAT, "Pitch angle"),          
             new MRUVariable(MRU5Variables.Yaw, "[rad]", DataType.FFLOAT, "Yaw angle"),          
             new MRUVariable(MRU5Variables.RollHippy, "[rad]", DataType.FFLOAT, "Datawell Hippy compatible roll angle"),           
             new MRUVariable(MRU5Variables.PitchHippy, "[rad]", DataType.FFLOAT, "Datawell Hippy compatible pitch angle"),           
             new MRUVariable(MRU5Variables.Heading, "[rad]", DataType.FFLOAT, "Heading angle"),           
             new MRUVariable(MRU5Variables.Tilt_cosine, "[-1 1]", DataType.FFLOAT, "Cosine to the tilt angle a, cos(a)=cos(b)*cos(c) where b=roll and c=pitch"),           
             new MRUVariable(MRU5Variables.AccMonN, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) according to geographic North"),           
             new MRUVariable(MRU5Variables.AccMonE, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) according to geographic East"),           
             new MRUVariable(MRU5Variables.AccMonD, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) according to geographic Down"),           
             new MRUVariable(MRU5Variables.AccMonF, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point in Forward direction"),           
             new MRUVariable(MRU5Variables.AccMonS, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point in Starboard direction"),           
             new MRUVariable(MRU5Variables.AccMonD_2, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point in Down direction"),           
             new MRUVariable(MRU5Variables.AccMonR, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) in the MRU R-axis direction"),           
             new MRUVariable(MRU5Variables.AccMonP, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) in the MRU P-axis direction"),           
             new MRUVariable(MRU5Variables.AccMonY, "[m/s2]", DataType.FFLOAT, "Linear accelration at the user monitoring point (MP) in the MRU Y-axis direction"),           
             new MRUVariable(MRU5Variables.PosMonN, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) according to geographic North"),           
             new MRUVariable(MRU5Variables.PosMonE, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) according to geographic East"),           
             new MRUVariable(MRU5Variables.PosMonD, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) according to geographic Down"),           
             new MRUVariable(MRU5Variables.PosMonF, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in Forward direction"),           
             new MRUVariable(MRU5Variables.PosMonS, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in Starboard direction"),           
             new MRUVariable(MRU5Variables.PosMonD_2, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in Down direction"),           
             new MRUVariable(MRU5Variables.PosMonR, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in the MRU R-axis direction"),           
             new MRUVariable(MRU5Variables.PosMonP, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in the MRU P-axis direction"),           
             new MRUVariable(MRU5Variables.PosMonY, "[m]", DataType.FFLOAT, "Linear position at the user measurement point (MP) in the MRU Y-axis direction"),           
             new MRUVariable(MRU5Variables.LA_PosMonD, "[m]", DataType.FFLOAT, "Lever arm compensated heave position. The mean position depends on the vessel tilt"),           
             new MRUVariable(MRU5Variables.VelMonN, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) according to geographic North"),           
             new MRUVariable(MRU5Variables.VelMonE, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) according to geographic East"),           
             new MRUVariable(MRU5Variables.VelMonD, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) according to geographic Down"),           
             new MRUVariable(MRU5Variables.VelMonF, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in Forward direction"),           
             new MRUVariable(MRU5Variables.VelMonS, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in Starboard direction"),           
             new MRUVariable(MRU5Variables.VelMonD_2, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in Down direction"),           
             new MRUVariable(MRU5Variables.VelMonR, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in the MRU R-axis direction"),           
             new MRUVariable(MRU5Variables.VelMonP, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in the MRU P-axis direction"),           
             new MRUVariable(MRU5Variables.VelMonY, "[m/s]", DataType.FFLOAT, "Linear velocity at the user measurement point (MP) in the MRU Y-axis direction"),           
             new MRUVariable(MRU5Variables.LA_VelMonD, "[m/s]", DataType.FFLOAT, "Lever arm compensated heave velocity. The mean velocity depends on the vessel tilt"),           
             new MRUVariable(MRU5Variables.Heave_period, "[s]", DataType.FFLOAT, "Estimated heave period"),           
             new MRUVariable(MRU5Variables.ExtSpeed, "[m/s]", DataType.FFLOAT, "Externally entered speed log signal"),           
             new MRUVariable(MRU5Variables.ExtHead, "[rad]", DataType.FFLOAT, "Externally entered heading signal"),              
             new MRUVariable(MRU5Variables.SampleTime_s, "[s]", DataType.FI32, "The point of time when the raw data measurements are sampled internally in the MRU"),           
             new MRUVariable(MRU5Variables.SampleTime_n, "[ns]", DataType.FI32, "Nano seconds part ditto"),           
             new MRUVariable(MRU5Variables.Time_ticks, "[5.00ms]", DataType.FI32, "Time from power on in time increment 4.39ms"),           
             new MRUVariable(MRU5Variables.Idle_index, "", DataType.FI32, "Shows RT-kernel idle time"),           
             new MRUVariable(MRU5Variables.Test_square, "[0,1]", DataType.FI32, "Test signal switching between 0 and 1 at 1 Hz"),           
             new MRUVariable(MRU5Variables.Date_time_s, "[s]", DataType.FI32, "Seconds since 1970.01.01 00:00.00 UTC"),           
             new MRUVariable(MRU5Variables.Date_time_n, "[ns]", DataType.FI32, "Nano seconds part ditto")           
        };
        /// <summary>
        /// Compares each entry's Name with source.ToString() and returns the first match; e.g.
        /// MRU5Variables.Roll is compared against "Roll".
        /// </summary>
        public static MRUVariable GetVariable(MRU5Variables source)
        {
            foreach (MRUVariable v in _mru5VariableList)
            {
                try
                {
                    // The string == operator is an exact, case-sensitive ordinal comparison.
                    if (v.Name == source.ToString())
                    {
                        return v;
                    }
                }
                catch (FormatException)
                {
                    // If the comparison above raises FormatException, the same entry is tried
                    // again ignoring case before the scan moves on.
                    if (string.Equals(v.Name, source.ToString(), StringComparison.OrdinalIgnoreCase))
                        return v;
                }                
            }
            // Reached only when no entry matched. The message carries the enum member's name so
            // the caller can see which variable is missing.
            throw new ArgumentException("MRU 5 data source unknown: " + source.ToString());
        }

        /// <summary>
        /// Returns the first entry whose Id converts to id with Convert.ToInt32; e.g. id 26 matches
        /// an entry whose Id converts to 26.
        /// </summary>
        public static MRUVariable GetVariableByID(int id)
        {
            foreach (MRUVariable v in _mru5VariableList)
            {
                try
                {
                    // An Id that cannot be converted raises FormatException, which is swallowed,
                    // so that entry is skipped and the scan continues with the next one.
                    if (Convert.ToInt32(v.Id)==id)
                        return v;
                }
                catch (FormatException) { }
            }
            // No convertible Id equalled id, so the caller gets an exception rather than null.
            throw new ArgumentException("MRU 5 data source unknown: " + id.ToString());

        }
        
        /// <summary>
        /// Builds a new DataSetObject for the requested preset, which the caller may change
        /// afterwards. DataInterval is never set here and keeps its default of 100.
        /// </summary>
        public static DataSetObject GetMRUDataSet(MRUDataSet dataSet)
        {
            DataSetObject dso = new DataSetObject();
            dso.MRUDataSet = dataSet;
            // In every case DataChannels is set before the first Add, because Add throws
            // OverflowException once the list holds that many entries. With the count left at 0,
            // even the first Add would fail. The number of Adds equals DataChannels in each case,
            // so adding a variable to a preset means raising its count too.
            switch (dataSet)
            { 
                case MRUDataSet.HMS:                    
                    dso.DataProtocol = MRU5DataFormat.MRUBIN;
                    // Four slots filled by Roll, Pitch, VelMonD and PosMonD; a fifth Add here
                    // would throw.
                    dso.DataChannels = 4;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.VelMonD);
                    dso.Add(MRU5Variables.PosMonD);
                    break;
                case MRUDataSet.UKSector:
                    dso.DataProtocol = MRU5DataFormat.MRUBIN;
                    // The same first four variables as HMS plus the three MRU-axis accelerations,
                    // so 4 + 3 = 7 channels.
                    dso.DataChannels = 7;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.VelMonD);
                    dso.Add(MRU5Variables.PosMonD);
                    dso.Add(MRU5Variables.AccMruGR);
                    dso.Add(MRU5Variables.AccMruGP);
                    dso.Add(MRU5Variables.AccMruGY);
                    break;
                case MRUDataSet.EM3000:
                    // The only preset in this switch that selects the EM3000 format instead of
                    // MRUBIN. Compared with HMS, it has Heading in place of VelMonD.
                    dso.DataProtocol = MRU5DataFormat.EM3000;
                    dso.DataChannels = 4;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.PosMonD);
                    dso.Add(MRU5Variables.Heading);
                    break;
                case MRUDataSet.VMM:
                    dso.DataProtocol = MRU5DataFormat.MRUBIN;
                    // 13 channels: three angles, three angular velocities, three velocities at the
                    // monitoring point, three accelerations at the monitoring point, and
                    // SampleTime_n.
                    dso.DataChannels = 13;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.Yaw);
                    dso.Add(MRU5Variables.VelAngR);
                    dso.Add(MRU5Variables.VelAngP);
                    dso.Add(MRU5Variables.VelAngY);
                    dso.Add(MRU5Variables.VelMonF);
                    dso.Add(MRU5Variables.VelMonS);
                    dso.Add(MRU5Variables.VelMonD);
                    dso.Add(MRU5Variables.AccMonF);
                    dso.Add(MRU5Variables.AccMonS);
                    dso.Add(MRU5Variables.AccMonD);
                    dso.Add(MRU5Variables.SampleTime_n);
                    break;
                case MRUDataSet.LPD:
                    dso.DataProtocol = MRU5DataFormat.MRUBIN;
                    // 14 channels: the twelve motion variables of VMM without SampleTime_n, plus
                    // PosMonD and PosMonS, so 12 + 2 = 14.
                    dso.DataChannels = 14;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.Yaw);
                    dso.Add(MRU5Variables.VelAngR);
                    dso.Add(MRU5Variables.VelAngP);
                    dso.Add(MRU5Variables.VelAngY);
                    dso.Add(MRU5Variables.PosMonD);
                    dso.Add(MRU5Variables.VelMonF);
                    dso.Add(MRU5Variables.VelMonS);
                    dso.Add(MRU5Variables.VelMonD);
                    dso.Add(MRU5Variables.AccMonF);
                    dso.Add(MRU5Variables.AccMonS);
                    dso.Add(MRU5Variables.AccMonD);
                    dso.Add(MRU5Variables.PosMonS);
                    break;
                // Any value without its own case gets four MRUBIN channels, with T_electronics as
                // the fourth variable.
                default:			        
                    // Includes MRUNormal
                    dso.DataProtocol = MRU5DataFormat.MRUBIN;
                    dso.DataChannels = 4;
                    dso.Add(MRU5Variables.Roll);
                    dso.Add(MRU5Variables.Pitch);
                    dso.Add(MRU5Variables.PosMonD);
                    dso.Add(MRU5Variables.T_electronics);
                    break;
            
            }
            // A duplicate or an excess Add above would have thrown before this point, so the
            // returned list has exactly DataChannels entries.
            return dso;
        }

    }
}
