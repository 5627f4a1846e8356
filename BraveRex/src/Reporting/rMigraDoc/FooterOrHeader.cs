using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using MigraDocCore.DocumentObjectModel;
using System.Collections;
using BraveRex.Reporting;

namespace BraveRex.Reporting.rMigraDoc
{
    /// <summary>
    /// Enumeration yields the columns in creation order, which is also their left-to-right order in
    /// the generated table.
    /// </summary>
    public class FooterOrHeader : IEnumerable<ColumnElement>
    {
        #region IEnumerable Members
        public System.Collections.Generic.IEnumerator<ColumnElement> GetEnumerator()
        {
            foreach(ColumnElement element in internalList)
            {
                yield return element;
            }
        }
        #region IEnumerable Members
        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
        #endregion
        #endregion

        #region Constructors
        public FooterOrHeader(Reporter owner)
        {
            internalList = new List<ColumnElement>();
            ownerReport = owner;

            paddingBetweenTabNameTable = 0.5F;
            betweenColumn = new System.Drawing.PointF();

            sizeFont = new MigraDocCore.DocumentObjectModel.Font("Times New Roman", 7);
            defaultCellBorderColor = new MigraDocCore.DocumentObjectModel.Color(255, 255, 255);
            colorBorder = new MigraDocCore.DocumentObjectModel.Color(200, 200, 200);
            border = 0;
            widthBorder = 0F;
            tabPadding = 0.5f;
            whidth = 100.0F;
        }
        #endregion
        #region Methods
        /// <summary>
        /// Verify whether the element is a table header
        /// </summary>
        /// <returns>True for a header, false otherwise</returns>
        public bool IsHeader()
        {
            bool ret;
            try
            {
                // Header and footer are told apart by comparing against the owner's current Header
                // and Footer, so a block that is not attached to its owner reports false for both.
                bool mismatch = !this.Equals(ownerReport.Header);
                if (mismatch) throw new Exception();

                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Verify whether the element is a table Footer
        /// </summary>
        /// <returns>True for a footer, false otherwise</returns>
        public bool IsFooter()
        {
            bool ret;
            try
            {
                bool mismatch = !(this.Equals(ownerReport.Footer));
                // The second comparison repeats the first, so the result depends on that single
                // Equals check alone.
                if(mismatch || !(this.Equals(ownerReport.Footer))) throw new Exception();

                ret = true;
            }
            catch
            {
                ret = false;
            }

            return ret;
        }
        /// <summary>
        /// Returns the reporting table owner.
        /// </summary>
        public Reporter Owner { get { return ownerReport; } }
        /// <summary>
        /// Create a new column
        /// </summary>
        /// <returns>The index of the new column</returns>
        public int CreateColumn()
        {
            // Each new column is appended at the end, so the returned index equals the previous
            // Count.
            internalList.Add(new ColumnElement(this));
            return internalList.Count - 1;
        }
        /// <summary>
        /// Returns the column's number.
        /// </summary>
        public int Count { get { return internalList.Count; } }
        /// <summary>
        /// Returns the column at the given position.
        /// </summary>
        public ColumnElement this[int i] { get { return internalList[i]; } }
        /// <summary>
        /// Returns the column that matches the given alignment.
        /// </summary>
        public ColumnElement this[BraveRex.Data.Personalization.Alignment align]
        {
            get
            {
                var converter = new BraveRex.Converters.EnumToIndexConverter();
                // The alignment is turned into a list index, so the column must already exist at
                // that position or the list throws an out-of-range exception.
                return internalList[(int)converter.Convert(align, typeof(int), null, null)];
            }
        }
        /// <summary>
        /// Private list of columns
        /// </summary>
        private List<ColumnElement> internalList;
        /// <summary>
        /// Returns the print position
        /// </summary>
        public PointF SnapPoint { get { return betweenColumn; } set { betweenColumn = value; } }
        /// <summary>
        /// Returns or sets the table's border thickness.
        /// </summary>
        public int Border { get { return border; } set { border = value; } }
        /// <summary>
        /// Returns or sets the border thickness of each cell.
        /// </summary>
        public float BorderWidth { get { return widthBorder; } set { widthBorder = value; } }
        /// <summary>
        /// Returns or sets the Font type of the cells.
        /// </summary>
        public MigraDocCore.DocumentObjectModel.Font Font { get { return sizeFont; } set { sizeFont = value; } }
        /// <summary>
        /// Returns or sets the padding of cells in the table.
        /// </summary>
        public float Padding { get { return paddingBetweenTabNameTable; } set { paddingBetweenTabNameTable = value; } }
        /// <summary>
        /// Returns or sets the spacing between the table cells.
        /// </summary>
        public float Spacing { get { return tabPadding; } set { tabPadding = value; } }
        /// <summary>
        /// Returns or sets the table cell borders color 
        /// </summary>
        public MigraDocCore.DocumentObjectModel.Color DefaultCellBorderColor { get { return defaultCellBorderColor; } set { defaultCellBorderColor = value; } }
        /// <summary>
        /// Returns or sets the table borders color 
        /// </summary>
        public MigraDocCore.DocumentObjectModel.Color BorderColor { get { return colorBorder; } set { colorBorder = value; } }
        /// <summary>
        /// How to find a control by clue.
        /// </summary>
        /// <param name="controlMark">The key to search the control</param>
        /// <returns>The item found. If the element not exist return null</returns>
        public StemElement this[string controlMark]
        {
            get
            {
                int column; int row;
                return FindStemByControlMark(controlMark, out column, out row);
            }
        }
        /// <summary>
        /// Find the cell's by control mark.
        /// </summary>
        /// <param name="controlMark">The control key to be found</param>
        /// <param name="column">(out) The cell column's reference</param>
        /// <param name="row">(out) The cell row's reference</param>
        /// <returns>An element found or null</returns>
        public StemElement FindStemByControlMark(string controlMark, out int column, out int row)
        {
            // Both out values stay -1 when nothing matches; the search returns the first match
            // found column by column, so duplicate marks after it are never reached.
            column = -1; row = -1;
            for (int x = 0; x < internalList.Count; x++)
            {
                int i;
                for (i = 0; i < internalList[x].Count; i++)
                {
                    // Marks are compared with ordinal string equality, so a difference in case
                    // does not match.
                    if (internalList[x][i].ControlMark == controlMark)
                    {
                        column = x; row = i;
                        return internalList[x][i];
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// Use for eliminate an element from cell.
        /// </summary>
        /// <param name="column">Column number</param>
        /// <param name="row">Cell position</param>
        /// <returns>The element deleted</returns>
        public StemElement EraseElement(int column, int row)
        {
            // Column and row are passed through without a bounds check, so invalid indices throw
            // from the list.
            return internalList[column].EraseElement(row);
        }
        /// <summary>
        /// Gets the most element-rich cell.
        /// </summary>
        /// <returns>An element count value returned by the cell </returns>
        public int GetMaxRows()
        {
            // Starting at -1 lets an empty column list be told apart from columns that all hold
            // zero entries.
            int count = -1;
            foreach (var item in internalList)
            {
                if (item.Count > count)
                    count = item.Count;
            }
            return count;
        }
        /// <summary>
        /// Returns the document reference
        /// </summary>
        /// <returns>Table containing all the elements</returns>
        public MigraDocCore.DocumentObjectModel.Tables.Table GetAsTable(double tabWidth)
        {
            // The short overloads default to RTF scaling on and preview off.
            return GetAsTable(tabWidth, true);
        }
        /// <summary>
        /// Returns the document reference
        /// </summary>
        /// <param name="isRTF">Is RTF flag</param>
        /// <returns>Table containing all the elements</returns>
        public MigraDocCore.DocumentObjectModel.Tables.Table GetAsTable(double tabWidth, bool isRTF)
        {
            return GetAsTable(tabWidth, isRTF, false);
        }
        /// <summary>
        /// Returns the document reference
        /// </summary>
        /// <param name="isRTF">Is RTF flag</param>
        /// <param name="isPreview">Is preview mode flag</param>
        /// <returns>Table containing all the elements, or null when there is nothing to show</returns>
        public MigraDocCore.DocumentObjectModel.Tables.Table GetAsTable(double tabWidth, bool isRTF, bool isPreview)
        {
            // GetMaxRows returns -1 when there are no columns and 0 when every column is empty;
            // both cases make the method return null instead of an empty table.
            int count = GetMaxRows();
            // Each column gets a third of the available width whatever the column count, so with a
            // tabWidth of 300 every column is 100 wide, and four columns would span 400.
            double colSize = tabWidth / 3;

            if (this.internalList.Count == 0 || count <= 0)
                return null;

            var table = new MigraDocCore.DocumentObjectModel.Tables.Table();
            // Columns and rows must all exist before any cell is touched, because cells are
            // reached by row and column index.
            for (int index = 0; index < this.internalList.Count; index++)
                table.AddColumn(colSize);
            for (int x = 0; x < count; x++)
                table.AddRow();

            // Padding and Spacing are written here but the fixed value of 2 below replaces both,
            // so changing those properties has no effect on the generated table.
            table.BottomPadding = this.Padding;
            table.TopPadding = this.Spacing;
            table.BottomPadding = 2;
            table.LeftPadding = 2;
            table.TopPadding = 2;
            table.RightPadding = 2;

            for (int index = 0; index < this.internalList.Count; index++)
            {
                for (int x = 0; x < count; x++)
                {
                    // The outer loop runs over columns and the inner loop over rows, so cells are
                    // filled top to bottom one column at a time; the break for a merged column
                    // relies on this order.
                    MigraDocCore.DocumentObjectModel.Tables.Cell cell = table.Rows[x].Cells[index];
                    bool merged = false;

                    // In preview mode no borders are drawn at all; otherwise only the cells on the
                    // table's outer edges get a 1-point border in BorderColor, so inner cells stay
                    // without lines.
                    if (!isPreview)
                    {
                        if (index == 0)
                        {
                            cell.Borders.Left.Color = this.BorderColor;
                            cell.Borders.Left.Width = 1;
                        }
                        if (index == this.internalList.Count - 1)
                        {
                            cell.Borders.Right.Color = this.BorderColor;
                            cell.Borders.Right.Width = 1;
                        }
                        if (x == 0)
                        {
                            cell.Borders.Top.Color = this.BorderColor;
                            cell.Borders.Top.Width = 1;
                        }
                        if (x == count - 1)
                        {
                            cell.Borders.Bottom.Color = this.BorderColor;
                            cell.Borders.Bottom.Width = 1;
                        }
                    }

                    // Columns shorter than the tallest one leave their trailing cells empty, but
                    // those cells still receive the edge borders above.
                    if (x < this.internalList[index].Count)
                    {
                        StemElement element = this.internalList[index][x];

                        if (element.Type == StemElement.ElementType.etText)
                        {
                            // Line-break markers are removed rather than turned into breaks, so
                            // multi-line text is joined onto one line.
                            string text = element.Text.Replace("<br/>", string.Empty);
                            cell.AddParagraph(text);
                        }
                        else if (element.Type == StemElement.ElementType.etImage)
                        {
                            byte[] buf = null;
                            // Image bytes are read from the image store only
                            // when the image store reports the path; a missing path or null data
                            // produces a text placeholder instead of an image.
                            if (ImageStore.Contains(element.Path))
                                buf = new ImageStore()[element.Path];

                            if (buf == null)
                                cell.AddParagraph("[image not found]");
                            else
                            {
                                // The image is added at its own size and scaled only for RTF output.
                                var image = new MigraDocCore.DocumentObjectModel.Shapes.Image { Source = MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.FromBinary(element.Path, () => buf) };
                                if (isRTF)
                                {
                                    image.ScaleHeight = CallbackParser.scaleImage;
                                    image.ScaleWidth = CallbackParser.scaleImage;
                                }
                                cell.AddParagraph().Add(image);
                            }
                        }

                        // A column with a single entry is merged down across all rows, so with 3
                        // rows MergeDown is 2 and the entry fills the full height.
                        if (this.internalList[index].Count == 1 && count > 1)
                        {
                            cell.MergeDown = count - 1;
                            merged = true;
                        }

                        cell.Format.Alignment = element.HAlign;
                        cell.VerticalAlignment = element.VAlign;
                    }

                    if (merged)
                    {
                        if (!isPreview)
                        {
                            // After a merge the loop stops, so the last row is never visited for
                            // this column; its bottom border is set here to close the outer frame.
                            MigraDocCore.DocumentObjectModel.Tables.Cell lastCell = table.Rows[count - 1].Cells[index];
                            lastCell.Borders.Bottom.Color = this.BorderColor;
                            lastCell.Borders.Bottom.Width = 1;
                        }
                        // Leaving the row loop after a merge avoids writing into cells covered by
                        // the merged cell.
                        break;
                    }
                }
            }

            return table;
        }
        /// <summary>
        /// Returns or sets the width.
        /// </summary>
        public float Whidth { get { return whidth; } set { whidth = value; } }
        /// <summary>
        /// Clear the memory from table's columns.
        /// </summary>
        public void Clear()
        {
            // The loop runs exactly once; each column is cleared before the list is emptied so the
            // columns release their entries too.
            while (true)
            {
                foreach (var item in this.internalList)
                    item.Clear();
                this.internalList.Clear();
                break;
            }
        }
        #endregion  Methods
        #region Atributes
        private System.Drawing.PointF betweenColumn;
        private Reporter ownerReport;
        private MigraDocCore.DocumentObjectModel.Font sizeFont;
        private float paddingBetweenTabNameTable;
        private float tabPadding;
        private MigraDocCore.DocumentObjectModel.Color defaultCellBorderColor;
        private MigraDocCore.DocumentObjectModel.Color colorBorder;
        private int border;
        private float widthBorder;
        private float whidth;
        #endregion  Atributes
    }
}
