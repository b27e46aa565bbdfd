namespace Taltezo.Services.GeoLib
{
  public interface IGeoCalc
  {
    /// <summary>
    /// Name of the implementation.
    /// </summary>
    string Name { get; }

    /// <summary>
    /// Cross-track distance from the line out of from along azimuth, in radians, to the point to;
    /// the other overload builds the line from two points.
    /// </summary>
    GeocalcResult DistanceOffCourse(Geog from, double azimuth, Geog to, out double xte);
    GeocalcResult DistanceOffCourse(Geog from, double azimuth, Geog to, EllipsoidType ell, out double xte);
    GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, out double xte);
    GeocalcResult DistanceOffCourse(Geog from, Geog now, Geog to, EllipsoidType ell, out double xte);

    /// <summary>
    /// Calculates azimuth, elevation angle and distance from the position represented by the first parameter "from" 
    /// to the position represented by the second parameter "to" using the default ellipsoid.
    /// </summary>
    /// <param name="from">The location from which the distance will be calculated.</param>
    /// <param name="to">The location to which the distance will be calculated.</param>
    /// <param name="azimuth">The azimuth of the vector with the origin "from" and target "to" in radians.</param>
    /// <param name="elevation">The elevation angle of the vector with the origin "from" and target "to" in radians.</param>
    /// <param name="dist">The 3-dim. distance between the points in meters.</param>
    /// <returns></returns>
    GeocalcResult AzElDist(Geog from, Geog to, out double azimuth, out double elevation, out double dist);
    /// <summary>
    /// With slant set, the slant distance is used instead of the default; the overload without it
    /// leaves the choice to the implementation.
    /// </summary>
    GeocalcResult AzElDist(Geog from, Geog to, out double azimuth, out double elevation, out double dist, bool slant);

    /// <summary>
    /// Calculates azimuth, elevation angle and distance from the position represented by the first parameter "from" 
    /// to the position represented by the second parameter "to" using the ellipsoid specified by the parameter "ell".
    /// </summary>
    /// <param name="from">The location from which the distance will be calculated.</param>
    /// <param name="to">The location to which the distance will be calculated.</param>
    /// <param name="ell">The ellipsoid to use for the calculations.</param>
    /// <param name="azimuth">The azimuth of the vector with the origin "from" and target "to" in radians.</param>
    /// <param name="elevation">The elevation angle of the vector with the origin "from" and target "to" in radians.</param>
    /// <param name="dist">The 3-dim. distance between the points in meters.</param>
    /// <returns></returns>
    GeocalcResult AzElDist(Geog from, Geog to, EllipsoidType ell, out double azimuth, out double elevation, out double dist);
    GeocalcResult AzElDist(Geog from, Geog to, EllipsoidType ell, out double azimuth, out double elevation, out double dist, bool slant);

    /// <summary>
    /// Method used to calculate new position based on input vector.
    /// </summary>
    /// <param name="from">start position</param>
    /// <param name="azim">azimuth angle of relative vector [rad]</param>
    /// <param name="elevation">elevation angle of relative vector [rad]</param>
    /// <param name="distance">distance of relative vector [meter] </param>
    /// <param name="to">output, calculated new position</param>
    /// <returns>System error code</returns>
    GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, out Geog to);
    /// <summary>
    /// The slant flag has the same meaning as in AzElDist.
    /// </summary>
    GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, out Geog to, bool slant);

    /// <summary>
    /// Method used to calculate new position based on input vector.
    /// </summary>
    /// <param name="from">start position</param>
    /// <param name="azim">azimuth angle of relative vector [rad]</param>
    /// <param name="elevation">elevation angle of relative vector [rad]</param>
    /// <param name="distance">distance of relative vector [meter] </param>
    /// <param name="ell">ellipsoid to be used</param>
    /// <param name="to">output, calculated new position</param>
    /// <returns>System error code</returns>
    GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, EllipsoidType ell, out Geog to);
    GeocalcResult MovePoint(Geog from, double azim, double elevation, double distance, EllipsoidType ell, out Geog to, bool slant);

  }
}
