using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace Torlafen.CommonComp
{
	public class GraphicProp
	{
		/// <summary>
		/// Zwraca przeskalowany obrazek wymaganego rozmiaru
		/// </summary>
		/// 
		public static Bitmap GetResizedImage(Image image, int width, int height)
		{
			// Stretches to exactly width×height without keeping the aspect ratio. Any failure,
			// such as a zero size, returns null instead of throwing.
			try{
				Rectangle destRect = new Rectangle(0, 0, width, height);
				Bitmap destImage = new Bitmap(width, height); 
				// Copies the source DPI so the result is not rescaled again when drawn.
				destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);
				using (Graphics graphics = Graphics.FromImage(destImage))
				{
					graphics.CompositingMode = CompositingMode.SourceCopy;
					graphics.CompositingQuality = CompositingQuality.HighQuality;
					graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
					graphics.SmoothingMode = SmoothingMode.HighQuality;
					graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

					using (ImageAttributes wrapMode = new ImageAttributes())
					{
						// Mirrored tiling gives interpolation real neighbouring pixels at the
						// edges, which avoids a faint border.
						wrapMode.SetWrapMode(WrapMode.TileFlipXY);
						graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, wrapMode);
					}
				}
				return destImage;
			}catch(Exception){
				return null;
			}
		}
		
		
		/// <summary>
		/// Zwraca slowo przycięte do podanej szerokosci z trzema kropkami na koncu.
		/// </summary>
		/// <param name="word">Slowo do obcięcia</param>
		/// <param name="width">Dopuszczalna szerokosc slowa</param>
		/// <param name="g">Miejsce na ekranie w ktorym ma być narysowany tekst</param>
		/// <param name="font">Czcionka w ktorej ma być narysowany tekst</param>
		/// <returns>Przycięte slowo</returns>
		public static string CutTheWord(string word, int width, Graphics g, Font font)
		{
			// Null or empty input returns null, not an empty string.
			if (string.IsNullOrEmpty(word)) return null;
			SizeF sizeF = g.MeasureString(word, font);
			if (sizeF.Width <= width ) return word;
			string output = word;
			while (sizeF.Width > width )
			{
				if (output.Length <= 1) break;
				// Drops two characters per pass until the text fits or one character or less
				// remains, so 10 characters become 8, then 6.
				output = output.Substring(0, output.Length - 2);
				sizeF = g.MeasureString(output + "...",font);
			}
			
			if (output.Length == word.Length) return word;
			return output + "...";
		}
		
	}
}
