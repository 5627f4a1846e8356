using System;
using System.Windows.Media;

namespace EC2.Utils
{
  /// <summary>
  /// Генерирует "почти случайные" цвета
  /// </summary>
  public class ColorGenerator
  {
    /// <summary>
    /// Разбивает цветовое пространство на "пять рядов по восемь цветов" (5*8=40).
    /// Последовательные выборки в рамках каждого ряда дают очень контрастные цвета,
    /// но повторяются по рядам. Добавление смещения тона, насыщенности и яркости от ряда к ряду
    /// позволяет получить 40 различных цветов.
    /// </summary>
    public static Color GetColor(int colorNumber)
    {
      // Row steps once every 8 numbers and repeats after 40, so numbers 40 apart give the same
      // colour.
      int row = (colorNumber / 8) % 5;       // самое медленно меняющееся значение - "ряд" (очень мало групп в палитре)
      const double rowOffset = 45d;          // и увеличиваем цветовой сдвиг от ряда к ряду
      // Rows shift hue by 9 degrees, e.g. number 9: row 1, hue (405+9)%360 = 54.
      double hueOffset = row * (rowOffset / 5) % rowOffset;

      // Consecutive numbers step 45 degrees, giving eight widely spaced hues per row.
      var hue = (colorNumber * rowOffset + hueOffset) % 360;
      // Each row lowers saturation by 0.12 and brightness by 0.15; row 4 gives 0.52 and 0.32.
      var saturation = 1 - 0.12 * row;
      var brightness = 0.92 - 0.15 * row;

      return ColorFromHSB(hue, saturation, brightness);
    }

    /// <summary>
    /// Создать по описанию цвета HSB (hue, saturation, brightness)
    /// </summary>
    public static Color ColorFromHSB(double hue, double saturation, double brightness)
    {
      double br = brightness;
      double hu = hue;
      double sa = saturation;

      if (br < 0) br = 0;
      else if (br > 1) br = 1;
      if (hu < 0) hu = 0;
      else if (hu > 360) hu = 360;
      if (sa < 0) sa = 0;
      else if (sa > 1) sa = 1;

      double r;
      double g;
      double b;
      if (sa == 0)
      {
        r = g = b = br;
      }
      else
      {
        double h = hu / 60;
        // Hue 360 gives sector 6, which falls to the default and yields black.
        int i = (int)System.Math.Floor(h);
        double f = h - i;
        double p = br * (1 - sa);
        double q = br * (1 - sa * f);
        double t = br * (1 - sa * (1 - f));

        switch (i)
        {
          case 0:
            r = br;
            g = t;
            b = p;
            break;
          case 1:
            r = q;
            g = br;
            b = p;
            break;
          case 2:
            r = p;
            g = br;
            b = t;
            break;
          case 3:
            r = p;
            g = q;
            b = br;
            break;
          case 4:
            r = t;
            g = p;
            b = br;
            break;
          case 5:
            r = br;
            g = p;
            b = q;
            break;
          default:
            r = g = b = 0;
            break;
        }
      }

      // Rounds each channel to the nearest of 0 to 255 and clamps it into the byte range.
      int ir = Convert.ToInt32(r * 255);
      int ig = Convert.ToInt32(g * 255);
      int ib = Convert.ToInt32(b * 255);

      if (ir < 0) ir = 0;
      else if (ir > 255) ir = 255;
      if (ig < 0) ig = 0;
      else if (ig > 255) ig = 255;
      if (ib < 0) ib = 0;
      else if (ib > 255) ib = 255;

      return Color.FromRgb((byte)ir, (byte)ig, (byte)ib);
    }
  }
}
