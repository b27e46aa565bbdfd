using System;
using System.ComponentModel;

namespace Taltezo.ClientConfiguration.GenericConfiguration.Model.Utility
{
	/// <summary>
	/// This class represents a type constrained by a set of values.
	/// </summary>
	[DefaultProperty("Value"), Editor(typeof(ContrainedTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
	class ConstrainedType
	{
		/// <summary>
		/// Gets or sets the type.
		/// </summary>
		/// <value>The type.</value>
		public Type Type
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		/// <value>The value.</value>
		public object Value
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the set of constraints.
		/// </summary>
		/// <value>The constraints.</value>
		public object[] Constraints
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the value is restricted to the 
		/// values specified in the constraint collection.
		/// </summary>
		/// <value><c>true</c> if strict; otherwise, <c>false</c>.</value>
		public bool Strict
		{
			get;
			set;
		}

		/// <summary>
		/// String representation of this type.
		/// </summary>
		public override string ToString()
		{
			// Throws NullReferenceException while Value is null.
			return this.Value.ToString();
		}
	}
}
