/*
 * Running-statistics contract over samples of T, which must be IComparable and IConvertible; Count
 * is an unsigned 32-bit value.
 */
using System;

namespace Taltezo.Services.Statistics
{
	public interface IRunningAverage<T> where T : IComparable, IConvertible
	{
		void AddSample(T val);
		void Reset();

		T LastSample         { get; }
		T Average            { get; }
		T Max                { get; }
		T Min                { get; }
		T StandardDeviation  { get; }
		UInt32 Count		 { get; }
	}
}
