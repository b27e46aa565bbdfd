namespace Taltezo.Services.Nmea
{
	/// <summary>
	/// Field indices of a sentence; field 0 is the address.
	/// </summary>
	public enum SentenceField
	{
		Field1 = 1,
		Field2,
		Field3,
		Field4,
		Field5,
		Field6,
		Field7,
		Field8,
		Field9
	}

	/// <summary>
	/// Fields of a VTG sentence with the mode indicator, the address included.
	/// </summary>
	public enum VTG_FieldCount
	{
		FieldCount = 10
	}
}
