/*
 * Keeps a list of column load cases, changing it only for valid input and refreshing all views
 * after each change. Add gets a free index from the base list and stores a copy carrying it, while
 * Update rebuilds the entry at a list position but keeps that entry's index.
 */
using System;
using System.Linq;
using BraveRex.Data;

namespace EC2.Data
{
  public class ColumnCaseList : BaseCaseList<ColumnCase>
  {
    public ClassVersion<ColumnCaseList> _ColumnCaseListVersion = new ClassVersion<ColumnCaseList>();
    public static uint CurrentVersion
    {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return 1; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Boolean Add(ColumnCase columnCase)
    {
      return Add(columnCase, columnCase.LoadType);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Boolean Add(ColumnCase columnCase, LoadCaseType caseType)
    { 
      uint index;
      ColumnCase newColumnCase;

      // The free index depends on both the case and the chosen load type.
      index = GetFreeIndex(columnCase, caseType);

      // An index of 0 is treated as failure, so nothing is added.
      if (index == 0) 
        return false;

      if (!columnCase.IsValid) 
        return false;

      // A new copy carrying the assigned index is stored, not the caller's object.
      newColumnCase = new ColumnCase(caseType, columnCase, index);

      m_Cases.Items.Add(newColumnCase);
      m_Cases.RefreshAllViews();

      return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Boolean Update(int index, ColumnCase columnCase)
    {
      return Update(index, columnCase, columnCase.LoadType);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Boolean Update(int index, ColumnCase columnCase, LoadCaseType caseType)
    {
      uint newIndex;
      ColumnCase newColumnCase;

      if (!columnCase.IsValid)
        return false;

      // This is a list position, not a case Index: with 3 items only 0 to 2 pass.
      if (index < 0 || index >= m_Cases.Items.Count)
        return false;

      // Reusing the stored Index means a replaced case is not renumbered.
      newIndex = m_Cases.Items[index].Index;

      newColumnCase = new ColumnCase(caseType, columnCase, newIndex);

      m_Cases.Items[index] = newColumnCase;
      m_Cases.RefreshAllViews();

      return true;
    }
  }
}
