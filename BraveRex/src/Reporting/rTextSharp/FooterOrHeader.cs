/*
 * Holds a header or footer as a list of columns, each a stack of text or image elements, and
 * renders it into an iTextSharp layout. GetAsRTFTable fills a Table by explicit row and column;
 * GetAsPDFTable emits PdfPCells row by row; GetAsPDFTable2 builds one nested single-column table
 * per column. Elements are looked up by index, by alignment, or by control mark. The shared layout
 * rule in every renderer is that a column holding exactly one element covers all rows, and rows
 * beyond a column's length become blank filler cells. Layout settings start with fixed defaults in
 * the constructor and are read at render time, so they must be set before rendering.
 */
namespace BraveRex.Reporting.rTextSharp
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using PointF = System.Drawing.PointF;
    using BraveRex.Converters;
    using BraveRex.Data.Personalization;
    using iTextSharp.text;
    using iTextSharp.text.pdf;

    /// <summary>
    /// Enumerating yields the columns in the order CreateColumn appended them. That is also the
    /// left-to-right order used by every renderer.
    /// </summary>
    public class FooterOrHeader:
        IEnumerable<ColumnElement>
    {
        #region private data

        /// <summary>
        /// Column list, indexed by position; CreateColumn appends and Clear empties it.
        /// </summary>
        private readonly List<ColumnElement> columns;

        /// <summary>
        /// Only stored and returned through SnapPoint; no rendering method in this class reads it.
        /// </summary>
        private PointF snapPoint;

        /// <summary>
        /// Owning reporter, compared by reference in IsHeader and IsFooter.
        /// </summary>
        private Reporter owner;

        /// <summary>
        /// Base font. Its Size drives the leading of every rendered line, including lines whose
        /// phrase uses the element's own font.
        /// </summary>
        private iTextSharp.text.Font font;

        /// <summary>
        /// Padding and Spacing are copied onto the RTF table only; the PDF tables ignore them.
        /// </summary>
        private float padding;

        private float spacing;

        /// <summary>
        /// Both colours start as white; only GetAsRTFTable applies them.
        /// </summary>
        private Color defaultCellBorderColor;

        private Color borderColor;

        /// <summary>
        /// Border flags and width for the RTF table; both start at 0.
        /// </summary>
        private int border;

        private float borderWidth;

        /// <summary>
        /// Leading multiplier: leading = Font.Size * rowPadding, so the default 7 pt font gives 7 *
        /// 1.2 = 8.4.
        /// </summary>
        private float rowPadding;

        /// <summary>
        /// Bottom padding for non-image PDF cells, replacing the uniform padding of 2.
        /// </summary>
        private float linePadding;

        /// <summary>
        /// Top padding for non-image PDF cells; 0 by default, which removes the padding of 2 above
        /// text.
        /// </summary>
        private float headerFooterLinePadding;

        #endregion

        public IEnumerator<ColumnElement> GetEnumerator()
        {
            // List enumeration, so adding or removing columns while iterating throws
            // InvalidOperationException.
            foreach (ColumnElement columnElement in this.columns)
            {
                yield return columnElement;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        /// <summary>
        /// Raw positional access; an index outside 0..Count-1 throws ArgumentOutOfRangeException
        /// from the list.
        /// </summary>
        public ColumnElement this[int i]
        {
            get
            {
                return this.columns[i];
            }
        }

        public ColumnElement this[Alignment align]
        {
            get
            {
                EnumToIndexConverter converter = new EnumToIndexConverter();
                // The converter maps the alignment value to a column position. That position must
                // exist, so enough columns must have been created first.
                return this.columns[(int) converter.Convert(align, typeof(Alignment), null, null)];
            }
        }

        public FooterOrHeader(Reporter owner)
        {
            this.columns = new List<ColumnElement>();
            this.snapPoint = new PointF();
            this.Whidth = 100;
            this.owner = owner;
            this.font = FontFactory.GetFont(Property.MainFont, 7, iTextSharp.text.Font.NORMAL);
            this.padding = 0.5f;
            this.spacing = 0.5f;
            this.defaultCellBorderColor = new Color(255, 255, 255);
            this.borderColor = new Color(255, 255, 255);
            this.border = 0;
            this.borderWidth = 0;
            this.rowPadding = 1.2f;
            this.linePadding = 6.1f;
            this.headerFooterLinePadding = 0;
        }

        public bool IsHeader()
        {
            try
            {
                // Reference comparison, so an equal-looking but different instance does not count.
                bool ret = object.ReferenceEquals(this.owner.Header, this);
                return ret;
            }
            catch
            {
                // Any exception, such as a null owner, is reported as "not the header" instead of
                // being thrown.
                return false;
            }
        }

        public bool IsFooter()
        {
            try
            {
                bool ret = object.ReferenceEquals(this.owner.Footer, this);
                return ret;
            }
            catch
            {
                // Same handling as IsHeader: a failure reads as "not the footer".
                return false;
            }
        }

        public Reporter Owner
        {
            get
            {
                return this.owner;
            }
        }
     
        public int CreateColumn()
        {
            // Each column gets this object as its parent. The returned value is the new column's
            // index, for example 0 for the first call and 2 for the third.
            this.columns.Add(new ColumnElement(this));
            return this.columns.Count - 1;
        }

        public int Count
        {
            get
            {
                return this.columns.Count;
            }
        }

        public PointF SnapPoint
        {
            get
            {
                return this.snapPoint;
            }
            set
            {
                this.snapPoint = value;
            }
        }

        public int Border
        {
            get
            {
                return this.border;
            }
            set
            {
                this.border = value;
            }
        }

        public float BorderWidth
        {
            get
            {
                return this.borderWidth;
            }
            set
            {
                this.borderWidth = value;
            }
        }

        public iTextSharp.text.Font Font
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
            }
        }

        public float Padding
        {
            get
            {
                return this.padding;
            }
            set
            {
                this.padding = value;
            }
        }

        public float Spacing
        {
            get
            {
                return this.spacing;
            }
            set
            {
                this.spacing = value;
            }
        }

        public Color DefaultCellBorderColor
        {
            get
            {
                return this.defaultCellBorderColor;
            }
            set
            {
                this.defaultCellBorderColor = value;
            }
        }

        public Color BorderColor
        {
            get
            {
                return this.borderColor;
            }
            set
            {
                this.borderColor = value;
            }
        }

        public StemElement this[string controlMark]
        {
            get
            {
                int column;
                int row;
                // Convenience form of FindStemByControlMark that throws away the found
                // coordinates.
                return this.FindStemByControlMark(controlMark, out column, out row);
            }
        }

        /// <summary>
        /// Scans column by column, top to bottom, and returns the first element whose ControlMark
        /// equals the argument by string equality. The out parameters receive its position. When
        /// nothing matches, it returns null and both coordinates stay at -1.
        /// </summary>
        public StemElement FindStemByControlMark(string controlMark, out int column, out int row)
        {
            int number = 0;
            int index = 0;
            column = -1;
            row = -1;
            for (number = 0; number < this.columns.Count; ++number)
            {
                for (index = 0; index < this.columns[number].Count; ++index)
                {
                    if (this.columns[number][index].ControlMark == controlMark)
                    {
                        column = number;
                        row = index;
                        return this.columns[number][index];
                    }
                }
            }
            return null;
        }

        public StemElement EraseElement(int column, int row)
        {
            // Delegates to the column. An out-of-range column index throws from the list before
            // the column is reached.
            return this.columns[column].EraseElement(row);
        }

        /// <summary>
        /// Returns the length of the longest column, for example 3 for columns of lengths 2, 3 and
        /// 1. It is -1 when there are no columns and 0 when every column is empty; callers reject
        /// both cases through the rows &lt;= 0 check.
        /// </summary>
        public int GetMaxRows()
        {
            int ret = -1;
            foreach (ColumnElement col in this.columns)
            {
                // Runs at most once per column, because after the assignment ret equals col.Count;
                // it acts as a max update.
                while (col.Count > ret)
                {
                    ret = col.Count;
                }
            }
            return ret;
        }

        public Table GetAsRTFTable()
        {
            Table ret = null;
            Paragraph line;
            Paragraph filler;
            string text;
            Phrase phrase;
            Cell theCell;
            bool spanned;
            float leading;
            int rows = this.GetMaxRows();
            // No columns, or only empty ones, produce no table, and the caller receives null.
            if (this.Count == 0 || rows <= 0)
            {
                return null;
            }
            // Sized columns by rows; cells are placed by explicit coordinates below, so the loop
            // order does not matter to the table.
            ret = new Table(this.Count, rows);
            ret.Padding = this.Padding;
            ret.Spacing = this.Spacing;
            ret.DefaultCellBorderColor = this.defaultCellBorderColor;
            ret.BorderColor = this.borderColor;
            ret.Border = this.border;
            ret.BorderWidth = this.borderWidth;
            ret.Offset = 0;
            // Whidth defaults to 100 and is used only by this RTF table; both PDF tables fix
            // WidthPercentage at 100.
            ret.Width = this.Whidth;
            ret.Cellpadding = 1;
            ret.Cellspacing = 1;
            for (int col = 0; col < this.columns.Count; ++col)
            {
                for (int row = 0; row < rows; ++row)
                {
                    theCell = null;
                    spanned = false;
                    // Rows past the end of a shorter column skip this block and get a blank cell
                    // further down.
                    if (row < this.columns[col].Count)
                    {
                        switch (this.columns[col][row].Type)
                        {
                            case StemElement.ElementType.etText:
                                // Every occurrence of Strings.NL2 is removed from the text before
                                // it becomes a phrase in the element's font.
                                text = this.columns[col][row].Text.Replace(Strings.NL2, string.Empty);
                                phrase = new Phrase(text, this.columns[col][row].Font);
                                Paragraph paragraph1 = new Paragraph();
                                paragraph1.Add(phrase);
                                paragraph1.Leading = this.Font.Size * this.rowPadding;
                                theCell = new Cell(paragraph1);
                                break;
                            case StemElement.ElementType.etImage:
                                byte[] imageByte = null;
                                // An image is used only when the store reports its path.
                                // Otherwise, or when the stored bytes are null, the cell holds an
                                // empty string.
                                if (ImageStore.Contains(this.columns[col][row].Path))
                                { 
                                    imageByte = ReportFactory.Images[this.columns[col][row].Path];
                                }
                                if (imageByte != null)
                                {
                                    Image image = Image.GetInstance(imageByte);
                                    theCell = new Cell(image);
                                }
                                else
                                {
                                    theCell = new Cell(string.Empty);
                                }
                                break;
                        }
                        // A column with a single element stretches it over all rows. For example,
                        // with 3 rows that cell gets Rowspan 3.
                        if (this.columns[col].Count == 1)
                        {
                            theCell.Rowspan = rows;
                            spanned = true;
                        }
                    }
                    // Leading comes from the header font, not the element font, so all rows share
                    // one line height.
                    leading = this.Font.Size * this.rowPadding;
                    if (theCell == null)
                    {
                        theCell = new Cell(string.Empty);
                    }
                    else
                    {
                        // Alignment is copied only for real elements; in this branch row is known
                        // to be within the column, so the indexing cannot go out of range.
                        theCell.HorizontalAlignment = this.columns[col][row].HAlign;
                        theCell.VerticalAlignment = this.columns[col][row].VAlign;
                    }
                    // Cells that end up without content receive a filler paragraph carrying the
                    // computed leading, so blank cells keep the row height. Afterwards the entry
                    // at position 1 of the cell's first paragraph is removed.
                    if (theCell.Elements.Count == 0)
                    {
                        filler = new Paragraph(Property.EmptyString, this.Font);
                        filler.Add(new Phrase(Property.EmptyString, this.Font));
                        filler.Leading = leading;
                        theCell.Add(filler);
                        line = theCell.Elements[0] as Paragraph;
                        line.RemoveAt(1);
                    }
                    ret.AddCell(theCell, row, col);
                    // The spanning cell already fills the column's remaining rows, so no further
                    // cells are added for this column.
                    if (spanned)
                    {
                        break;
                    }
                }
            }
            return ret;
        }

        public float Whidth
        {
            get;
            set;
        }
        
        /// <summary>
        /// Unlike the RTF version, PdfPTable places cells in the order they are added. The loops
        /// therefore run row-major, and cells covered by a rowspan must not be added at all.
        /// </summary>
        public PdfPTable GetAsPDFTable(bool withBorder)
        {
            PdfPTable ret = null;
            int maxRows = this.GetMaxRows();
            Paragraph line;
            Phrase phrase;
            string text;
            bool[] passed;
            PdfPCell cell;
            int column, row, cellBorder;
            bool isImage, isEmpty;
            if (this.Count == 0 || maxRows <= 0)
            {
                return null;
            }
            ret = new PdfPTable(this.Count)
            {
                WidthPercentage = 100
            };
            // passed marks columns whose single element already spans every row. Those columns are
            // skipped from the next row on.
            passed = new bool[this.columns.Count];
            for (column = 0; column < this.Count; column++)
            {
                passed[column] = false;
            }
            for (row = 0; row < maxRows; row++)
            {
                for (column = 0; column < this.columns.Count; column++)
                {
                    // Example with column lengths 1 and 3: in row 0, column 0 gets Rowspan 3 and
                    // is marked. Rows 1 and 2 then add only column 1's cell, which keeps the cell
                    // sequence aligned with the grid.
                    if (passed[column])
                    {
                        continue;
                    }
                    isImage = false;
                    cell = null;
                    if (row < this.columns[column].Count)
                    {
                        StemElement currentStem = this.columns[column][row];
                        switch (currentStem.Type)
                        {
                            case StemElement.ElementType.etText:
                                // Empty text after removing Strings.NL2 is replaced by
                                // Property.EmptyString before the phrase is built.
                                text = currentStem.Text.Replace(Strings.NL2, string.Empty);
                                if (string.IsNullOrEmpty(text))
                                {
                                    text = Property.EmptyString;
                                }
                                phrase = new Phrase(text, currentStem.Font);
                                line = new Paragraph();
                                line.Add(phrase);
                                line.Leading = this.Font.Size * this.rowPadding;
                                cell = new PdfPCell(line);
                                break;
                            case StemElement.ElementType.etImage:
                                if (ImageStore.Contains(currentStem.Path))
                                {
                                    // The false argument keeps the image at its own size instead
                                    // of fitting it to the cell; isImage later exempts the cell
                                    // from the text padding.
                                    Image tempImage = Image.GetInstance(ReportFactory.Images[currentStem.Path]);
                                    cell = new PdfPCell(tempImage, false);
                                    isImage = true;
                                }
                                else
                                {
                                    // A missing image becomes a text cell with an empty-string
                                    // phrase, so it keeps the text padding and leading.
                                    phrase = new Phrase(Property.EmptyString, this.Font);
                                    line = new Paragraph();
                                    line.Add(phrase);
                                    line.Leading = this.Font.Size * this.rowPadding;
                                    cell = new PdfPCell(line);
                                }
                                break;
                        }
                        if (this.columns[column].Count == 1)
                        {
                            cell.Rowspan = maxRows;
                            passed[column] = true;
                        }
                    }
                    isEmpty = false;
                    // Rows beyond this column's length get a blank cell. isEmpty then stops the
                    // alignment lookup, which would index past the column.
                    if (cell == null)
                    {
                        phrase = new Phrase(Property.EmptyString, this.Font);
                        line = new Paragraph();
                        line.Add(phrase);
                        line.Leading = this.Font.Size * this.rowPadding;
                        cell = new PdfPCell(line);
                        isEmpty = true;
                    }
                    cellBorder = 0;
                    // Only the outer frame is drawn: left on the first column, right on the last,
                    // top on row 0, and bottom on the last row. For example, in a 2 by 2 grid the
                    // top-left cell gets LEFT and TOP only.
                    if (withBorder)
                    {
                        if (column == 0)
                        {
                            cellBorder |= Rectangle.LEFT_BORDER;
                        }
                        if (column == this.columns.Count - 1)
                        {
                            cellBorder |= Rectangle.RIGHT_BORDER;
                        }
                        if (row == 0)
                        {
                            cellBorder |= Rectangle.TOP_BORDER;
                        }
                        // A spanning cell reaches the bottom of the table, so it gets the bottom
                        // edge even when it is added in row 0.
                        if (row == maxRows - 1 || passed[column])
                        {
                            cellBorder |= Rectangle.BOTTOM_BORDER;
                        }
                    }
                    cell.Border = cellBorder;
                    if (!isEmpty)
                    {
                        cell.HorizontalAlignment = this.columns[column][row].HAlign;
                        cell.VerticalAlignment = this.columns[column][row].VAlign;
                    }
                    // Uniform padding of 2. For text cells the next lines override top and bottom
                    // with headerFooterLinePadding and linePadding.
                    cell.Padding = 2;
                    if (!isImage)
                    {
                        cell.PaddingBottom = this.linePadding;
                        cell.PaddingTop = this.headerFooterLinePadding;
                    }
                    ret.AddCell(cell);
                }
            }
            return ret;
        }

        /// <summary>
        /// Each column becomes its own single-column table, and these are placed side by side as
        /// the cells of one outer row. Columns therefore stack independently, and a row in one
        /// column does not share its height with the same row in another.
        /// </summary>
        public PdfPTable GetAsPDFTable2(bool withBorder)
        {
            PdfPTable ret = null;
            PdfPTable[] partials;
            int maxRows = this.GetMaxRows();
            Paragraph line;
            Phrase phrase;
            string text;
            bool[] passed;
            PdfPCell cell;
            int column, row, cellBorder;
            bool isImage, isEmpty;
            if (this.Count == 0 || !(maxRows > 0))
            {
                return null;
            }
            ret = new PdfPTable(this.Count);
            ret.WidthPercentage = 100;
            partials = new PdfPTable[this.Count];
            for (column = 0; column < this.Count; column++)
            {
                partials[column] = new PdfPTable(1);
                // Sets each nested table's share, for example 90 / 3 = 30 for three columns.
                partials[column].WidthPercentage = 90f / this.Count;
            }
            passed = new bool[this.Count];
            for (column = 0; column < this.Count; column++)
            {
                passed[column] = false;
            }
            for (row = 0; row < maxRows; row++)
            {
                for (column = 0; column < this.Count; column++)
                {
                    if (passed[column])
                    {
                        continue;
                    }
                    isImage = false;
                    cell = null;
                    if (row < this.columns[column].Count)
                    {
                        StemElement currentStem = this.columns[column][row];
                        switch (currentStem.Type)
                        {
                            case StemElement.ElementType.etText:
                                text = currentStem.Text.Replace(Strings.NL2, string.Empty);
                                if (string.IsNullOrEmpty(text))
                                {
                                    text = Property.EmptyString;
                                }
                                phrase = new Phrase(text, currentStem.Font);
                                line = new Paragraph();
                                line.Add(phrase);
                                line.Leading = this.Font.Size * this.rowPadding;
                                cell = new PdfPCell(line);
                                break;
                            case StemElement.ElementType.etImage:
                                if (ImageStore.Contains(currentStem.Path))
                                {
                                    Image tempImage = Image.GetInstance(ReportFactory.Images[currentStem.Path]);
                                    cell = new PdfPCell(tempImage, false);
                                    isImage = true;
                                }
                                else
                                {
                                    phrase = new Phrase(Property.EmptyString, this.Font);
                                    line = new Paragraph();
                                    line.Add(phrase);
                                    line.Leading = this.Font.Size * this.rowPadding;
                                    cell = new PdfPCell(line);
                                }
                                break;
                        }
                        // No rowspan is needed here: the column's nested table just holds its one
                        // cell, and marking it stops blank filler rows from being appended below.
                        if (this.columns[column].Count == 1)
                        {
                            passed[column] = true;
                        }
                    }
                    isEmpty = false;
                    if (cell == null)
                    {
                        phrase = new Phrase(Property.EmptyString, this.Font);
                        line = new Paragraph();
                        line.Add(phrase);
                        line.Leading = this.Font.Size * this.rowPadding;
                        cell = new PdfPCell(line);
                        isEmpty = true;
                    }
                    cellBorder = 0;
                    if (withBorder)
                    {
                        if (column == 0)
                        {
                            cellBorder |= Rectangle.LEFT_BORDER;
                        }
                        if (column == this.Count - 1)
                        {
                            cellBorder |= Rectangle.RIGHT_BORDER;
                        }
                        if (row == 0)
                        {
                            cellBorder |= Rectangle.TOP_BORDER;
                        }
                        // Inside a nested table, the bottom edge goes on the last row and on a
                        // single-element column's only cell.
                        if (row == maxRows - 1 || passed[column])
                        {
                            cellBorder |= Rectangle.BOTTOM_BORDER;
                        }
                    }
                    cell.Border = cellBorder;
                    if (!isEmpty)
                    {
                        cell.HorizontalAlignment = this.columns[column][row].HAlign;
                        cell.VerticalAlignment = this.columns[column][row].VAlign;
                    }
                    cell.Padding = 2;
                    if (!isImage)
                    {
                        cell.PaddingBottom = this.linePadding;
                        cell.PaddingTop = this.headerFooterLinePadding;
                    }
                    // The cell goes into its column's own table, not the outer one, so the
                    // per-column stacking order is the row order.
                    partials[column].AddCell(cell);
                }
            }
            foreach (PdfPTable partial in partials)
            {
                // One outer cell per column, so with Count columns the outer table has exactly one
                // row.
                ret.AddCell(partial);
            }
            // Only the outer wrapper cells lose their borders; the borders set on the inner cells
            // above are kept.
            foreach (PdfPRow theRow in ret.Rows)
            {
                foreach (PdfPCell theCell in theRow.GetCells())
                {
                    theCell.Border = Rectangle.NO_BORDER;
                }
            }
            return ret;
        }

        public void Clear()
        {
            foreach (ColumnElement theColumn in this.columns)
            {
                // Each column is emptied before the list is cleared; afterwards Count is 0 and
                // every renderer returns null until columns are created again.
                theColumn.Clear();
            }
            this.columns.Clear();
        }
    }
}
