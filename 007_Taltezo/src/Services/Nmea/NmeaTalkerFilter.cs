/*
 * Rewrite filter that sets the Talker of every sentence it processes to the value given at
 * construction.
 */
namespace Taltezo.Services.Nmea
{
    public class NmeaTalkerFilter : INmeaFilter
    {
        private readonly string _fixedTalker;

        public NmeaTalkerFilter(string fixedTalker)
        {
            _fixedTalker = fixedTalker;
        }

        void INmeaFilter.Process(ref NmeaSentence sentence)
        {
            sentence.Talker = _fixedTalker;
        }
    }
}
