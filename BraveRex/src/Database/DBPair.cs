using System;
using System.ComponentModel;
using System.Globalization;
using System.Data.SQLite;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace BraveRex.Database
{
  /// <summary>
  /// Represents database described by full path and localized/naturalized name
  /// </summary>
  public class DBPair : IComparable<DBPair>, IEquatable<DBPair>
  {
    #region Constants
    static public readonly string DataSourcePrefix;
    static public readonly string DefaultCultureName;
    static public readonly string FileMaskFormat;
    static public readonly string LocaleField;
    static public readonly string DescriptionField;
    static public readonly string AllLocalesDescriptionsSQL;
    #endregion

    #region Properties
    /// <summary>
    /// Gets localized/naturalized name
    /// </summary>
    public string Description
    {
      get
      {
        return _description;
      }
    }
    private string _description = string.Empty;

    /// <summary>
    /// Gets full path of database file
    /// </summary>
    public string FullPath
    {
      get
      {
        return _fullPath;
      }
    }
    private string _fullPath = string.Empty;
    #endregion

    #region Methods
    /// <summary>
    /// Compares with supplied database pair by description
    /// </summary>
    /// <param name="dbPair">supplied database pair</param>
    /// <returns>Relative order of current database pair and supplied database pair</returns>
    public int CompareTo(DBPair dbPair)
    {
      // Orders and matches by description only, so two files with the same title compare equal; a
      // null argument throws.
      return Description.CompareTo(dbPair.Description);
    }

    /// <summary>
    /// Compares on equality with supplied database pair
    /// </summary>
    /// <param name="dbPair">supplied database pair</param>
    /// <returns>True if current database pair and supplied database pair are equal</returns>
    public bool Equals(DBPair dbPair)
    {
      return Description.Equals(dbPair.Description);
    }

    /// <summary>
    /// Constructs database pair description based on database file
    /// </summary>
    /// <param name="fullPath">path</param>
    /// <param name="cultureName">requested locale</param>
    /// <param name="dbPrefix">database file prefix</param>
    /// <param name="condition">query that must return a row</param>
    /// <param name="parameters">values of the condition's parameters</param>
    public DBPair(string fullPath, string cultureName, string dbPrefix, string condition, params SQLiteParameter[] parameters)
    {
      Init(fullPath, cultureName, dbPrefix, condition, parameters);
    }

    /// <summary>
    /// True only when a condition check failed or found no row, or when no title or file name could
    /// be found.
    /// </summary>
    public bool IsEmpty
    {
      get { return _description == null || _description.Length == 0; }
    }

    /// <summary>
    /// Initializes database pair description based on database file
    /// </summary>
    /// <param name="fullPath">path</param>
    /// <param name="cultureName">requested locale</param>
    /// <param name="dbPrefix">database file prefix</param>
    /// <param name="condition">query that must return a row</param>
    /// <param name="parameters">values of the condition's parameters</param>
    public void Init(string fullPath, string cultureName, string dbPrefix, string condition, params SQLiteParameter[] parameters)
    {
      _fullPath = fullPath;
      _description = string.Empty;
      // A null or empty condition skips the check and always goes on to read descriptions.
      if (condition != null && condition.Length > 0)
      {
        try
        {
          using (SQLiteConnection conn = new SQLiteConnection())
          {
            conn.ConnectionString = DataSourcePrefix + fullPath;
            conn.Open();
            using (SQLiteCommand comm = new SQLiteCommand(condition, conn))
            {
              comm.CommandType = System.Data.CommandType.Text;
              comm.Parameters.AddRange(parameters);
              using (SQLiteDataReader reader = comm.ExecuteReader())
              {
                // A condition query that returns no row leaves the description empty, so IsEmpty
                // is true and the file name fallback is not applied.
                if (!reader.Read())
                  return;
              }
            }
          }
        }
        catch (Exception exception)
        {
          // Any failure while checking the condition also leaves the description empty, without
          // the file name fallback.
          exception = exception.GetBaseException();
          return;
        }
      }
      try
      {
        using (SQLiteConnection conn = new SQLiteConnection())
        {
          conn.ConnectionString = DataSourcePrefix + fullPath;
          conn.Open();
          SortedList<string, string> sortedHeaders = new SortedList<string, string>();
          using (SQLiteCommand comm = new SQLiteCommand(AllLocalesDescriptionsSQL, conn))
          {
            comm.CommandType = System.Data.CommandType.Text;
            using (SQLiteDataReader reader = comm.ExecuteReader())
            {
              while (reader.Read())
              {
                // The locale is stored as its LCID and kept under its culture name (1033 as
                // "en-US"), the form it is looked up by. A repeated locale overwrites the earlier
                // one, so the last row read wins.
                string localeName = CultureInfo.GetCultureInfo(Convert.ToInt32(reader[LocaleField])).Name;
                sortedHeaders[localeName] = reader[DescriptionField].ToString();
              }
            }
          }
          if (sortedHeaders.ContainsKey(cultureName))
            _description = sortedHeaders[cultureName];
          if (string.IsNullOrEmpty(_description))
          {
            // Second choice is the first locale, in sorted key order, whose part before the
            // separator matches the requested one.
            string localCultureName = ExtractNaturalName(cultureName);
            foreach (var keyValuePair in sortedHeaders)
            {
              if (ExtractNaturalName(keyValuePair.Key) == localCultureName)
              {
                _description = keyValuePair.Value;
                break;
              }
            }
          }
          if (string.IsNullOrEmpty(_description))
          {
            if (sortedHeaders.ContainsKey(DefaultCultureName))
              _description = sortedHeaders[DefaultCultureName];
          }
        }
      }
      catch (Exception exception)
      {
        exception = exception.GetBaseException();
        // Any read error drops a partly found description and falls back to the file name.
        _description = string.Empty;
      }
      if (string.IsNullOrEmpty(_description))
      {
        // Always leaves a description unless the file name is empty.
        _description = GetShortName(_fullPath, dbPrefix);
      }
    }

    static public string GetShortName(string fullName, string prefix)
    {
      int prefixLength = prefix.Length;
      string fullShortName = Path.GetFileNameWithoutExtension(fullName);
      // A name no longer than the prefix is kept whole, so Remove never runs past its end; with a
      // four-letter prefix, "main_x" becomes "_x".
      if (fullShortName.Length <= prefixLength)
        return fullShortName;
      return fullShortName.Remove(0, prefixLength);
    }

    static private string ExtractNaturalName(string cultureName)
    {
      string localCode = cultureName;
      int separatorPosition = localCode.IndexOfAny(Culture.CultureSeparator);
      // A separator at position 0 or 1 is not treated as one, so the whole name is compared as is.
      if (separatorPosition >= 2)
        localCode = localCode.Remove(separatorPosition, localCode.Length - separatorPosition);
      return localCode;
    }

    static DBPair()
    {
      DataSourcePrefix = "Data Source = ";
      DefaultCultureName = "en-US";
      FileMaskFormat = "^\\w*_(\\w{4,16})_\\d+\\.\\w+$";
      LocaleField = "LCiD";
      DescriptionField = "DESCRIPTION_CODE_DATA";
      // The locale column is read as an int LCID.
      AllLocalesDescriptionsSQL = string.Format("select cast([{0}] as int) {0}, [{1}] from [{2}]", LocaleField, DescriptionField, Common.Settings.DatabaseLocaleTable);
    }
    #endregion
  }
}
