/*
 * Models one text or image entry inside a ColumnElement, with its own alignment, leading, snap
 * point and control mark. Text and image path share one backing string, and the element's type
 * decides which property can read or write it. Factories first set the type, then the content,
 * because the setters drop values that do not match the type. A non-text element takes its font
 * from the owner's owner.
 */
using System;
using System.Drawing;

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Tables;

using Font = MigraDocCore.DocumentObjectModel.Font;

namespace BraveRex.Reporting.rMigraDoc
{
    #region StemElement
    public partial class StemElement
    {
        public enum ElementType
        {
            /// <summary>
            /// Default type: Text and Path both read empty and ignore writes.
            /// </summary>
            etUncertain = 0,
            etText = 1,
            etImage = 2,
        }

        private ElementType fType;
        private string fControlMark;
        private float fLeading;
        private PointF fSnapPoint;
        private ColumnElement fOwner;
        private Font fFont;
        /// <summary>
        /// Holds the text for etText or the image path for etImage, through the Text and Path
        /// properties.
        /// </summary>
        private string fText;
        private VerticalAlignment fVAlign;
        private ParagraphAlignment fHAlign;

        #region Properties
        public ColumnElement Owner
        {
            get { return fOwner; }
        }

        public ElementType Type
        {
            get { return fType; }
            set { fType = value; }
        }

        /// <summary>
        /// Finds this element's index in Owner by reference comparison with a linear scan, and
        /// returns -1 if the owner does not hold it.
        /// </summary>
        public int MyNumberIs()
        {
            for (int i = 0; i < Owner.Count; i++)
            {
                if (Owner[i] == this)
                    return i;
            }

            return -1;
        }

        public string ControlMark
        {
            get { return fControlMark; }
            set { fControlMark = value; }
        }

        public float Leading
        {
            get { return fLeading; }
            set { fLeading = value; }
        }

        public VerticalAlignment VAlign
        {
            get { return fVAlign; }
            set { fVAlign = value; }
        }

        public ParagraphAlignment HAlign
        {
            get { return fHAlign; }
            set { fHAlign = value; }
        }

        public PointF SnapPoint
        {
            get { return fSnapPoint; }
            set { fSnapPoint = value; }
        }

        #endregion Properties

        #region Constructor
        /// <param name="ControlMark">
        ///	however control should identify it, used or unused..
        /// </param>
        public StemElement(
            ColumnElement Owner,
            string ControlMark)
        {
            this.fOwner = Owner;
            this.fControlMark = ControlMark;
            this.fType = ElementType.etUncertain;
            // fType is still etUncertain here, so Font resolves to Owner.Owner.Font; Owner and its
            // owner must be non-null. For example, a size 10 owner font gives a leading of 15.
            this.fLeading = 1.5f * (float)(Font.Size);
            this.fVAlign = VerticalAlignment.Center;
            this.fHAlign = ParagraphAlignment.Center;
        }

        public StemElement(
            ColumnElement Owner,
            ElementType Type,
            string ControlMark)
            : this(Owner, ControlMark)
        {
            // The type is set only after the chained constructor runs, so Leading stays based on
            // the owner font even for text elements.
            this.fType = Type;
        }

        public static StemElement CreateTextElement(
            ColumnElement Owner,
            string ControlMark,
            string Text)
        {
            StemElement result;
            result = new StemElement(Owner, ElementType.etText, ControlMark);
            // Works only because the type is already etText; an earlier assignment would be
            // dropped.
            result.Text = Text;
            return result;
        }

        public static StemElement CreateTextElement(
            ColumnElement Owner,
            string ControlMark,
            string Text,
            Font Font)
        {
            StemElement result;
            result = CreateTextElement(Owner, ControlMark, Text);
            // Leading is not recomputed, so it keeps the owner-font value set in the constructor.
            result.Font = Font;
            return result;
        }

        public static StemElement CreateImageElement(
            ColumnElement Owner,
            string ControlMark,
            string Path)
        {
            StemElement result;
            result = new StemElement(Owner, ElementType.etImage, ControlMark);
            // Stored in fText; if Type is later changed to etText, Text would return this path.
            result.Path = Path;
            return result;
        }
        #endregion Constructor

        #region Text Property
        public string Text
        {
            get
            {
                if (this.Type != ElementType.etText)
                    return string.Empty;
                else
                    return fText;
            }
            // Writes are dropped silently unless the type is etText.
            set
            {
                if (this.Type != ElementType.etText)
                    return;
                fText = value;
            }
        }
        #endregion Text Property

        #region Image property
        public string Path
        {
            get
            {
                if (!(Type == ElementType.etImage))
                    return string.Empty;

                return fText;
            }
            set
            {
                if (!(Type == ElementType.etImage))
                    return;
                fText = value;
            }
        }
        #endregion Image property

        #region Font
        /// <summary>
        /// Only text elements return their own fFont, which stays null until a font is assigned;
        /// every other type reads Owner.Owner.Font.
        /// </summary>
        public Font Font
        {
            get
            {
                if (Type != ElementType.etText)
                    return OwnerFont();

                return fFont;
            }
            // Stores the font for any type, but the getter returns it only while the type is
            // etText.
            set { fFont = value; }
        }

        private Font OwnerFont()
        {
            return this.Owner.Owner.Font;
        }
        #endregion Font
        #endregion StemElement
    }
}
