using System.Drawing;

namespace Taltezo.UI.Drawing
{
	/// <summary>
	/// Gives the variant of an image for the current colour mode.
	/// </summary>
	public class CaldeviaImages
	{
		/// <summary>
		/// In DayWhite the image is returned as it is; in the other modes a copy whose pixels are
		/// shaded like CaldeviaColours.GetColour(Color) shades a colour.
		/// </summary>
		public static Image GetImage(Image image)
		{
			if (image == null || CaldeviaColours.ColourMode == ColourMode.DayWhite)
			{
				return image;
			}
			Bitmap result = new Bitmap(image);
			for (int y = 0; y < result.Height; y++)
			{
				for (int x = 0; x < result.Width; x++)
				{
					result.SetPixel(x, y, CaldeviaColours.GetColour(result.GetPixel(x, y)));
				}
			}
			return result;
		}
	}
}
