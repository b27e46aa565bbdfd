/*
 * Predicts where a vessel will be a given number of seconds ahead, starting from its reference
 * point, speed and course. It moves along a Loxodrome rhumb line or, when rate-of-turn prediction
 * is on, around a turning circle. The settings are static and shared by all instances.
 */
using System;

namespace Taltezo.Services.Ais
{
	/// <summary>
	/// Summary description for VesselPathPrediction.
	/// </summary>
	public class VesselPathPrediction
	{
		//Use rate of turn to calculate path.
		private static bool use_rot_prediction = false;
		// Give timestamps up to maxtime seconds ahead
		private static int maxtime = 180; // 3 minutes
		// Give a new timestamp every interval seconds
		private static int interval = 10; // 10 seconds
		private Taltezo.Services.GeoLib.IGeoCalc geocalc;


		public static int MaxPredictionTime
		{
			get { return maxtime;}
			set { maxtime = value; }
		}

		public static int PredictionInterval
		{
			get { return interval; }
			set { interval = value; }
		}

		public VesselPathPrediction()
		{
			geocalc = new Taltezo.Services.GeoLib.Calculations.Loxodrome();
		}

		public static bool RateOfTurnPrediction
		{
			get { return use_rot_prediction;}
			set { use_rot_prediction = value;}
		}

		//Predict vessel position x seconds ahead
		public Taltezo.Services.GeoLib.Geog PredictPath(VesselInformation vi , Double seconds)
		{
			// No reference point or NaN seconds returns null. Unknown or zero speed, or a time of
			// zero or less, returns the reference point unchanged.
			if (vi.ReferencePoint == null)
				return null;
			
			if (double.IsNaN(vi.SOG)||vi.SOG==0)
 				return vi.ReferencePoint;
			
			if (Double.IsNaN(seconds))
				return null;
			
			if (seconds <= 0)
				return vi.ReferencePoint;

			// With speed known but neither COG nor HDG there is no direction to move in. When both
			// exist, COG wins.
			if(double.IsNaN(vi.COG) && double.IsNaN(vi.HDG) && !Double.IsNaN(vi.SOG))
			{
				return null;
			}

			double heading  = double.IsNaN(vi.COG)? vi.HDG : vi.COG;
			// SOG is treated as knots. For example, 10 knots over 60 s gives about 5.144 m/s × 60
			// ≈ 308.7 m.
			double distance = Taltezo.Services.Conversion.Units.Knots2mps(vi.SOG) * seconds;

			Taltezo.Services.GeoLib.Geog pos = new Taltezo.Services.GeoLib.Geog();

			if(use_rot_prediction && !double.IsNaN(vi.ROT)&& vi.ROT!=0 && Math.Abs(vi.ROT) < Taltezo.Services.Conversion.Units.DegToRad(720))
			{
				// Dividing ROT by 60 and multiplying by seconds gives the turned angle, so ROT is
				// taken per minute. The radius is arc length divided by angle.
				double deltaAngle = vi.ROT / 60 * seconds;
				double radius = distance / deltaAngle;
				// The centre is computed once and stored on vi. Later predictions for the same
				// vessel reuse it until RotationCenter is cleared.
				if(vi.RotationCenter == null)
				{
					Taltezo.Services.GeoLib.Geog center = new Taltezo.Services.GeoLib.Geog();
					// Center of Dynamic Position
					geocalc.MovePoint(vi.ReferencePoint , Math.PI/2.0 + heading , 0 , radius , out center);
					vi.RotationCenter = center;
				}

				geocalc.MovePoint(vi.RotationCenter , heading + deltaAngle - Math.PI/2.0 ,0.0 , radius , out pos);
			}
			else
			{
				geocalc.MovePoint(vi.ReferencePoint , heading , 0 , distance, out pos);
			}

			return pos;
		}
	}
}
