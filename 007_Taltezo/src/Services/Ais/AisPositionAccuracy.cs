namespace Taltezo.Services.Ais
{
	public enum AisPositionAccuracy
	{
		Undefined = 0,	//!< Undefined
		Low = 1,	//!< Accuracy >= 10m
		High = 2, 	//!< Accuracy < 10m
	}
}
