using System;

namespace Taltezo.HmiLib.VesselShape.Common
{
    /// <summary>
    /// A vessel shape could not be made or changed as specified.
    /// </summary>
    public class VesselSpecificationException : Exception
    {
        public VesselSpecificationException(string message) : base(message)
        {
        }
    }

    /// <summary>
    /// A vessel image or outline file is missing.
    /// </summary>
    public class VesselFileNotFoundException : VesselSpecificationException
    {
        public VesselFileNotFoundException(string fileName) : base("Vessel file not found: " + fileName)
        {
            FileName = fileName;
        }

        public string FileName { get; private set; }
    }
}
