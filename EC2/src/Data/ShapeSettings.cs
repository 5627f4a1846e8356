/*
 * Holds the geometry inputs of one cross-section: its type, overall size, flange sizes, rod layout
 * and cover distances. Most dimension setters run a range check that depends on the current
 * SectionType, on UseD1D2 and on the other stored values. A rejected value is kept out without an
 * error, and a change notification is raised either way. Area and Perimeter are cached in fields
 * that hold NaN until they are read, and setters that change the geometry they use put NaN back.
 * Because each check reads the other stored values, the order of assignments matters, so every
 * static Setup method sets SectionType and LoadStyle before any dimension.
 */
using System;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;
using EC2.Math;
using BraveRex.Data;

namespace EC2.Data
{
  /// <summary>
  /// Строка в таблице создания типа А
  /// </summary>
  public class ShapeSettings : BaseData
  {
    /// <summary>
    /// Selects which shape rules apply in every range check and which area and perimeter formula is
    /// used.
    /// </summary>
    private SectionType m_type;   // Тип сечения
    /// <summary>
    /// Together with m_type this decides UseD1D2, which switches the checks between the single
    /// cover m_distToEdge and the separate top and bottom covers.
    /// </summary>
    private LoadsType m_loadType;     // Тип расчётов

    /// <summary>
    /// Read only for polygonal sections. The default of 6 keeps PI / VertexCount in the checks
    /// finite from the start.
    /// </summary>
    private int m_vertexCount;              // Количество вершин
    private double m_diam;                  // Диаметр описанной окружности
    
    private int m_rodCount;                 // Количество продольных стержней
    private double m_rodDiam;               // Диаметр продольных стержней
    
    private double m_topDstToEdge;          // Расстояние от верха сечения до оси стержней
    private double m_botDstToEdge;          // Расстояние от низа сечения до оси стержней 
    /// <summary>
    /// Single cover used by the checks when UseD1D2 is false. m_topDstToEdge and m_botDstToEdge
    /// take its place when it is true.
    /// </summary>
    private double m_distToEdge;            // Расстояние от края сечения до оси стержней

    /// <summary>
    /// Public field with no check and no notification. It plays no part in area, perimeter or any
    /// range check.
    /// </summary>
    public Point2d Origin;                  // Координаты центра сечения
    /// <summary>
    /// For the flanged shapes this is the web width, and the checks keep it narrower than each
    /// flange.
    /// </summary>
    private double m_width;                 // Габаритная ширина или ширина стенки для того чтобы cписок габаритов был всегда
    private double m_height;                // Габаритная высота
    private double m_topFlangeHeight;       // Высота верхней полки
    private double m_topFlangeWidth;        // Ширина верхней полки 
    private double m_botFlangeHeight;       // Высота нижней полки 
    private double m_botFlangeWidth;        // Ширина нижней полки 
    /// <summary>
    /// area and perimetr hold NaN as a "not computed" mark, and Area and Perimeter fill them on
    /// first read.
    /// </summary>
    private double area;                    // Площадь сечения
    private double perimetr;                // Периметр сечения

    public ShapeSettings()
    {
      m_type = SectionType.Rectangular;
      m_diam = 1;
      m_vertexCount = 6;
      m_distToEdge = 0.05;
      m_topDstToEdge = 0.05;
      m_botDstToEdge = 0.05;
      Origin = new Point2d(0.6, 0.6);
      m_rodCount = 6;
      m_rodDiam = 0.1;
      m_width = 0.3;
      m_height = 0.6;
      m_topFlangeHeight = 0.2;
      m_topFlangeWidth = 0.7;
      m_botFlangeHeight = 0.2;
      m_botFlangeWidth = 0.5;      
      // Starting with NaN makes the first read compute from the defaults, e.g. an area of 0.3 ×
      // 0.6 = 0.18 for the default rectangle.
      area = double.NaN;
      perimetr = double.NaN;
    }

    /// <summary>
    /// Only the type is replaced, and every dimension keeps its default. A later polygon check
    /// therefore still compares against diameter 1 and six vertices until those are set.
    /// </summary>
    public ShapeSettings(SectionType type)
      : this()
    {
      m_type = type;
    }

    public SectionType SectionType
    {
      get
      {
        return m_type;
      }
      set
      {
        // The equality test stops a repeated assignment from clearing the cache and raising
        // notifications.
        if (m_type != value)
        {
          m_type = value;
          // The cached figures are cleared because the formula itself changes. Stored dimensions
          // are not rechecked against the rules of the new type.
          ResetAreaPerimetr();
          OnPropertyChanged("SectionType");
          // UseD1D2 depends on the type, so listeners of UseD1D2 are told as well.
          OnPropertyChanged("UseD1D2");
        }
      }
    }

    /// <summary>
    /// The XmlElement attribute puts LoadStyle in its own XML namespace when serialized, setting it
    /// apart from the other elements.
    /// </summary>
    [XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
    public LoadsType LoadStyle
    {
      get
      {
        return m_loadType;
      }
      set
      {
        // The cache is not cleared here because neither formula reads the load style. The change
        // can only flip UseD1D2.
        if (m_loadType != value)
        {
          m_loadType = value;
          OnPropertyChanged("LoadStyle");
          OnPropertyChanged("UseD1D2");
        }
      }
    }

    /// <summary>
    /// Looks up a display name in SectionDescriptionMap.Names, keyed by the current type.
    /// </summary>
    public string Description { get { return SectionDescriptionMap.Names[m_type]; } }

    /// <summary>
    /// Количество вершин.
    /// </summary>
    public int VertexCount
    {
      get { return m_vertexCount; }
      set
      {
        // The check fails unless the type is already Polygonal, so VertexCount cannot change while
        // another type is active.
        if (m_vertexCount != value && IsVertexCountWithinRange(value))
        {
          m_vertexCount = value;
          if (SectionType == SectionType.Polygonal)
            ResetAreaPerimetr();
        }
        // This is raised even when the value was rejected, so a listener that re-reads the
        // property gets the unchanged value. The same pattern holds in the setters below.
        OnPropertyChanged("VertexCount");
      }
    }

    private bool IsVertexCountWithinRange(int a)
    {
      SectionType type = SectionType;
      // Requires at least three vertices, which also keeps PI / VertexCount well defined in the
      // diameter and cover checks.
      return type == SectionType.Polygonal && a > 2;
    }

    /// <summary>
    /// Диаметр описанной окружности.
    /// </summary>
    public double Diameter
    {
      get { return m_diam; }
      set
      {
        if (m_diam != value && IsDiameterWithinRange(value))
        {
          m_diam = value;
          if (SectionType == SectionType.Circular || SectionType == SectionType.Polygonal)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("Diameter");
      }
    }

    /// <summary>
    /// Проверяет, что введёное значение находится в диапазоне допустимых значений для текущего вида сечения.
    /// </summary>
    /// <param name="a">Вводимое значение</param>
    private bool IsDiameterWithinRange(double a)
    {
      SectionType type = SectionType;

      // NaN fails every comparison, so it is caught here explicitly along with zero and negative
      // values.
      if (double.IsNaN(a) || a <= 0)
      {
        return false;
      }
      else if (type == SectionType.Circular)
      {
        // The rod axis must lie inside the circle. With the default cover of 0.05, the diameter
        // must exceed 0.1.
        return a > (2 * DistanceToEdge);
      }
      else if (type == SectionType.Polygonal)
      {
        // A polygon's cover is measured to a side, which lies cos(PI / n) times the circumscribed
        // radius from the centre. With n = 6 and cover 0.05, this gives 0.1 / 0.866 ≈ 0.115 as the
        // lower bound.
        return a > (2 * DistanceToEdge) / System.Math.Cos(System.Math.PI / VertexCount);
      }
      // No other section type accepts a diameter, so for them Diameter keeps its stored value.
      return false;
    }

    /// <summary>
    /// Количество продольных стержней
    /// </summary>
    public int RodCount
    {
      get { return m_rodCount; }
      set
      {
        // There is no range check and no cache reset, since rod values do not enter the area or
        // perimeter formulas.
        if (m_rodCount != value)
          m_rodCount = value; 
        OnPropertyChanged("RodCount");
      }
    }

    /// <summary>
    /// Диаметр продольных стержней
    /// </summary>
    public double RodDiameter
    {
      get { return m_rodDiam; }
      set
      {
        if (m_rodDiam != value)
        {
          m_rodDiam = value;
        }
        OnPropertyChanged("RodDiameter");
      }
    }

    /// <summary>
    /// Расстояние от края/верха/низа сечения до оси стержней
    /// </summary>
    public double DistanceToEdge
    {
      get { return m_distToEdge; }
      set
      {
        // Unlike the geometry setters, this does not clear the cache, because the cover does not
        // enter area or perimeter.
        if (m_distToEdge != value && IsDistanceToEdgeWithinRange(value))
          m_distToEdge = value;

        OnPropertyChanged("DistanceToEdge");
      }
    }

    private bool IsDistanceToEdgeWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.Rectangular:
          // The cover must be under half of each side. The default 0.3 × 0.6 rectangle allows a <
          // 0.15.
          return (a < 0.5 * m_width && a < 0.5 * m_height);
        case SectionType.LShape:
        case SectionType.TShape:
          // L and T shapes also test against the top flange, so the default flange height of 0.2
          // limits a to below 0.1.
          return (a < 0.5 * m_width && a < 0.5 * m_height
                  && a < 0.5 * m_topFlangeWidth && a < 0.5 * m_topFlangeHeight);
        case SectionType.HShape:
          return (a < 0.5 * m_width && a < 0.5 * m_height
                  && a < 0.5 * m_topFlangeWidth && a < 0.5 * m_topFlangeHeight
                  && a < 0.5 * m_botFlangeWidth && a < 0.5 * m_botFlangeHeight);
        case SectionType.Circular:
          return (a < 0.5 * m_diam);
        case SectionType.Polygonal:
          // Здесь считаем, что диаметр = ширине
          return (a < 0.5 * m_diam * System.Math.Cos(System.Math.PI / VertexCount));          
        default:
          return false;
      }
    }
    
    /// <summary>
    /// Габаритная ширина сечения
    /// </summary>
    public double Width
    {
      get { return m_width; }
      set
      {
        if (m_width != value && IsWidthWithinRange(value))
        {
          m_width = value;
          if (SectionType == SectionType.Rectangular || SectionType == SectionType.LShape
              || SectionType == SectionType.TShape || SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("Width");
      }
    }

    private bool IsWidthWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.Rectangular:
          // With UseD1D2 the width must be at least twice the larger of the two covers, which is
          // 0.1 with the defaults. Otherwise it must strictly exceed twice the single cover.
          if (UseD1D2)
            return (a >= 2 * System.Math.Max(m_botDstToEdge, m_topDstToEdge));
          else
            return (a > 2 * m_distToEdge);
        case SectionType.LShape:
        case SectionType.TShape:
          // The web must stay narrower than the top flange (0.7 by default) and still clear the
          // bottom cover or the single cover.
          if (a < m_topFlangeWidth)
            return (UseD1D2 ? a >= 2 * m_botDstToEdge : a > 2 * m_distToEdge);
          else
            return false;
        case SectionType.HShape:
          // An H web must be narrower than both flanges, which means below 0.5 with the default
          // flange widths.
          if (a < m_topFlangeWidth && a < m_botFlangeWidth)
            return (UseD1D2 || a > 2 * m_distToEdge);
          else
            return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Габаритная высота сечения
    /// </summary>
    public double Height
    {
      get { return m_height; }

      set
      {
        if (m_height != value && IsHeightWithinRange(value))
        {
          m_height = value;
          if (SectionType == SectionType.Rectangular || SectionType == SectionType.LShape
              || SectionType == SectionType.TShape || SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("Height");
      }
    }

    private bool IsHeightWithinRange(double a)
    {
      SectionType type = SectionType;

      // NaN is not tested here, yet every comparison below is false for NaN, so NaN is still
      // rejected in each case.
      if (a <= 0)
        return false;
      switch (type)
      {
        case SectionType.Rectangular:
          // With UseD1D2 the height must exceed top plus bottom cover, e.g. 0.05 + 0.05 = 0.1.
          // Otherwise it must exceed twice the single cover.
          return (a > (UseD1D2 ? (m_botDstToEdge + m_topDstToEdge) : (2 * m_distToEdge)));
        case SectionType.LShape:
        case SectionType.TShape:
          // The total height must exceed the top flange height (0.2 by default) before the cover
          // test applies.
          if (a > m_topFlangeHeight)
            return (!UseD1D2 || a > (m_topDstToEdge + m_botDstToEdge));
          else
            return false;
        case SectionType.HShape:
          // The height must leave room for a web between the flanges. With the defaults it must
          // exceed 0.2 + 0.2 = 0.4.
          return (a > (m_topFlangeHeight + m_botFlangeHeight));
        default:
          return false;
      }
    }

    /// <summary>
    /// Высота верхней полки
    /// </summary>
    public double TopFlangeHeight
    {
      get { return m_topFlangeHeight; }

      set
      {
        if (m_topFlangeHeight != value && IsTopFlangeHeightWithinRange(value))
        {
          m_topFlangeHeight = value;
          if (SectionType == SectionType.LShape || SectionType == SectionType.TShape || SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("TopFlangeHeight");
      }
    }

    private bool IsTopFlangeHeightWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.LShape:
        case SectionType.TShape:
          // The flange must be lower than the whole section and taller than the top cover, or
          // twice the single cover without UseD1D2.
          if (a < m_height)
            return (a > (UseD1D2 ? m_topDstToEdge : (2 * m_distToEdge)));
          else
            return false;
        case SectionType.HShape:
          // The top flange must leave room for the bottom flange, so by default it must stay below
          // 0.6 − 0.2 = 0.4.
          if (a < (m_height - m_botFlangeHeight))
            return (a > (UseD1D2 ? m_topDstToEdge : (2 * m_distToEdge)));
          else
            return false;
        default:
          return false;
      }
    }
    
    /// <summary>
    /// Ширина верхней полки
    /// </summary>
    public double TopFlangeWidth
    {
      get { return m_topFlangeWidth; }
      set
      {
        if (m_topFlangeWidth != value && IsTopFlangeWidthWithinRange(value))
        {
          m_topFlangeWidth = value;
          if (SectionType == SectionType.LShape || SectionType == SectionType.TShape || SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("TopFlangeWidth");
      }
    }

    private bool IsTopFlangeWidthWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.LShape:
        case SectionType.TShape:
        case SectionType.HShape:
          // A flange must be wider than the web (0.3 by default). With UseD1D2 it must also be at
          // least twice the top cover.
          if (a > m_width)
            return (!UseD1D2 || a >= 2 * m_topDstToEdge);
          else
            return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Высота нижней полки
    /// </summary>
    public double BottomFlangeHeight
    {
      get { return m_botFlangeHeight; }

      set
      {
        if (m_botFlangeHeight != value && IsBottomFlangeHeightWithinRange(value))
        {
          m_botFlangeHeight = value;
          // Only H sections have a bottom flange, so only they clear the cache here.
          if (SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("BottomFlangeHeight");
      }
    }

    private bool IsBottomFlangeHeightWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.HShape:
          // The bottom flange must fit under the top flange. With the defaults this means a < 0.6
          // − 0.2 = 0.4.
          if (a < (m_height - m_topFlangeHeight))
            return (a > (UseD1D2 ? m_botDstToEdge : (2 * m_distToEdge)));
          else
            return false;
        default:
          return false;
      }
    }
   
    /// <summary>
    /// Ширина нижней полки
    /// </summary>
    public double BottomFlangeWidth
    {
      get { return m_botFlangeWidth; }
      set
      {
        if (m_botFlangeWidth != value && IsBottomFlangeWidthWithinRange(value))
        {
          m_botFlangeWidth = value;
          if (SectionType == SectionType.HShape)
            ResetAreaPerimetr();
        }
        OnPropertyChanged("BottomFlangeWidth");
      }
    }

    private bool IsBottomFlangeWidthWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.HShape:
          // As with the top flange, the bottom flange must be wider than the web.
          if (a > m_width)
            return (!UseD1D2 || a >= 2 * m_botDstToEdge);
          else
            return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Расстояние до верхнего (правого) края сечения
    /// </summary>
    public double TopDistanceToEdge
    {
      get { return m_topDstToEdge; }
      set
      {
        // A cover change does not clear the cache.
        if (m_topDstToEdge != value && IsTopDistanceToEdgeWithinRange(value))
          m_topDstToEdge = value;
        OnPropertyChanged("TopDistanceToEdge");
      }
    }

    private bool IsTopDistanceToEdgeWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.Rectangular:
          // The top cover must stay above the bottom cover and within half the width. With the
          // defaults this means a < 0.55 and a ≤ 0.15.
          if (a < (m_height - m_botDstToEdge))
            return (a <= m_width / 2);
          else
            return false;
        case SectionType.LShape:
        case SectionType.TShape:
          // For L and T shapes the top cover must also lie within the top flange, both in height
          // and in half its width.
          if (a < m_topFlangeHeight && a < (m_height - m_botDstToEdge))
            return (a <= m_topFlangeWidth / 2);
          else
            return false;
        case SectionType.HShape:
          // For an H section the top cover is bounded by the top flange alone.
          if (a < m_topFlangeHeight)
            return (a <= m_topFlangeWidth / 2);
          else
            return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Расстояние до нижнего (левого) края сечения
    /// </summary>
    public double BottomDistanceToEdge
    {
      get { return m_botDstToEdge; }
      set
      {
        if (m_botDstToEdge != value && IsBottomDistanceToEdgeWithinRange(value))
          m_botDstToEdge = value;
        OnPropertyChanged("BottomDistanceToEdge");
      }
    }

    private bool IsBottomDistanceToEdgeWithinRange(double a)
    {
      SectionType type = SectionType;

      if (double.IsNaN(a) || a <= 0)
        return false;
      switch (type)
      {
        case SectionType.Rectangular:
        case SectionType.LShape:
        case SectionType.TShape:
          // For these shapes the bottom cover sits in the web, bounded by the height minus the top
          // cover and by half the web width.
          if (a < (m_height - m_topDstToEdge))
            return (a <= m_width / 2);
          else
            return false;
        case SectionType.HShape:
          // For an H section the bottom cover is bounded by the bottom flange alone.
          if (a < m_botFlangeHeight)
            return (a <= m_botFlangeWidth / 2);
          else
            return false;
        default:
          return false;
      }
    }

    /// <summary>
    /// Создать строку для создания сечения типа А в форме круга
    /// </summary>
    public static ShapeSettings SetupCircleShape(Point2d origin, double diam, int rodCount, double rodDiam, double distToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      // Diameter is assigned before DistanceToEdge, so the diameter is checked against the default
      // cover of 0.05. The cover is then checked against the new diameter.
      ShapeSettings currShape = new ShapeSettings();
      currShape.SectionType = SectionType.Circular;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.Diameter = diam;
      currShape.RodCount = rodCount;
      currShape.RodDiameter = rodDiam;
      currShape.DistanceToEdge = distToEdge;
      currShape.Width = diam;
      currShape.Height = diam;
      finalShape = currShape;
      return finalShape;
    }

    /// <summary>
    /// Создать строку для создания сечения типа А в форме прямоугольника
    /// </summary>
    public static ShapeSettings SetupRectShape(Point2d origin, double width, double height, int rodCount, double rodDiam, double distToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      ShapeSettings currShape = new ShapeSettings();
      currShape.SectionType = SectionType.Rectangular;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.RodCount = rodCount;
      currShape.RodDiameter = rodDiam;
      // The distance is set before Width and Height because their checks compare against it. If
      // the order were reversed, the checks would use the default 0.05. It is set again afterwards
      // because its own check reads the stored width and height.
      currShape.DistanceToEdge = distToEdge;
      currShape.Width = width;
      currShape.Height = height;
      currShape.DistanceToEdge = distToEdge;
      finalShape = currShape;
      return finalShape;
    }

    /// <summary>
    /// Создать строку для создания сечения типа А в форме многоугольника
    /// </summary>
    public static ShapeSettings SetupPolygonalShape(Point2d origin, double diam, int vertexCount, double distToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      // Diameter is assigned before VertexCount, so it is checked against the default of six
      // vertices. The cover comes last and is checked against both new values.
      ShapeSettings currShape = new ShapeSettings();

      currShape.SectionType = SectionType.Polygonal;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.Diameter = diam;
      currShape.VertexCount = vertexCount;
      currShape.DistanceToEdge = distToEdge;
      currShape.Width = diam;
      currShape.Height = diam;

      finalShape = currShape;
      return finalShape;
    }
    
    /// <summary>
    /// Создать строку для создания сечения типа А в форме Н-образного
    /// </summary>
    public static ShapeSettings SetupHShape(Point2d origin, double width, double height, double topFlangeH, double topFlangeW, double botFlangeH, double botFlangeW, int rodCount, double rodDiam, double topDistToEdge, double botDistToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      // Height comes first and is checked against the default flange heights, so it must exceed
      // 0.4. Width must then be below the default bottom flange width of 0.5. The flanges and
      // covers follow and are checked against the new height and width.
      ShapeSettings currShape = new ShapeSettings();
      currShape.SectionType = SectionType.HShape;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.Height = height;
      currShape.Width = width;
      currShape.TopFlangeHeight = topFlangeH;
      currShape.TopFlangeWidth = topFlangeW;
      currShape.BottomFlangeWidth = botFlangeW;
      currShape.BottomFlangeHeight = botFlangeH;
      currShape.RodCount = rodCount;
      currShape.RodDiameter = rodDiam;
      currShape.TopDistanceToEdge = topDistToEdge;
      currShape.BottomDistanceToEdge = botDistToEdge;
      currShape.DistanceToEdge = botDistToEdge;
      finalShape = currShape;
      return finalShape;
    }

    /// <summary>
    /// Создать строку для создания сечения типа А в форме Т-образного
    /// </summary>
    public static ShapeSettings SetupTShape(Point2d origin, double width, double height, double topFlangeH, double topFlangeW, int rodCount, double rodDiam, double topDistToEdge, double botDistToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      // Height is checked against the default top flange height of 0.2, and width against the
      // default flange width of 0.7, before the new flange values arrive.
      ShapeSettings currShape = new ShapeSettings();
      currShape.SectionType = SectionType.TShape;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.Height = height;
      currShape.Width = width;
      currShape.TopFlangeHeight = topFlangeH;
      currShape.TopFlangeWidth = topFlangeW;
      currShape.RodCount = rodCount;
      currShape.RodDiameter = rodDiam;
      currShape.TopDistanceToEdge = topDistToEdge;
      currShape.BottomDistanceToEdge = botDistToEdge;
      currShape.DistanceToEdge = botDistToEdge;
      finalShape = currShape;
      return finalShape;
    }

    /// <summary>
    /// Создать строку для создания сечения типа А в форме L-образного
    /// </summary>
    public static ShapeSettings SetupLShape(Point2d origin, double width, double height, double topFlangeH, double topFlangeW, int rodCount, double rodDiam, double topDistToEdge, double botDistToEdge, LoadsType style)
    {
      ShapeSettings finalShape;
      // This uses the same assignment order as SetupTShape, and the L and T checks are identical.
      ShapeSettings currShape = new ShapeSettings();
      currShape.SectionType = SectionType.LShape;
      currShape.LoadStyle = style;
      currShape.Origin = origin;
      currShape.Height = height;
      currShape.Width = width;
      currShape.TopFlangeHeight = topFlangeH;
      currShape.TopFlangeWidth = topFlangeW;
      currShape.RodCount = rodCount;
      currShape.RodDiameter = rodDiam;
      currShape.TopDistanceToEdge = topDistToEdge;
      currShape.BottomDistanceToEdge = botDistToEdge;
      currShape.DistanceToEdge = botDistToEdge;
      finalShape = currShape;
      return finalShape;
    }

    /// <summary>
    /// Определяет, учитывать ли расстояния до верхнего и нижнего краёв
    /// </summary>
    public static bool GetUseD1D2(SectionType sectionType, LoadsType loadStyle)
    {
      SectionType type;
      LoadsType MType;

      // Only the two bending load styles can enable separate covers. Any other style returns false
      // before the type is looked at.
      switch (loadStyle)
      {
        case LoadsType.SimpleBending:
        case LoadsType.AxialForceWithBending:
          MType = loadStyle;

          break;
        default:

          return false;
      }
      type = sectionType;
      // Circular and polygonal sections never use separate top and bottom covers. For example,
      // SimpleBending gives true for Rectangular but false for Circular.
      if (type == SectionType.Circular)
        return false;
      else if (type == SectionType.Polygonal)
        return false;

      return true;
    }

    /// <summary>
    /// Чтение свойства определения - учитывать ли расстояния до верхнего и нижнего краёв
    /// </summary>
    public bool UseD1D2
    {
      get
      {
        // UseD1D2 is computed on every read and never stored, so it always matches the current
        // type and load style.
        return GetUseD1D2(m_type, m_loadType);
      }
    }

    /// <summary>
    /// Читать свойство определения площади
    /// </summary>
    public double Area
    {
      get
      {
        // NaN marks a stale value, so the first read after any reset recomputes it and stores the
        // result.
        if (double.IsNaN(area))
          area = RecalculateArea();
        return area;
      }
    }

    /// <summary>
    /// Чтение свойства определения периметра 
    /// </summary>
    public double Perimeter
    {
      get
      {
        if (double.IsNaN(perimetr))
          perimetr = RecalculatePerimetr();
        return perimetr;
      }
    }

    /// <summary>
    /// Base of the biaxial bending exponent a = ExponentFactor^|N_Ed/N_Rd| (Calculator.BiaxialBending): a runs from 1 with no
    /// axial force up to 2 at N_Ed = N_Rd, the range of EN 1992-1-1, 5.8.9 (4).
    /// </summary>
    public double ExponentFactor
    {
      get { return 2d; }
    }

    /// <summary>
    /// A wall section to EN 1992-1-1, 9.6.1: a rectangle whose length is at least four times its thickness.
    /// </summary>
    public bool IsWall
    {
      get { return SectionType == SectionType.Rectangular && System.Math.Max(Width, Height) >= 4 * System.Math.Min(Width, Height); }
    }

    /// <summary>
    /// Setting NaN re-arms the lazy computation. The notifications make listeners read Area and
    /// Perimeter again, which triggers the recomputation.
    /// </summary>
    private void ResetAreaPerimetr()
    {
      area = double.NaN;
      perimetr = double.NaN;
      OnPropertyChanged("Area");
      OnPropertyChanged("Perimeter");
    }

    /// <summary>
    /// Рассчитывает площадь в зависимости от типа формы сечения
    /// </summary>
    private double RecalculateArea()
    {
      double area;
      SectionType type = SectionType;

      switch (type)
      {
        case SectionType.Circular:

          area = 0.7853981633974483 * m_diam * m_diam;

          break;
        case SectionType.Rectangular:

          area = Width * Height;

          break;
        case SectionType.LShape:

          // Flange plus the web below it. With the defaults: 0.7 × 0.2 + 0.3 × (0.6 − 0.2) = 0.26.
          area = m_topFlangeWidth * m_topFlangeHeight + Width * (m_height - m_topFlangeHeight);

          break;
        case SectionType.HShape:

          // Both flanges plus the web between them. With the defaults: 0.14 + 0.10 + 0.3 × 0.2 =
          // 0.30.
          area = m_topFlangeWidth * m_topFlangeHeight + m_botFlangeWidth * m_botFlangeHeight
                + Width * (m_height - m_topFlangeHeight - m_botFlangeHeight);

          break;
        case SectionType.Polygonal:

          // Regular polygon area from the circumscribed diameter d is n·d²·sin(2π/n)/8. With d = 1
          // and n = 6 this gives about 0.65.
          area = VertexCount * m_diam * m_diam * System.Math.Sin(2 * System.Math.PI / VertexCount) / 8;

          break;
        case SectionType.TShape:

          area = m_topFlangeWidth * m_topFlangeHeight + Width * (m_height - m_topFlangeHeight);

          break;
        default:
          // Unrecognised types give 0 rather than NaN, so the cache keeps that 0 and does not
          // recompute it.
          area = 0d;

          break;
      }

      return area;
    }

    /// <summary>
    /// Рассчитывает периметр в завимость от типа формы сечения
    /// </summary>
    private double RecalculatePerimetr()
    {
      double perimetr;
      SectionType type = SectionType;

      switch (type)
      {
        case SectionType.Circular:

          perimetr = System.Math.PI * Diameter;

          break;

        case SectionType.Rectangular:

          perimetr = 2 * (Height + Width);

          break;
        case SectionType.TShape:
        case SectionType.LShape:

          // Every horizontal and vertical run of these stepped outlines projects onto the bounding
          // box. The perimeter therefore equals that of a flange-width by height rectangle: 2 ×
          // (0.7 + 0.6) = 2.6 with the defaults.
          perimetr = 2 * (TopFlangeWidth + Height);

          break;
        case SectionType.HShape:

          // Each flange counts its width twice less the web width once, and the sides add twice
          // the height. With the defaults: 2 × (0.7 + 0.5 + 0.6 − 0.3) = 3.0.
          perimetr = 2 * (m_topFlangeWidth + m_botFlangeWidth + Height - Width);

          break;
        case SectionType.Polygonal:

          // The polygon has n sides, each of length d·sin(π/n). With d = 1 and n = 6 the perimeter
          // is 3.
          perimetr = this.VertexCount * this.Diameter * System.Math.Sin(System.Math.PI / this.VertexCount);

          break;

        default:
          perimetr = 0d;

          break;
      }

      return perimetr;
    }
  }

}
