using System;
using Taltezo.Services.Nmea;

namespace Taltezo.Services.Ais
{
    /// <summary>
    /// Message type 1 (scheduled position report, class A); types 2 and 3 share the layout:
    /// navigational status, rate of turn, the motion block, manoeuvre indicator, RAIM and SOTDMA
    /// state (168 bits).
    /// </summary>
    public class VdlMsg1 : VdlPositionReport
    {
        public VdlMsg1(NmeaSentence s)
            : this(s, 1)
        {
        }

        /// <summary>
        /// Lets types 2 and 3 decode this layout while recording their own message number.
        /// </summary>
        protected VdlMsg1(NmeaSentence s, int msgno)
        {
            SetCommonFields(s, msgno);
            if (Complete)
            {
                Decode();
            }
        }

        public override void Reset()
        {
            navstatus = AisNavigationalStatus.Default;
            rot = -128;
            ResetMotion();
            raim = false;
            commState = new comstSOTDMA();
        }

        protected override bool ProcessMessage()
        {
            try
            {
                if (vdlmsg.Length >= 21)
                {
                    bitsandbytes bab = new bitsandbytes();
                    // Every read happens in wire order, so the cursor stays aligned.
                    GetVDLMsgID(ref bab);
                    GetRepeatIndicator(ref bab);
                    GetSourceMMSI(ref bab);
                    navstatus = GetNavigationalStatus(ref bab);
                    rot = GetROT(ref bab);
                    GetMotion(ref bab);
                    GetSpare(ref bab, 2);   // manoeuvre indicator
                    GetSpare(ref bab, 3);
                    raim = GetRAIM(ref bab);
                    commState = GetSOTDMA(ref bab);
                    return true;
                }
            }
            catch (Exception) { }
            return false;
        }

        public AisNavigationalStatus NavigationalStatus
        {
            get { return navstatus; }
        }

        /// <summary>
        /// Rate of turn as sent: (ROT in degrees per minute / 4.733)^2 with its sign; -128 means
        /// not available, +/-127 turning faster than 5 degrees per 30 s.
        /// </summary>
        public sbyte ROTAIS
        {
            get { return rot; }
        }

        /// <summary>
        /// Rate of turn in degrees per minute, NaN when not available.
        /// </summary>
        public double ROT
        {
            get
            {
                if (rot == -128)
                    return double.NaN;
                double r = rot / 4.733;
                return Math.Sign(rot) * r * r;
            }
        }

        public bool RAIM
        {
            get { return raim; }
        }

        AisNavigationalStatus navstatus = AisNavigationalStatus.Default;
        sbyte rot = -128;
        bool raim;
        comstSOTDMA commState;
    }
}
