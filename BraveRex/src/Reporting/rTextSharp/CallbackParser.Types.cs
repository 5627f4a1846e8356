/*
 * Declares, inside the partial CallbackParser, a private holder for named text style settings and
 * a public enumeration of three generation modes. The holder only stores values; no code in this
 * file fills or reads it. Its iTextSharp Font is kept next to the raw settings rather than built
 * from them.
 */
using iTextSharp.text;

namespace BraveRex.Reporting.rTextSharp
{
    public partial class CallbackParser
    {
        #region OBJ_VARS

        /// <summary>
        /// The style name is fixed at construction and has no setter, while every other setting can
        /// be changed afterwards.
        /// </summary>
        private class TextStyle
        {
            private string styleName;

            private string fontName;

            /// <summary>
            /// Nullable, so a missing setting stays distinct from zero, e.g. a FontSize of 0 versus
            /// none given.
            /// </summary>
            private int? fontStyle;

            private float? fontSize;

            private float? spacingBefore;

            private float? spacingAfter;

            /// <summary>
            /// Assigning FontName, FontStyle or FontSize does not update this Font; it changes only
            /// through its own setter.
            /// </summary>
            private Font font;

            public string StyleName
            {
                get { return this.styleName; }
            }

            /// <summary>
            /// The argument is stored as StyleName exactly as given, including null.
            /// </summary>
            public TextStyle(string b)
            {
                this.styleName = b;
            }

            public string FontName
            {
                get { return this.fontName; }
                set { this.fontName = value; }
            }

            public int? FontStyle
            {
                get { return this.fontStyle; }
                set { this.fontStyle = value; }
            }

            public float? FontSize
            {
                get { return this.fontSize; }
                set { this.fontSize = value; }
            }

            public float? SpacingBefore
            {
                get { return this.spacingBefore; }
                set { this.spacingBefore = value; }
            }

            public float? SpacingAfter
            {
                get { return this.spacingAfter; }
                set { this.spacingAfter = value; }
            }

            public Font Font
            {
                get { return this.font; }
                set { this.font = value; }
            }
        }
        #endregion OBJ_VARS

        #region OBJ_METHODS

        /// <summary>
        /// The explicit values 0 to 2 fix the integer each member converts to.
        /// </summary>
        public enum eGenerate
        {
            egRTFPreview = 0,
            egRTF = 1,
            egPDF = 2
        }
        #endregion OBJ_METHODS
    }
}
