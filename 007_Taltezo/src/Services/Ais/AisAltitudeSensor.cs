namespace Taltezo.Services.Ais
{
	public enum AisAltitudeSensor
	{
		GNSS = 0,			//!< GNSS
		Barometric = 1	//!< dependent on Quantity type; possible values: barometric
	}
}
