/*
 * Models one entry of a column in an iTextSharp report, holding either text or an image path in
 * the same string field. Its type decides which of the Text and Path accessors exposes that
 * string, and setting through the wrong one is silently ignored. Font and initial leading fall
 * back to the font of the column's owner, reached through Owner.Owner. Elements find their own
 * position by scanning the owning column.
 */
using System.Drawing;
using Font = iTextSharp.text.Font;

namespace BraveRex.Reporting.rTextSharp
{
    public partial class StemElement
    {
        public enum ElementType
        {
            etUncertain, etText, etImage
        }
        /// <summary>
        /// Chooses whether FText is read as text (etText) or as an image path (etImage);
        /// etUncertain exposes it through neither.
        /// </summary>
        private ElementType FType;
        /// <summary>
        /// Shared storage for both Text and Path; only one meaning is valid at a time, per FType.
        /// </summary>
        private string FText;
        private float FLeading;
        private PointF FSnapPoint;
        private ColumnElement FOwner;
        private Font FFont;
        private string FControlMark;
        private int FVAlign;
        private int FHAlign;
        public ColumnElement Owner => FOwner;

        /// <summary>
        /// FOwner must be set before the leading line, since GetOwnerFont reads through Owner;
        /// leading starts at 1.5 times the owner font size, e.g. size 10 gives 15. The type starts
        /// as etUncertain, so the Text and Path setters ignore values until Type is changed.
        /// </summary>
        public StemElement(ColumnElement Owner, string ControlMark)
        {
            FOwner = Owner;
            FControlMark = ControlMark;
            FType = ElementType.etUncertain;
            FLeading = GetOwnerFont().Size * 1.5f;
            VAlign = 5;
            HAlign = 1;
        }

        public static StemElement CreateTextElement(ColumnElement Owner, string ControlMark, string Text)
        {
            // Uses the constructor overload that takes a type, so the type is already etText when
            // Text is assigned and the value is kept.
            StemElement Result = new StemElement(Owner, ElementType.etText, ControlMark);
            Result.Text = Text;
            return Result;
        }

        public static StemElement CreateTextElement(ColumnElement Owner, string ControlMark, string Text, Font Font)
        {
            // Font is assigned after creation; the Font setter stores the value for any type.
            StemElement Result = CreateTextElement(Owner, ControlMark, Text);
            Result.Font = Font;
            return Result;
        }

        public static StemElement CreateImageElement(ColumnElement Owner, string ControlMark, string Path)
        {
            StemElement Result = new StemElement(Owner, ElementType.etImage, ControlMark);
            Result.Path = Path;
            return Result;
        }

        public string Text
        {
            // Returns an empty string, not null, for non-text elements, even if FText holds an
            // image path.
            get
            {
                string Result = null;
                if (FType != ElementType.etText)
                {
                    Result = string.Empty;
                }
                else
                {
                    Result = FText;
                }
                return Result;
            }
            set
            {
                // Assignments are dropped without error unless the element is a text element.
                if (FType == ElementType.etText)
                {
                    FText = value;
                }
            }
        }

        public string Path
        {
            get
            {
                string Result = null;
                // Mirrors Text: an image path is only visible when the type is etImage.
                if (FType != ElementType.etImage)
                {
                    Result = string.Empty;
                }
                else
                {
                    Result = FText;
                }
                return Result;
            }
            set
            {
                if (FType == ElementType.etImage)
                {
                    FText = value;
                }
            }
        }

        public Font Font
        {
            get
            {
                Font Result = null;
                // Non-text elements always report the owner font, ignoring any value stored in
                // FFont.
                if (FType != ElementType.etText)
                {
                    Result = GetOwnerFont();
                }
                else
                {
                    Result = FFont;
                }
                return Result;
            }
            set
            {
                FFont = value;
            }
        }

        private Font GetOwnerFont()
        {
            // Throws NullReferenceException if the column or its owner is null, including from the
            // constructor.
            return Owner.Owner.Font;
        }

        public string ControlMark
        {
            get
            {
                return FControlMark;
            }
            set
            {
                FControlMark = value;
            }
        }

        public ElementType Type
        {
            get
            {
                return FType;
            }
            // Changing the type does not clear FText, so a stored text becomes readable as a Path
            // after switching to etImage.
            set
            {
                FType = value;
            }
        }

        /// <summary>
        /// Linear search comparing by reference; returns -1 when this element is not in its owner's
        /// list, and the first index if it appears more than once.
        /// </summary>
        public int MyNumberIs()
        {
            int Result = -1;
            for (int Index = 0; Index < Owner.Count; Index++)
            {
                if (Owner[Index] == this)
                {
                    Result = Index;
                    break;
                }
            }
            return Result;
        }

        public float Leading
        {
            get
            {
                return FLeading;
            }
            set
            {
                FLeading = value;
            }
        }

        /// <summary>
        /// Stored as given with no range check; the constructor starts it at 5 and HAlign at 1.
        /// </summary>
        public int VAlign
        {
            get => FVAlign;
            set => FVAlign = value;
        }

        public int HAlign
        {
            get => FHAlign;
            set => FHAlign = value;
        }

        public PointF SnapPoint
        {
            get
            {
                return FSnapPoint;
            }
            set
            {
                FSnapPoint = value;
            }
        }
    }
}
