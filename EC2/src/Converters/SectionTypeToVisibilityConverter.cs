/*
 * Maps section types to Visibility through Visibility-named properties that alias the base class
 * storage. Every type starts Collapsed, so markup only needs to set the types that should be
 * shown.
 */
using System.Windows;
using EC2.Data;

namespace EC2.Converters
{
    public class SectionTypeToVisibilityConverter 
        : SectionTypeToTConverter<Visibility>
    {
        /// <summary>
        /// Both these properties and the base properties write the same field, so setting either
        /// one changes the other.
        /// </summary>
        public Visibility RectangularVisibility { get { return rectangularValue; } set { rectangularValue = value; } }
        public Visibility LShapeVisibility { get { return lShapeValue; } set { lShapeValue = value; } }
        public Visibility TShapeVisibility { get { return tShapeValue; } set { tShapeValue = value; } }
        public Visibility HShapeVisibility { get { return hShapeValue; } set { hShapeValue = value; } }
        public Visibility CircularVisibility { get { return circularValue; } set { circularValue = value; } }
        public Visibility PolygonalVisibility { get { return polygonalValue; } set { polygonalValue = value; } }
        public Visibility UserDefinedVisibility { get { return userDefinedValue; } set { userDefinedValue = value; } }

        /// <summary>
        /// default(Visibility) is Visible, so without these assignments every unset type would be
        /// shown.
        /// </summary>
        public SectionTypeToVisibilityConverter()
        {
            RectangularVisibility = Visibility.Collapsed;
            LShapeVisibility = Visibility.Collapsed;
            TShapeVisibility = Visibility.Collapsed;
            HShapeVisibility = Visibility.Collapsed;
            CircularVisibility = Visibility.Collapsed;
            PolygonalVisibility = Visibility.Collapsed;
            UserDefinedVisibility = Visibility.Collapsed;
        }
    }
    }
