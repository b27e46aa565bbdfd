namespace Taltezo.Services.Ais
{
	public enum	ClassBUnitType
	{
		SOTDMA = 0,	//!< Class B unit with SOTDMA
        CS = 1		//!< Class B unit with "CS"
	}
}
