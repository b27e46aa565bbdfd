/*
 * Maps SBL data type ids to default .NET values and finds the type id of a few primitive values.
 */
using System.Xml;
using System.Collections;

namespace Taltezo.Services.SBL
{
    public class SBLTypes
    {
        /// <summary>
        /// Values after _NONE = 0 are implicit, so INT is 1 and NAVIGATION is 11; inserting a
        /// member renumbers every member after it.
        /// </summary>
        public enum TypeId
        {
	        _NONE = 0,

            // C++ primitives
            INT,
            DOUBLE,
            STRING,

            // Taltezo xml
            CONFIGURATION,

            // Taltezo binary
            MPDATA,
	        DEVICESTATUS,
            EVENTS,
	        METEOROLOGYDATA,
	        MRU_VMM,
	        HEADING,
            NAVIGATION,
        };

        /// <summary>
        /// Returns a boxed 0, 0.0, an empty string, a new XmlDocument or a new Hashtable for the
        /// five handled ids; every other id, _NONE included, gives null.
        /// </summary>
        public static object CreateInstance(TypeId typeId)
        {
            switch (typeId)
            {
                case TypeId.INT:
                    return 0;
                case TypeId.DOUBLE:
                    return 0.0;
                case TypeId.STRING:
                    return "";
                case TypeId.CONFIGURATION:
                    return new XmlDocument();
                case TypeId.MRU_VMM:
                    return new Hashtable();
                default:
                    return null;
            }
        }

        /// <summary>
        /// Recognises only int, double and string; anything else, null included, gives _NONE.
        /// </summary>
        public static TypeId GetTypeId(object obj)
        {
            if (obj is int)
            {
                return TypeId.INT;
            }

            if (obj is double)
            {
                return TypeId.DOUBLE;
            }

            if (obj is string)
            {
                return TypeId.STRING;
            }

            return TypeId._NONE;
        }
    }
}
