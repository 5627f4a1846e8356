/*
 * Keeps four row tables (loads, bars, cases and supports) and makes each row point back to this
 * database while it sits in one of them. Each table setter unhooks the old table's change handler
 * and clears its rows' back-reference, then hooks the new table and sets the reference on its
 * rows. Change handlers set the reference on rows that are added and clear it on rows that are
 * removed. Removing bars or cases also deletes the loads that refer to them by key. UnitUpDate
 * passes only to the load table.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

using BraveRex.Data;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Data.MultispanBeam.Database.Tables;
using EC2.Data.MultispanBeam.Database.Rows.Base;

using System.Runtime.CompilerServices;
namespace EC2.Data.MultispanBeam.Database
{
    public sealed partial class StructureDatabase : BaseData, IUnitUpDate
    {
        /// <summary>
        /// Constructor hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void OnCreated(StructureDatabase database);

        /// <summary>
        /// Backing fields, replaced through the property setters so that the handler subscription
        /// and the row back-references change together.
        /// </summary>
        private LoadTable _loadTable;
        private BarTable _barTable;
        private CaseTable _caseTable;
        private SupportTable _supportTable;

        public LoadTable LoadTable
        {
        	[MethodImpl(MethodImplOptions.NoInlining)]
        	get { return this._loadTable;  }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // A null old table means nothing was hooked, as on the first assignment from the
                // constructor.
                if (this._loadTable != null)
                {
                    // A fresh delegate still unsubscribes, because delegates compare equal by
                    // target and method.
                    this._loadTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(this.OnLoadItemsChanged);
                    // Rows of the table being replaced lose their link to this database before it
                    // is dropped.
                    SetDatabase(this._loadTable.Items, null);
                }
                // Assigning null leaves the property null, with no handler and no rows linked.
                this._loadTable = value;
                if (this._loadTable != null)
                {
                    // The handler is attached before the current rows are linked, so later
                    // additions and removals keep the same state.
                    this._loadTable.ItemsChanged += new NotifyCollectionChangedEventHandler(this.OnLoadItemsChanged);
                    SetDatabase(this._loadTable.Items, this);
                }
                this.OnPropertyChanged(nameof(LoadTable));
            }
        }

        public BarTable BarTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._barTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._barTable != null)
                {
                    this._barTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnBarItemsChanged);
                    SetDatabase(this._barTable.Items, null);
                }
                this._barTable = value;
                if (this._barTable != null)
                {
                    this._barTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnBarItemsChanged);
                    SetDatabase(this._barTable.Items, this);
                }
                this.OnPropertyChanged(nameof(BarTable));
            }
        }
        
        public CaseTable CaseTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._caseTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._caseTable != null)
                {
                    this._caseTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnCaseItemsChanged);
                    SetDatabase(this._caseTable.Items, null);
                }
                this._caseTable = value;
                if (this._caseTable != null)
                {
                    this._caseTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnCaseItemsChanged);
                    SetDatabase(this._caseTable.Items, this);
                }
                this.OnPropertyChanged(nameof(CaseTable));
            }
        }

        public SupportTable SupportTable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._supportTable; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (this._supportTable != null)
                {
                    this._supportTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnSupportItemsChanged);
                    SetDatabase(this._supportTable.Items, null);
                }
                this._supportTable = value;
                if (this._supportTable != null)
                {
                    this._supportTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnSupportItemsChanged);
                    SetDatabase(this._supportTable.Items, this);
                }
                this.OnPropertyChanged(nameof(SupportTable));
            }
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnLoadItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Added rows are linked before removed rows are unlinked, so a Replace both links the
            // incoming rows and unlinks the outgoing ones. A Reset carries neither list, so no row
            // is touched.
            if (e.NewItems != null)
            {
                SetDatabase(e.NewItems, this);
            }
            if (e.OldItems != null)
            {
                SetDatabase(e.OldItems, null);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnBarItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                SetDatabase(e.NewItems, this);
            }
            // Removed bars are unlinked first, then their dependent loads are deleted.
            if (e.OldItems != null)
            {
                SetDatabase(e.OldItems, null);
                // For example, removing a bar with Id 7 calls DeleteByBarFK(7) on the load table.
                DeleteLoadsOfBars(e.OldItems);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnCaseItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                SetDatabase(e.NewItems, this);
            }
            if (e.OldItems != null)
            {
                SetDatabase(e.OldItems, null);
                // For example, removing a case with Id 3 calls DeleteByCaseFK(3), which drops the
                // loads keyed to that case.
                DeleteLoadsOfCases(e.OldItems);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnSupportItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.NewItems != null)
            {
                SetDatabase(e.NewItems, this);
            }
            if (e.OldItems != null)
            {
                SetDatabase(e.OldItems, null);
            }
        }

        /// <summary>
        /// Passes true for create to the main constructor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StructureDatabase() : this(true)
        {

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StructureDatabase(bool create)
        {
            // Runs before any table exists, so an implementation would see all four properties
            // still null.
            OnCreated(this);
            // The tables are built through the setters, so each one is hooked and its rows are
            // linked to this database. The load table is set first, ahead of the tables whose
            // removals delete loads.
            this.LoadTable = new LoadTable(create);
            this.BarTable = new BarTable(create);
            this.CaseTable = new CaseTable(create);
            this.SupportTable = new SupportTable(create);            
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteLoadsOfCases(IList items)
        {
            // Each item is cast to CaseRow, so any other item type throws InvalidCastException.
            foreach (CaseRow row in items)
            {
                this.LoadTable.DeleteByCaseFK(row.Id);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DeleteLoadsOfBars(IList items)
        {
            // Each item is cast to BarRow, and each removed bar's Id is used as the bar key of the
            // loads to delete.
            foreach (BarRow row in items)
            {
                this.LoadTable.DeleteByBarFK(row.Id);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetDatabase(IList items, StructureDatabase database)
        {
            // A null database unlinks each row, and this instance links it. Every item must be a
            // StructureDatabaseRow, or the cast throws.
            foreach (StructureDatabaseRow row in items)
            {
                row.SetDatabase(database);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UnitUpDate()
        {
            // Only the load table receives the unit update. The bar, case and support tables are
            // not called.
            this.LoadTable.UnitUpDate();
        }
    }
}
