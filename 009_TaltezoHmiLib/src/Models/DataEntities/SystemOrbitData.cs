/*
 * Converts GPS and GLONASS almanac sets received as DAP structures into the almanac types used by
 * satellite prediction. Each static method allocates a fresh target set. For every entry in the
 * source array, it creates a new almanac object and assigns that object field for field from the
 * source entry, leaving the source untouched.
 */
using Taltezo.Services.Calculations.SatellitePrediction;
using Taltezo.Services.DataStructures.DapSwLib;
using Taltezo.Services.DataStructures.DapNavEngine;


namespace Taltezo.HmiLib.Models.DataEntities
{
    public class SystemOrbitData
    {
        #region Conversion from DAP structures to task specific structures

        /// <summary>
        /// The loop runs over the source length and writes into alm.Alm at the same index, so the
        /// array that GpsAlmdata provides must have at least that many slots.
        /// </summary>
        public static GpsAlmdata ToGpsAlmdata(SxGpsAlmdata sxalm)
        {
            GpsAlmdata alm;

            alm = new GpsAlmdata();

            for (int i = 0; i < sxalm.Alm.Length; i++)
            {
                // A new object is made for each entry, so the result shares no almanac instances
                // with the target's previous contents.
                alm.Alm[i] = new GpsAlmanac();

                alm.Alm[i].AWn = sxalm.Alm[i].AWn;
                alm.Alm[i].Time = sxalm.Alm[i].Time;
                alm.Alm[i].toa = sxalm.Alm[i].toa;
                alm.Alm[i].sqrta = sxalm.Alm[i].sqrta;
                alm.Alm[i].ecc = sxalm.Alm[i].ecc;
                alm.Alm[i].isub0 = sxalm.Alm[i].isub0;
                alm.Alm[i].odot = sxalm.Alm[i].odot;
                alm.Alm[i].osub0 = sxalm.Alm[i].osub0;
                alm.Alm[i].omega = sxalm.Alm[i].omega;
                alm.Alm[i].msub0 = sxalm.Alm[i].msub0;
                alm.Alm[i].health = sxalm.Alm[i].health;
            }
            return alm;
        }

        public static GloAlmdata ToGloAlmdata(SxGloAlmdata sxalm)
        {
            GloAlmdata alm;

            alm = new GloAlmdata();

            // The same index rule applies as for GPS: alm.Alm must be at least as long as
            // sxalm.Alm.
            for (int i = 0; i < sxalm.Alm.Length; i++)
            {
                alm.Alm[i] = new GloAlmanac();

                alm.Alm[i].svfrnr = sxalm.Alm[i].svfrnr;
                alm.Alm[i].health = sxalm.Alm[i].health;
                alm.Alm[i].ecc = sxalm.Alm[i].ecc;
                alm.Alm[i].rdn = sxalm.Alm[i].rdn;
                alm.Alm[i].ci = sxalm.Alm[i].ci;
                alm.Alm[i].lofan = sxalm.Alm[i].lofan;
                alm.Alm[i].rtlofan = sxalm.Alm[i].rtlofan;
                alm.Alm[i].omega = sxalm.Alm[i].omega;
                alm.Alm[i].af0 = sxalm.Alm[i].af0;
                alm.Alm[i].af1 = sxalm.Alm[i].af1;
                alm.Alm[i].svco = sxalm.Alm[i].svco;
                alm.Alm[i].MSat = sxalm.Alm[i].MSat;
                alm.Alm[i].yearInterval = sxalm.Alm[i].yearInterval;
                alm.Alm[i].tauC = sxalm.Alm[i].tauC;
                alm.Alm[i].tauGps = sxalm.Alm[i].tauGps;
                alm.Alm[i].B1 = sxalm.Alm[i].B1;
                alm.Alm[i].B2 = sxalm.Alm[i].B2;
                alm.Alm[i].KP = sxalm.Alm[i].KP;
            }
            return alm;
        }

        #endregion
    }
}
