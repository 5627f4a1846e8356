/*
 * Holds the load, vertex and rod tables of an expertise model and keeps every row in them linked
 * back to the database that owns it. Each table setter unlinks the old table's rows and stops
 * listening to it, then links the new table's rows and listens for later changes. The three change
 * handlers link added rows and unlink removed ones as tables are edited. The constructor fills all
 * three tables through the setters, so even the first rows get linked.
 */
using EC2.Data.Expertise.Database.Rows;
using EC2.Data.Expertise.Database.Rows.Base;
using EC2.Data.Expertise.Database.Tables;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using BraveRex.Data;
using System.Collections;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;

namespace EC2.Data.Expertise.Database
{
  public sealed class ExpertiseDatabase : BaseData, IUnitUpDate
  {
    /// <summary>
    /// Set these only through the properties; assigning a field directly skips the handler wiring
    /// and row linking.
    /// </summary>
    private ComplexLoadTable loadTable;
    private VertexTable vertexTable;
    private RodTable rodTable;

    public ComplexLoadTable LoadTable
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return loadTable;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // The outgoing table is detached first, so its later edits no longer relink rows to this
        // database and its rows lose their back-reference.
        if (loadTable != null)
        {
          loadTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnLoadTableItemsChanged);
          SetDatabase(loadTable.Items, null);
        }
        // Null is accepted: the database then has no load table, and nothing is linked or listened
        // to.
        loadTable = value;
        if (loadTable != null)
        {
          loadTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnLoadTableItemsChanged);
          SetDatabase(loadTable.Items, this);
        }
        OnPropertyChanged("LoadTable");
      }
    }

    public VertexTable VertexTable
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return vertexTable;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Same detach, assign and attach sequence as LoadTable, applied to the vertex table.
        if (vertexTable != null)
        {
          vertexTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnVertexTableItemsChanged);
          SetDatabase(vertexTable.Items, null);
        }
        vertexTable = value;
        if (vertexTable != null)
        {
          vertexTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnVertexTableItemsChanged);
          SetDatabase(vertexTable.Items, this);
        }
        OnPropertyChanged("VertexTable");
      }
    }

    public RodTable RodTable
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return rodTable;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Same detach, assign and attach sequence as LoadTable, applied to the rod table.
        if (rodTable != null)
        {
          rodTable.ItemsChanged -= new NotifyCollectionChangedEventHandler(OnRodTableItemsChanged);
          SetDatabase(rodTable.Items, null);
        }
        rodTable = value;
        if (rodTable != null)
        {
          rodTable.ItemsChanged += new NotifyCollectionChangedEventHandler(OnRodTableItemsChanged);
          SetDatabase(rodTable.Items, this);
        }
        OnPropertyChanged("RodTable");
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnLoadTableItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      // A move only reorders rows already in the table, so their links stay as they are.
      if (e.Action == NotifyCollectionChangedAction.Move)
        return;
      // When an event carries both lists, for example a replace, the new rows are linked before
      // the old rows are unlinked.
      if (e.NewItems != null)
        SetDatabase(e.NewItems, this);
      if (e.OldItems != null)
        SetDatabase(e.OldItems, null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnVertexTableItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Move)
        return;
      if (e.NewItems != null)
        SetDatabase(e.NewItems, this);
      if (e.OldItems != null)
        SetDatabase(e.OldItems, null);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void OnRodTableItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
      if (e.Action == NotifyCollectionChangedAction.Move)
        return;
      if (e.NewItems != null)
        SetDatabase(e.NewItems, this);
      if (e.OldItems != null)
        SetDatabase(e.OldItems, null);
    }

    /// <summary>
    /// Starts with empty load, vertex and rod tables.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ExpertiseDatabase()
    {
      // Each assignment goes through its setter, which hooks the change handler on the new empty
      // table.
      LoadTable = new ComplexLoadTable();
      VertexTable = new VertexTable();
      RodTable = new RodTable();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetDatabase(IList rows, ExpertiseDatabase database)
    {
      // Every element is cast to ExpertiseDatabaseRow, so an element of any other type throws
      // InvalidCastException. Passing null as the database clears the rows' link.
      foreach (ExpertiseDatabaseRow row in rows)
        row.Initialisation(database);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void UnitUpDate()
    {
      // Only the load table is told about a unit change; the vertex and rod tables are not called.
      LoadTable.UnitUpDate();
    }
  }
}
