using System;
using System.ComponentModel;
using System.Windows;

namespace BraveRex.Kombinator.Controls
{
    /// <summary>
    /// Represents the view model of the checkbox table cell.
    /// </summary>
    public class TableCellVM:INotifyPropertyChanged
    {
        /// <summary>
        /// Cells are square, so one size sets both the column step and the row step.
        /// </summary>
        private const double WIDTH_HEIGHT = 36;

        private int m_row;
        private int m_column;
        private Visibility m_cellVisibility;
        private Visibility m_checkboxVisibility;
        private bool m_isChecked;
        private bool m_isPermament;

        /// <summary>
        /// Indicated that the case cannot be unchecked.
        /// </summary>
        public bool IsPermament
        {
            get
            {
                return m_isPermament;
            }
            set
            {
                m_isPermament = value;
                OnPropertyChanged("IsPermament");
            }
        }

        /// <summary>
        ///  The table cell Row.
        /// </summary>
        public int Row
        {
            get
            {
                return m_row;
            }
            set
            {
                m_row = value;
                OnPropertyChanged("Row");
                // Top is derived from the row, so bindings to it must be told when the row
                // changes.
                OnPropertyChanged("Top");
            }
        }

        /// <summary>
        /// The table cell Column.
        /// </summary>
        public int Column
        {
            get
            {
                return m_column;
            }
            set
            {
                m_column = value;
                OnPropertyChanged("Column");
                // Left is derived from the column, so it is re-announced with it.
                OnPropertyChanged("Left");
            }
        }

        /// <summary>
        /// The cell left position.
        /// </summary>
        public double Left
        {
            get
            {
                // For example, column 3 gives a left edge of 3 * 36 = 108.
                return m_column * WIDTH_HEIGHT;
            }
        }

        /// <summary>
        /// The cell top position.
        /// </summary>
        public double Top
        {
            get
            {
                return m_row * WIDTH_HEIGHT;
            }
        }
        
        /// <summary>
        /// Indicates that the cell should be visible.
        /// The value of this propery depends from wether there are some cases in the current cell.
        /// </summary>
        public Visibility CellVisibility
        {
            get
            {
                return m_cellVisibility;
            }
            set
            {
                m_cellVisibility = value;
                OnPropertyChanged("CellVisibility");
            }
        }

        /// <summary>
        /// The checkbox visibility.
        /// The checkboxes for wrong cells should be disabled.
        /// </summary>
        public Visibility CheckboxVisibility
        {
            get
            {
                return m_checkboxVisibility;
            }
            set
            {
                m_checkboxVisibility = value;
                OnPropertyChanged("CheckboxVisibility");
            }
        }

        /// <summary>
        /// The checkbox state.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return m_isChecked;
            }
            set
            {
                m_isChecked = value;
                OnPropertyChanged("IsChecked");
                // This fires on every set, even when the value is unchanged, and always after the
                // UI has been notified.
                OnIsCheckedChanged();
            }
        }

        /// <summary>
        /// Chages the checkbox checked state without raising change events.
        /// </summary>
        public void SetIsChecked(bool value)
        {
            m_isChecked = value;
            // PropertyChanged is still raised, so the bound checkbox refreshes. Only
            // IsCheckedChanged is skipped.
            OnPropertyChanged("IsChecked");
        }

        /// <summary>
        /// Occures when the checkbox state is changed.
        /// </summary>
        public event Action<int, int, bool> IsCheckedChanged;

        /// <summary>
        /// Raises the IsCheckedChanged event.
        /// </summary>
        protected void OnIsCheckedChanged()
        {
            if (IsCheckedChanged!=null)
            {
                // Row and column are passed so a subscriber can locate the cell without keeping a
                // reference to it.
                IsCheckedChanged(m_row, m_column, m_isChecked);
            }
        }

        /// <summary>
        /// Occures when a property changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            // The local copy keeps a handler removed after the null check from causing a null
            // call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if ( handler != null )
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TableCellVM()
        {
            // Cells start checked. Both visibilities start as Visible, the enum's default value.
            m_isChecked = true;
        }


    }
}
