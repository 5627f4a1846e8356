// Left out of the build (README): the registry copy of the project's data path. Nothing calls these
// methods, and the element settings' Paths.DataPath that they read and write exist nowhere.
using Microsoft.Win32;
using System;
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2
{
  public partial class App
  {
    /// <summary>
    /// Returns null when the key is missing, the value is not a string, the value is blank, or any
    /// registry error occurs, so callers keep their current path.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)] 
    private static string ReadDataPathFromRegistry()
    {
      try
      {
        using (RegistryKey opKey = Registry.CurrentUser.OpenSubKey(RegKey))
        {
          if (opKey == null)
            return null;

          string keyValue = "";

          RegistryValueKind ri = opKey.GetValueKind(keyValue);

          if (ri == RegistryValueKind.String)
          {
            string s = opKey.GetValue(keyValue, null) as string;
            return string.IsNullOrWhiteSpace(s) ? null : s;
          }
          return null;
        }
      }
      catch (Exception)
      {
        return null;
      }
    }

    /// <summary>
    /// Returns false when there is no project data or writing fails. Any exception is swallowed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static bool SaveDataPathToRegistry()
    {
      ProjectData data = mainProject.Data;
      if (data == null)
        return false;
      try
      {
        using (RegistryKey opKey = Registry.CurrentUser.OpenSubKey(RegKey, true))
        {
          string keyValue = "DataPath";

          // When the key does not exist yet it is created under the current user's hive, and the
          // value is written there.
          if (opKey == null)
          {
            using (RegistryKey newKey = Registry.CurrentUser.CreateSubKey(RegKey))
            {
              if (newKey == null)
                return false;

              // A returned key equal to the hive root is treated as a failure, so the value is
              // never written at the root of the hive.
              if (newKey != Registry.CurrentUser)
              {
                newKey.SetValue(keyValue, data.Issue.Element.Settings.Paths.DataPath, RegistryValueKind.String);
              }
              else
                return false;
            }
          }
          else
          {
            opKey.SetValue(keyValue, data.Issue.Element.Settings.Paths.DataPath, RegistryValueKind.String);
          }

          return true;
        }
      }
      catch (Exception)
      {
        return false;
      }
    }

    /// <summary>
    /// Overwrites the project's data path only when a usable value was read. Otherwise the path
    /// already in the settings is kept.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void LoadDataPathFromRegistry()
    {
      string keyValue = ReadDataPathFromRegistry();
      if (keyValue != null)
      {
        mainProject.Data.Issue.Element.Settings.Paths.DataPath = keyValue;
      }
    }
  }
}
