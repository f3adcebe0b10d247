/*
 * Builds a fixed palette of shades at construction, leaving out any shade whose ARGB value equals
 * the excluded colour. It hands the shades out in order and wraps to the start after the last one;
 * the indexer and Count read the palette directly.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Torlafen.MapControl
{
  public class MapObjectsColors
  {
    int ColorIndex = 0;
    List<Color> Palette = new List<Color>();
    Color WithoutColor = Color.Black;

    public MapObjectsColors()
    {
      SetupPallete();
    }

    public MapObjectsColors(Color withoutColour)
    {
      WithoutColor = withoutColour;
      SetupPallete();
    }

    /// <summary>
    /// Shades rise from 127 in steps of 32 (127, 159, 191, 223, 255); the red and the gray/yellow
    /// runs stop early, so at most 31 colours are added.
    /// </summary>
    private void SetupPallete()
    {
      int minColor = 127;
      int step = 32;

      for (int i = 0; i < 5; i++)
      {
        if (i < 3) AddColor(Color.FromArgb(minColor + i * step, 0, 0));
        AddColor(Color.FromArgb(0, minColor + i * step, 0));
        AddColor(Color.FromArgb(0, 0, minColor + i * step));

        if (i < 4)
        {
          AddColor(Color.FromArgb(31 + i * step, 31 + i * step, 31 + i * step));
          AddColor(Color.FromArgb(minColor + i * step, minColor + i * step, 0));
        }

        AddColor(Color.FromArgb(minColor + i * step, 0, minColor + i * step));
        AddColor(Color.FromArgb(0, minColor + i * step, minColor + i * step));
      }
    }

    private void AddColor(Color color)
    {
      if (WithoutColor.ToArgb() != color.ToArgb())
        Palette.Add(color);
    }

    /// <summary>
    /// With 31 colours, the call that returns index 30 resets the index, so the next call returns
    /// index 0 again.
    /// </summary>
    public Color GetNextColor()
    {
      Color c = Palette[ColorIndex];
      ColorIndex++;
      if (ColorIndex >= Palette.Count)
        ColorIndex = 0;
      return c;
    }

    public Color this[int index]
    {
      get { return Palette[index]; }
    }

    public int Count
    {
      get { return Palette.Count; }
    }   
  }
}
