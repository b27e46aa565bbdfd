using System;
using System.Collections.Generic;

namespace Taltezo.Services.Sensors
{
	/// <summary>
	/// Identifies a sensor by its kind and its index within that kind; equal kind and index give
	/// equal keys.
	/// </summary>
	public struct SensorKey<T> : IEquatable<SensorKey<T>>
	{
		public SensorKey(T kind, uint index)
			: this()
		{
			Kind = kind;
			Index = index;
		}

		public T Kind { get; private set; }

		public uint Index { get; private set; }

		public bool Equals(SensorKey<T> other)
		{
			return EqualityComparer<T>.Default.Equals(Kind, other.Kind) && Index == other.Index;
		}

		public override bool Equals(object obj)
		{
			return obj is SensorKey<T> && Equals((SensorKey<T>)obj);
		}

		public override int GetHashCode()
		{
			return EqualityComparer<T>.Default.GetHashCode(Kind) * 397 ^ (int)Index;
		}
	}
}
