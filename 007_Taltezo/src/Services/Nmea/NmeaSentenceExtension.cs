using System;
using System.Linq;
using Taltezo.Services.i18n;

namespace Taltezo.Services.Nmea
{
    public static class NmeaSentenceExtension
    {
        /// <summary>
        /// Get the value in an NMEASentence from a specified index. Converts the string value to the specified type
        /// using the invariant English culture
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sentence"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static T GetValue<T>(this NmeaSentence sentence, int index)
        {
            // Goes through ENFormat.FrameworkCulture so that decimal points in sentence fields
            // parse the same on any machine locale. Throws if the text cannot convert to T.
            return (T)Convert.ChangeType(sentence[index], typeof(T), ENFormat.FrameworkCulture);
        }

        /// <summary>
        /// Set the value in an NMEASentence at a specified index. Converts the input value into a string
        /// using the invariant English culture on it.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="sentence"></param>
        /// <param name="index"></param>
        /// <param name="value"></param>
        public static void SetValue<T>(this NmeaSentence sentence, int index, T value)
        {
            // Uses the same culture as GetValue, so a written value reads back as the same value.
            sentence[index] = Convert.ToString(value, ENFormat.FrameworkCulture);
        }

    }

}
