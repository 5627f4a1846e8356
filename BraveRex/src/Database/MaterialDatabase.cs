/*
 * Lists the SQLite material database files in the materials data folder that hold materials of the
 * requested types, loads the rows of the selected file and type into a database list, and copies
 * materials into or removes them from the caller's project list. The constructor registers a
 * selector on each list, and Finish removes them, so one instance is meant to span a single
 * editing session. Setting SelectedDatabase or SelectedType reloads the database list through
 * UpdateDatabase. The add and remove paths count the message boxes they show and refresh the
 * focused control only when more than one was shown.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;

using BraveRex.Converters;
using BraveRex.Data;

namespace BraveRex.Database
{
    public class MaterialDatabase : BaseData
    {
        /// <summary>
        /// Orders materials by Name with a culture-sensitive compare; insertion and lookup in the
        /// project list both use it, so the name alone decides whether two materials are the same.
        /// </summary>
        private class MaterialComparer : IComparer<Material>
        {
            public int Compare(Material x, Material y) { return x.Name.CompareTo(y.Name); }
        }

        /// <summary>
        /// Rows of the selected database and type, rebuilt from scratch on every reload; its
        /// selector is registered in the constructor.
        /// </summary>
        private MaterialList databaseMaterials_ = null;
        private MaterialSelector databaseSelector_ = null;

        /// <summary>
        /// The project list belongs to the caller and may be null; a selector is added to it only
        /// when it is given.
        /// </summary>
        private MaterialList projectMaterials_ = null;
        private MaterialSelector projectSelector_ = null;

        private Material.MaterialType selectedType_;
        private List<DBPair> databaseList_;
        private SortedList<Material.MaterialType, string> typeList_ = new SortedList<Material.MaterialType, string>();
        private string selectedDatabase_;
        private Material selectedMaterial_;
        private bool isPoissonVisible_;
        /// <summary>
        /// Extension stripped from file paths to form the short database name stamped on loaded
        /// materials and matched against Material.Database.
        /// </summary>
        private static readonly string DBExtension = Workspace.GetDataFileExtension();
        private static readonly string DescriptionPrefix = Properties.Settings.Default.MaterialDescriptionPrefix;

        public static readonly string EurocodePrefix = Properties.Resources.UserDefined + Properties.Settings.Default.MaterialEurocodePrefix;
        public static readonly string EnglishPrefix = Properties.Resources.UserDefined + Properties.Settings.Default.MaterialEnglishPrefix;
        public static readonly string PolishPrefix = Properties.Resources.UserDefined + Properties.Settings.Default.MaterialPolishPrefix;
        public static readonly string FrenchPrefix = Properties.Resources.UserDefined + Properties.Settings.Default.MaterialFrenchPrefix;

        private static readonly string TableSqlite = Properties.Resources.MaterialTableSqlite;
        private static readonly string SummaryMultiFormat = Properties.Resources.MaterialSummaryMultiFormat;
        private static readonly string SummaryFormat = Properties.Resources.MaterialSummaryFormat;
        private static readonly string SummarySeparator = ",";

        /// <summary>
        /// Column names read from each row in UpdateDatabase; the RESERVE column decides whether
        /// the unit conversion runs.
        /// </summary>
        public static readonly string DESCRIPTION = Properties.Resources.DescriptionColumn;
        public static readonly string TYPE = "type";
        public static readonly string NAME = "name";
        public static readonly string E = "E";
        public static readonly string NU = "nu";
        public static readonly string KIRCHOFF = "Kirchoff";
        public static readonly string RO = "ro";
        public static readonly string RE = "Rk";
        public static readonly string RT = "Rt";
        public static readonly string RESERVE = "n";

        /// <summary>
        /// Stateless, so a single static instance is shared by every instance of the class.
        /// </summary>
        private static MaterialComparer comparer_ = new MaterialComparer();
        private bool isEditorDisabled_ = false;

        /// <summary>
        /// Lists the material databases that hold materials of the given types, and selects the
        /// first type and database.
        /// </summary>
        public MaterialDatabase(MaterialList projectMaterials, Material.MaterialType[] filter)
        {
            databaseMaterials_ = new MaterialList();
            databaseSelector_ = new MaterialSelector();
            databaseMaterials_.Selectors.Add(databaseSelector_);

            projectMaterials_ = projectMaterials;
            if (projectMaterials_ != null)
            {
                projectSelector_ = new MaterialSelector();
                projectMaterials_.Selectors.Add(projectSelector_);
            }

            // A type repeated in the filter overwrites the same key, so the type list holds each
            // type once.
            foreach (Material.MaterialType type in filter)
            {
                typeList_[type] = type.ToString();
            }

            // With an empty filter selectedType_ keeps the enum's default value.
            if (filter.Length > 0)
            {
                selectedType_ = filter[0];
            }

            databaseList_ = new List<DBPair>();
            try
            {
                string folder = Workspace.GetDataFolder(Workspace.SubFolderType.Materials);
                // The mask is a regular expression over the file name, as for the profile databases.
                string[] files = Array.FindAll(Directory.GetFiles(folder), f => Regex.IsMatch(Path.GetFileName(f), DBPair.FileMaskFormat));
                // A file is listed only when it holds a material of one of the types; the type codes
                // are the query's parameters.
                string condition = GetSummary(filter);
                foreach (string file in files)
                {
                    // One Int32 parameter per type, in filter order, matching the marks GetSummary
                    // writes into the condition; the array is rebuilt for each file.
                    SQLiteParameter[] types = Array.ConvertAll(filter, t => new SQLiteParameter { DbType = DbType.Int32, Value = (int)t });
                    DBPair pair = new DBPair(file, Culture.CurrentCultureName, DBExtension, condition, types);
                    if (!pair.IsEmpty)
                    {
                        databaseList_.Add(pair);
                    }
                }

                if (databaseList_.Count > 0)
                {
                    // Sorting happens before any selection, so the fallback below picks the first
                    // file in sorted order.
                    databaseList_.Sort();
                    // The database of the first project material found among the files is selected,
                    // else the first one in sorted order.
                    if (projectMaterials_ != null)
                    {
                        foreach (Material material in projectMaterials_.Items)
                        {
                            // FindLast means that when two listed files share a short name, the
                            // later one in sorted order wins.
                            DBPair pair = databaseList_.FindLast(d => DBPair.GetShortName(d.FullPath, DBExtension) == material.Database);
                            if (pair != null)
                            {
                                // Going through the property rather than the field loads that
                                // database's rows and raises the change notifications.
                                SelectedDatabase = pair.FullPath;
                                break;
                            }
                        }
                    }
                    // Reached when there is no project list or none of its materials came from a
                    // listed file.
                    if (string.IsNullOrEmpty(selectedDatabase_))
                    {
                        SelectedDatabase = databaseList_[0].FullPath;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Unregisters the selectors the constructor added; ProjectMaterials is read through the
        /// property, so if it was replaced the removal targets the current list.
        /// </summary>
        public void Finish()
        {
            DatabaseMaterials.Selectors.Remove(databaseSelector_);

            if (ProjectMaterials != null && projectSelector_ != null)
            {
                ProjectMaterials.Selectors.Remove(projectSelector_);
            }
        }

        public bool IsEditorDisabled { get { return isEditorDisabled_; } }

        public MaterialList ProjectMaterials { get { return projectMaterials_; } set { projectMaterials_ = value; OnPropertyChanged("ProjectMaterials"); } }
        public MaterialSelector ProjectSelector { get { return projectSelector_; } set { projectSelector_ = value; OnPropertyChanged("ProjectSelector"); } }

        public MaterialList DatabaseMaterials { get { return databaseMaterials_; } set { databaseMaterials_ = value; OnPropertyChanged("DatabaseMaterials"); } }
        public MaterialSelector DatabaseSelector { get { return databaseSelector_; } set { databaseSelector_ = value; OnPropertyChanged("DatabaseSelector"); } }

        public List<DBPair> DatabaseList { get { return databaseList_; } }
        /// <summary>
        /// The setter always reloads the rows, even when the value is unchanged, before notifying
        /// the view.
        /// </summary>
        public string SelectedDatabase
        {
            get { return selectedDatabase_; }
            set
            {
                selectedDatabase_ = value;
                UpdateDatabase();

                OnPropertyChanged("SelectedDatabase");
                OnPropertyChanged("DatabaseMaterials");
            }
        }

        public SortedList<Material.MaterialType, string> TypeList { get { return typeList_; } }
        /// <summary>
        /// Changing the type reloads the rows for the current database with the new type parameter.
        /// </summary>
        public Material.MaterialType SelectedType { get { return selectedType_; } set { selectedType_ = value; UpdateDatabase(); OnPropertyChanged("IsPoissonVisible"); OnPropertyChanged("SelectedType"); } }

        /// <summary>
        /// A null value is ignored and the previous selection stays; otherwise an XML deep clone is
        /// stored, so edits to it do not touch the item in either list.
        /// </summary>
        public Material SelectedMaterial
        {
            get { return selectedMaterial_; }
            set
            {
                if (value != null)
                {
                    selectedMaterial_ = DeepCloner.XMLClone<Material>(value);
                    OnPropertyChanged("SelectedMaterial");
                }
            }
        }

        public Visibility PoissonVisibility { get { return isPoissonVisible_ ? Visibility.Visible : Visibility.Collapsed; } }

        /// <summary>
        /// Requires a selected material. Clearing Database marks the copy as user-defined, which
        /// makes RemoveItem ask for confirmation before removing it later.
        /// </summary>
        public bool AddSelected(Window window = null)
        {
            int count = 0;
            selectedMaterial_.Database = string.Empty;
            return AddItem(selectedMaterial_, ref count, window);
        }

        /// <summary>
        /// Returns true only when the list is non-empty and every item was added; null or empty
        /// input returns false. count tallies dialogs shown across all items.
        /// </summary>
        public bool AddItems(System.Collections.IList materialList, Window window = null)
        {
            bool result = false;

            if (materialList != null && materialList.Count >= 1)
            {
                int count = 0;
                result = true;
                foreach (Material material in materialList)
                {
                    if (!AddItem(material, ref count, window))
                    {
                        result = false;
                    }
                }

                if (count > 1)
                {
                    FocusedControl.Refresh(window, RefreshDirection.Vertical, 0.5);
                }
            }
            return result;
        }

        public bool RemoveItems(System.Collections.IList materialList)
        {
            return RemoveItems(materialList, null);
        }

        /// <summary>
        /// A material counts as in use when FindRow finds it selected by some selector of the
        /// project list other than this instance's own; those are reported together in one message
        /// and never removed.
        /// </summary>
        public bool RemoveItems(System.Collections.IList materialList, Window window)
        {
            bool result = false;

            if (materialList != null && materialList.Count >= 1)
            {
                List<Material> removable = new List<Material>();
                List<Material> dependent = new List<Material>();
                foreach (Material material in materialList)
                {
                    int row = FindRow(ProjectMaterials, material);
                    if (row >= 0)
                    {
                        dependent.Add(material);
                    }
                    else
                    {
                        removable.Add(material);
                    }
                }

                int count = 0;
                if (dependent.Count > 0)
                {
                    string caption;
                    StringBuilder sb = new StringBuilder();
                    // For one material the caption takes its name directly; for several, e.g. two,
                    // each name goes through the enumeration format on its own line after a
                    // leading newline.
                    if (dependent.Count == 1)
                    {
                        caption = Properties.Resources.MaterialIsInUse;

                        sb.Append(dependent[0].Name);
                    }
                    else
                    {
                        caption = Properties.Resources.MaterialsAreInUse;

                        sb.Append(Environment.NewLine);
                        for (int i = 0; i < dependent.Count; i++)
                        {
                            sb.AppendFormat(Properties.Settings.Default.MaterialRemoveEnumerationFormat, dependent[i].Name);
                            sb.Append(Environment.NewLine);
                        }
                    }

                    string message = string.Format(caption, sb.ToString());
                    MessageBox.Show(window, message, Properties.Resources.MaterialCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    // The in-use message counts as one dialog, so together with any later
                    // confirmation it can push count above one and trigger the refresh.
                    count++;
                }

                result = true;
                // Walks the removable items from last to first; each removal looks the material up
                // by name, so order changes only which item hits the last-item rule.
                for (int i = removable.Count - 1; i >= 0; i--)
                {
                    if (!RemoveItem(removable[i], ref count, window))
                    {
                        result = false;
                    }
                }

                if (count > 1)
                {
                    FocusedControl.Refresh(window, RefreshDirection.Vertical, 0.5);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns false for null, an empty name or a failed clone; otherwise true, even when the
        /// name already exists and the user declines to overwrite.
        /// </summary>
        private bool AddItem(Material m, ref int count, Window window)
        {
            if (m == null)
            {
                return false;
            }

            if (m.Name.Length <= 0)
            {
                return false;
            }

            Material clone = DeepCloner.XMLClone<Material>(m);
            if (clone == null)
            {
                return false;
            }

            int index = -1;
            // Insert places the clone in name order; when a material with the same name exists it
            // returns false and index points at that existing item, which a Yes answer replaces.
            if (!ProjectMaterials.Insert(clone, comparer_, out index))
            {
                MessageBoxResult res = MessageBox.Show(window, string.Format(BraveRex.Properties.Resources.MaterialOverwrite, m.Name), BraveRex.Properties.Resources.MaterialExist, MessageBoxButton.YesNo, MessageBoxImage.Question);
                count++;
                if (res == MessageBoxResult.Yes)
                {
                    ProjectMaterials.Items[index] = clone;
                }
            }

            // Re-applies each selector's current index after the items changed, through the
            // selector's own Index setter.
            foreach (Selector<Material> selector in ProjectMaterials.Selectors)
            {
                selector.Index = selector.Index;
            }
            return true;
        }

        private bool RemoveItem(Material m, ref int count, Window window)
        {
            if (m == null)
            {
                return false;
            }

            // A material with no source database is user-defined and is removed only after the
            // user answers Yes.
            if (string.IsNullOrEmpty(m.Database))
            {
                string caption = string.Format(Properties.Resources.UserMaterialRemove, m.Name);
                MessageBoxResult res = MessageBox.Show(window, caption, Properties.Resources.UserDefinedMaterial, MessageBoxButton.YesNo, MessageBoxImage.Question);
                count++;
                if (res != MessageBoxResult.Yes)
                {
                    return false;
                }
            }

            // Located by name through the comparer, so a different instance with the same name is
            // found.
            int index = ProjectMaterials.IndexOf(m, comparer_);
            if (index < 0)
            {
                return false;
            }

            // The project list is never emptied here: removing its only item is refused with a
            // message.
            if (ProjectMaterials.Items.Count == 1)
            {
                MessageBox.Show(window, string.Format(BraveRex.Properties.Resources.MaterialIsLast, m.Name), BraveRex.Properties.Resources.MaterialCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                count++;
                return false;
            }

            ProjectMaterials.Items.RemoveAt(index);
            foreach (Selector<Material> selector in ProjectMaterials.Selectors)
            {
                selector.Index = selector.Index;
            }
            return true;
        }

        private int FindRow(MaterialList list, Material material)
        {
            if (material != null)
            {
                return FindRow(list, material.Name);
            }
            return -1;
        }

        /// <summary>
        /// Returns the index of the selector whose selected material has the given name, not an
        /// item index, or -1; it scans selectors from the last and skips this instance's own
        /// project selector.
        /// </summary>
        private int FindRow(MaterialList list, string name)
        {
            int result = -1;
            if (name != null && list != null && name.Length > 0)
            {
                for (int i = list.Selectors.Count - 1; i >= 0; i--)
                {
                    Selector<Material> selector = list.Selectors[i];

                    if (selector != null && selector != projectSelector_)
                    {
                        Material m = selector.Selected;
                        if (m != null && m.Name == name)
                        {
                            result = i;
                            break;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// For types with codes 1 and 2 the inner text is SummaryFormat applied to 1, a comma, then
        /// SummaryFormat applied to 2, and the whole is placed into SummaryMultiFormat.
        /// </summary>
        private string GetSummary(Material.MaterialType[] types)
        {
            StringBuilder sb = new StringBuilder(SummaryFormat.Length);
            for (int i = 0; i < types.Length; i++)
            {
                // Each type takes one parameter mark through the single-item format (its code is
                // bound by the caller), joined by commas, then wrapped by the multi-item format.
                sb.AppendFormat(SummaryFormat, (int)types[i]);
                if (i < types.Length - 1)
                {
                    sb.AppendFormat(SummarySeparator);
                }
            }
            return string.Format(SummaryMultiFormat, sb.ToString());
        }

        private bool UpdateDatabase()
        {
            // Clearing first means a failed load leaves the database list empty rather than
            // showing rows from the previous database or type.
            DatabaseMaterials.Items.Clear();

            StringBuilder sb = new StringBuilder(DBPair.DataSourcePrefix);
            try
            {
                sb.Append(selectedDatabase_);
            }
            catch (Exception)
            {
                return false;
            }

            // Every loaded row carries this short name, which is what the constructor matches
            // project materials against.
            string description = DBPair.GetShortName(selectedDatabase_, DBExtension);
            try
            {
                using (SQLiteConnection conn = new SQLiteConnection())
                {
                    conn.ConnectionString = sb.ToString();
                    conn.Open();
                    // The selected type goes in as the @type parameter; the query text holds no
                    // placeholder, so the format leaves it as it is.
                    using (SQLiteCommand cmd = new SQLiteCommand(string.Format(TableSqlite, (int)SelectedType), conn))
                    {
                        cmd.CommandType = CommandType.Text;
                        cmd.Parameters.AddWithValue("@type", (int)SelectedType);
                        SQLiteDataReader reader = cmd.ExecuteReader();
                        Material newItem;

                        // Each row becomes a new Material; a value that cannot be converted throws
                        // and aborts the whole load.
                        while (reader.Read())
                        {
                            newItem = new Material();
                            newItem.Database = description;
                            newItem.Name = reader[NAME].ToString();
                            newItem.Description = reader[DESCRIPTION].ToString();
                            newItem.Type = (Material.MaterialType)Convert.ToInt32(reader[TYPE]);
                            newItem.Young = Convert.ToDouble(reader[E].ToString());
                            newItem.Poissons = Convert.ToDouble(reader[NU].ToString());
                            newItem.Kirchoffs = Convert.ToDouble(reader[KIRCHOFF].ToString());
                            newItem.SelfWeight = Convert.ToDouble(reader[RO].ToString());
                            newItem.Resistance = Convert.ToDouble(reader[RE].ToString());
                            newItem.Maximum = Convert.ToDouble(reader[RT].ToString());
                            // The reserve value decides the units: when it lies outside (-0.01,
                            // 0.01) the stored moduli, strengths and self weight are taken as
                            // kip-based and converted to pascals and newtons per cubic metre;
                            // Poisson's ratio has no unit and is left alone.
                            double reserve = Convert.ToDouble(reader[RESERVE].ToString());

                            if (!(reserve > -0.01 && reserve < 0.01))
                            {
                                newItem.Young = Units.KipOnSquareInchToPascal((double)newItem.Young);
                                newItem.Kirchoffs = Units.KipOnSquareInchToPascal((double)newItem.Kirchoffs);
                                newItem.SelfWeight = Units.KipOnCubicInchToNewtonOnCubicMeter((double)newItem.SelfWeight);
                                newItem.Resistance = Units.KipOnSquareInchToPascal((double)newItem.Resistance);
                                newItem.Maximum = Units.KipOnSquareInchToPascal((double)newItem.Maximum);
                            }

                            DatabaseMaterials.Items.Add(newItem);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while opening, querying or converting drops the rows read so far and
                // reports false.
                DatabaseMaterials.Items.Clear();
                return false;
            }
            return true;
        }
    }
}
