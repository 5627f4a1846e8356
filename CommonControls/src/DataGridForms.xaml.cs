/*
 * Hosts a Windows Forms DataGridView inside a WPF user control through the formHost element, and
 * tracks which row and column the user last picked. The constructor builds the grid and its
 * context menu, loads the XAML, wires the grid events and only then gives the grid to the host.
 * Editing numeric text cells runs in order: grid_CellBeginEdit tints the cell green and records
 * its value, InnerDataGrid_EditingControlShowing hooks the text box editor, editor_TextChanged
 * colours that editor by whether its text parses, and grid_CellEndEdit clears the green tint.
 * Mouse and key handlers keep HitRowIndex and HitColumnPropertyName current for callers.
 */
using System;

using System.Windows.Forms.Integration;
using System.Windows.Forms;
using System.Drawing;

namespace CommonControls
{
    /// <summary>
    /// DataGridForms.xaml 的交互逻辑
    /// </summary>
    public partial class DataGridForms : System.Windows.Controls.UserControl
    {
        private bool IsLoad { get; set; }
        private DataGridView innerDataGrid;
        private ContextMenuStrip contextMenu1;
        /// <summary>
        /// Numeric value the cell held when editing began, as a double; written by
        /// grid_CellBeginEdit.
        /// </summary>
        private double cellValue = 0;


        public DataGridForms()
        {
            innerDataGrid = new DataGridView();
            contextMenu1 = new ContextMenuStrip();
            PrepareComponent(this);
            // The generated InitializeComponent returns at once when _contentLoaded is true, so
            // the explicit LoadComponent below is what loads the XAML.
            _contentLoaded = true;

            System.Reflection.AssemblyName assemblyName = this.GetType().Assembly.GetName();
            // Strips every occurrence of the assembly name from the type's full name and turns
            // dots into slashes, e.g. CommonControls.DataGridForms in assembly CommonControls
            // becomes "/DataGridForms", giving "/CommonControls;{version}.EXE;/DataGridForms".
            string path = this.GetType().FullName.Replace(assemblyName.Name, null).Replace('.', '/');
            System.Windows.Application.LoadComponent(this, new Uri(string.Format("/{0};{1}.EXE;{2}", assemblyName.Name, assemblyName.Version, path), UriKind.Relative));
            this.InitializeComponent();

            contextMenu1.Name = "Copy";

            contextMenu1.Size = new System.Drawing.Size(153, 70);
            innerDataGrid.KeyUp += new KeyEventHandler(grid_KeyUp);
            innerDataGrid.MouseClick += new MouseEventHandler(grid_MouseClick);
            innerDataGrid.CellBeginEdit += new DataGridViewCellCancelEventHandler(grid_CellBeginEdit);

            innerDataGrid.DataError += new DataGridViewDataErrorEventHandler(grid_DataError);

            innerDataGrid.CellEndEdit += new DataGridViewCellEventHandler(grid_CellEndEdit);
            innerDataGrid.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(InnerDataGrid_EditingControlShowing);

            // Done last, after every grid handler is attached.
            formHost.Child = innerDataGrid;
        }

        /// <summary>
        /// Start-up hook of the control; it has nothing to prepare.
        /// </summary>
        static void PrepareComponent(DataGridForms control)
        {
        }

        /// <summary>
        /// Keeps HitRowIndex in step with keyboard navigation; left unchanged when the grid has no
        /// current row.
        /// </summary>
        protected void grid_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (this.innerDataGrid.CurrentRow != null)
            {
                HitRowIndex = this.innerDataGrid.CurrentRow.Index;
            }
        }

        protected void grid_CellEndEdit(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
        {
            System.Windows.Forms.DataGridViewTextBoxCell c = this.InnerDataGrid[e.ColumnIndex, e.RowIndex] as DataGridViewTextBoxCell;
            if (c != null && c.Style != null)
            {
                // Only the exact green set by grid_CellBeginEdit is reset to white; any other
                // background a caller set stays.
                if (c.Style.BackColor == System.Drawing.Color.FromArgb(153, 255, 153))
                {
                    c.Style.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                }
            }
            this.InnerDataGrid.Refresh();
        }

        protected void grid_DataError(object sender, System.Windows.Forms.DataGridViewDataErrorEventArgs e)
        {
            // Swallows grid data errors, such as a failed value conversion, instead of letting
            // them throw.
            e.ThrowException = false;
        }

        protected void grid_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            System.Windows.Forms.DataGridView dgv = sender as DataGridView;
            if (e.Button == System.Windows.Forms.MouseButtons.Right && dgv != null)
            {
                System.Windows.Forms.DataGridView.HitTestInfo info = dgv.HitTest(e.X, e.Y);
                // Recorded before the checks below, so a right-click on a header or empty area
                // still sets HitRowIndex to -1.
                this.HitRowIndex = info.RowIndex;

                if (info.RowIndex < 0 || this.contextMenu1.Items == null)
                {
                    return;
                }

                if (info.ColumnIndex >= 0)
                {
                    // On a row header the column index is negative and the previous property name
                    // is kept.
                    HitColumnPropertyName = dgv.Columns[info.ColumnIndex].DataPropertyName;
                }

                // The grid's mouse coordinates are treated as offsets from this control's top-left
                // corner.
                System.Windows.Point p = this.PointToScreen(new System.Windows.Point(e.X, e.Y));

                // With four items the first is hidden and the rest shown; with one it is hidden;
                // any other count shows no menu.
                if (contextMenu1.Items.Count == 4)
                {
                    this.contextMenu1.Items[0].Visible = false;
                    this.contextMenu1.Items[1].Visible = true;
                    this.contextMenu1.Items[2].Visible = true;
                    this.contextMenu1.Items[3].Visible = true;
                }
                else if (this.contextMenu1.Items.Count == 1)
                {
                    this.contextMenu1.Items[0].Visible = false;
                }
                else
                {
                    return;
                }

                this.contextMenu1.Show(new Point((int)p.X, (int)p.Y));
            }
            else if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {
                if (dgv != null)
                {
                    System.Windows.Forms.DataGridView.HitTestInfo info = dgv.HitTest(e.X, e.Y);
                    this.HitRowIndex = info.RowIndex;
                }
            }
        }

        protected void grid_CellBeginEdit(object sender, System.Windows.Forms.DataGridViewCellCancelEventArgs e)
        {
            DataGridViewTextBoxCell c = this.InnerDataGrid[e.ColumnIndex, e.RowIndex] as DataGridViewTextBoxCell;
            if (c == null)
                return;

            // Only Double or Int32 values get the tint; an Int32 such as 5 goes through its string
            // "5" to give 5.0.
            if (!(c.Value is Double) && !(c.Value is Int32))
                return;

            if (c.Style == null)
                return;

            c.Style.BackColor = System.Drawing.Color.FromArgb(153, 255, 153);
            if (c.Value is Double)
            {
                this.cellValue = (double)c.Value;
            }
            else
            {
                this.cellValue = double.Parse(c.Value.ToString());
            }
        }

        protected void InnerDataGrid_EditingControlShowing(object sender, System.Windows.Forms.DataGridViewEditingControlShowingEventArgs e)
        {
            DataGridViewTextBoxEditingControl dgv = e.Control as DataGridViewTextBoxEditingControl;

            // Only text box editors get the handlers; other editor types such as combo boxes are
            // left alone.
            if (dgv != null)
            {
                dgv.TextChanged += new EventHandler(editor_TextChanged);
                dgv.KeyDown += new System.Windows.Forms.KeyEventHandler(editor_KeyDown);
            }
        }

        protected void editor_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Leaving Return unhandled lets the grid still act on Enter, for example to commit
                // the edit.
                e.Handled = false;
            }
        }

        protected void editor_TextChanged(object sender, EventArgs e)
        {
            DataGridViewTextBoxEditingControl dgv = sender as DataGridViewTextBoxEditingControl;
            if (dgv == null)
            {
                return;
            }

            double a;
            // Parses with the current culture; "1.25" turns the editor green, while "1.2x" or
            // empty text turns it red.
            if (double.TryParse(dgv.Text, out a) == false)
            {
                dgv.BackColor = Color.FromArgb(240, 128, 128);
            }
            else
            {
                dgv.BackColor = Color.FromArgb(153, 255, 153);
            }
        }

        public DataGridView InnerDataGrid
        {
            get { return this.innerDataGrid; }
        }

        public int HitColumnIndex { get; set; }

        /// <summary>
        /// Set only by this control's handlers; -1 after a click outside any row.
        /// </summary>
        public int HitRowIndex { get; private set; }

        public double SectionWidthVaule { get; set; }

        /// <summary>
        /// Callers fill these items; their count decides what grid_MouseClick shows.
        /// </summary>
        public ToolStripItemCollection ContextMenuItems
        {
            get
            {
                return contextMenu1.Items;
            }
        }


        public ContextMenuStrip ContextMenu
        {
            get { return contextMenu1; }
        }

        /// <summary>
        /// DataPropertyName of the column under the last right-click on a row.
        /// </summary>
        public string HitColumnPropertyName { get; set; }
    }
}
