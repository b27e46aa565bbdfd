namespace Taltezo.Services.Ais
{
	public enum OnOff
	{
		Off = 0,  //!< Off
        On = 1    //!< On
	}
}
