/*
 * Finds the SQLite profile database files in the workspace's profiles folder and offers them as a
 * selectable list. Selecting a database reads its type names and unit settings. Selecting a type
 * then reads every matching row into a Section scaled into the program's units. The chain database
 * → types → profiles runs entirely through the SelectedDatabase and SelectedType setters. AddItems
 * and RemoveItems copy sections from the database list into the project list, or take them out
 * again, asking the user through message boxes when a name already exists, is in use or is the
 * last one. The selectors that SetProfileDatabase attaches to both lists are detached again by
 * Finish.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;
using System.Windows;
using BraveRex;
using BraveRex.Converters;
using BraveRex.Data;
using BraveRex.Properties;

namespace BraveRex.Database
{
    /// <summary>
    /// Holds two section lists, each with its own selector. The database list is refilled on every
    /// type selection, while the project list changes only through AddItems and RemoveItems.
    /// </summary>
    public class ProfileDatabase : BaseData
    {
        private static readonly string DatabaseExtension = "";
        private static readonly string FileMaskPattern = "";
        /// <summary>
        /// Runs once per database in LoadTypes, and only its first row is read.
        /// </summary>
        private static readonly string UnitsQuery = "";
        /// <summary>
        /// Format string whose single slot receives the escaped type name in LoadProfiles.
        /// </summary>
        private static readonly string ProfilesQuery = "";
        private static readonly string TypesQuery = "";
        /// <summary>
        /// Opening and closing pieces that BuildTypeQuery wraps around the whole condition list.
        /// </summary>
        private static readonly string[] WhereClause = new string[] { "", "" };
        /// <summary>
        /// Each takes one slot: a type id, or an escaped type name.
        /// </summary>
        private static readonly string TypeIdCondition = "";
        private static readonly string TypeNameCondition = "";
        private static readonly string OrOperator = "";
        /// <summary>
        /// Used only when ids and names both filter: before the id block, between the two blocks,
        /// and after the name block.
        /// </summary>
        private static readonly string[] ConditionGroup = new string[] { "", "", "" };
        private static readonly string QueryEnd = "";

        /// <summary>
        /// Column keys used to index reader rows; the three units columns come from the first row
        /// of UnitsQuery.
        /// </summary>
        private static readonly string ColumnSectionUnits = "";
        private static readonly string ColumnLengthUnits = "";
        private static readonly string ColumnWeightUnits = "";
        /// <summary>
        /// Read as the type name by the type query and as the profile name by the profiles query.
        /// </summary>
        private static readonly string ColumnName = "";
        private static readonly string ColumnType = "";
        private static readonly string ColumnDim1 = "";
        private static readonly string ColumnDim2 = "";
        private static readonly string ColumnDim3 = "";
        private static readonly string ColumnH = "";
        private static readonly string ColumnB = "";
        private static readonly string ColumnEA = "";
        private static readonly string ColumnES = "";
        private static readonly string ColumnB2 = "";
        private static readonly string ColumnES2 = "";
        private static readonly string ColumnRA = "";
        private static readonly string ColumnRS = "";
        private static readonly string ColumnGap = "";
        private static readonly string ColumnVY = "";
        private static readonly string ColumnVPY = "";
        private static readonly string ColumnVZ = "";
        private static readonly string ColumnVPZ = "";
        private static readonly string ColumnGamma = "";
        private static readonly string ColumnP1L = "";
        private static readonly string ColumnP1T = "";
        private static readonly string ColumnP2L = "";
        private static readonly string ColumnP2T = "";
        private static readonly string ColumnP3L = "";
        private static readonly string ColumnP3T = "";
        private static readonly string ColumnP4L = "";
        private static readonly string ColumnP4T = "";
        private static readonly string ColumnA1 = "";
        private static readonly string ColumnA2 = "";
        private static readonly string ColumnSurf = "";
        private static readonly string ColumnSX = "";
        private static readonly string ColumnIX = "";
        private static readonly string ColumnIY = "";
        private static readonly string ColumnIZ = "";
        private static readonly string ColumnTors = "";
        private static readonly string ColumnSY = "";
        private static readonly string ColumnSZ = "";
        private static readonly string ColumnMSY = "";
        private static readonly string ColumnMSZ = "";
        private static readonly string ColumnShearQY = "";
        private static readonly string ColumnShearQZ = "";
        private static readonly string ColumnMass = "";
        private static readonly string ColumnIOmega = "";
        private static readonly string ColumnIsThin = "";

        /// <summary>
        /// Compared by exact string equality in UnitFactor; each Alt label maps to the same factor
        /// as its partner.
        /// </summary>
        private static readonly string CentiUnit = "";
        private static readonly string MilliUnit = "";
        private static readonly string InchUnit = "";
        private static readonly string InchUnitAlt = "";
        private static readonly string FootUnit = "";
        private static readonly string FootUnitAlt = "";
        private static readonly string KiloUnit = "";
        private static readonly string KiloUnitAlt = "";
        private static readonly string PoundUnit = "";

        /// <summary>
        /// Shared by sorted insertion and lookup, so two sections with the same FullName count as
        /// the same profile.
        /// </summary>
        private static SectionComparer sectionComparer = new SectionComparer();

        private SectionList projectProfiles;
        /// <summary>
        /// Created in SetProfileDatabase. IndexOfUsingSelector ignores it, so a profile selected
        /// only by this selector does not count as in use.
        /// </summary>
        private ProfileSelector projectSelector;

        private SectionList databaseProfiles;
        private ProfileSelector databaseSelector;

        private List<DBPair> databaseList;
        private ObservableCollection<string> typeList;
        private String selectedDatabase;
        private String selectedType;
        /// <summary>
        /// Type id and type name filters passed to BuildTypeQuery; null or empty arrays add no
        /// filter.
        /// </summary>
        private int[] dbFormat;
        private string[] dbText;

        /// <summary>
        /// Unit labels of the current database, copied onto every Section loaded from it.
        /// </summary>
        private string sSectionUnits;
        private string sLengthUnits;
        private string sWeightUnits;
        /// <summary>
        /// Derived from the section unit factor f in LoadTypes: area f², modulus f³, inertia f⁴,
        /// warping f⁶.
        /// </summary>
        private double dSectionFactor;
        private double dAreaFactor;
        private double dModulusFactor;
        private double dInertiaFactor;
        private double dWarpingFactor;
        /// <summary>
        /// dWeightFactor is weight per length: the weight unit factor divided by this length
        /// factor.
        /// </summary>
        private double dLengthFactor;
        private double dWeightFactor;
        private double dAngleFactor;

        /// <summary>
        /// Detaches the selectors that SetProfileDatabase registered. The project side is skipped
        /// when the list or its selector is null.
        /// </summary>
        public void Finish()
        {
            databaseProfiles.Selectors.Remove(databaseSelector);
            if (projectProfiles != null && projectSelector != null)
                projectProfiles.Selectors.Remove(projectSelector);
        }

        public SectionList ProjectProfiles
        {
            get { return projectProfiles; }
            // These setters only swap the reference and raise the change notification; selector
            // registrations stay on the old lists.
            set { projectProfiles = value; OnPropertyChanged("ProjectProfiles"); }
        }

        public ProfileSelector ProjectSelector
        {
            get { return projectSelector; }
            set { projectSelector = value; OnPropertyChanged("ProjectSelector"); }
        }

        public SectionList DatabaseProfiles
        {
            get { return databaseProfiles; }
            set { databaseProfiles = value; OnPropertyChanged("DatabaseProfiles"); }
        }

        public ProfileSelector DatabaseSelector
        {
            get { return databaseSelector; }
            set { databaseSelector = value; OnPropertyChanged("DatabaseSelector"); }
        }

        /// <summary>
        /// Exposes the live list, with no change notification.
        /// </summary>
        public List<DBPair> DatabaseList
        {
            get
            {
                return databaseList;
            }
        }

        public string SelectedDatabase
        {
            get
            {
                return selectedDatabase;
            }
            // Order matters: store the path, reload the types and units, then select the first
            // type, which loads its profiles; the notification fires last. If the new database
            // yields no types, SelectedType is not reassigned, so the database profile list keeps
            // its earlier contents.
            set
            {
                selectedDatabase = value;
                LoadTypes();
                if (typeList.Count > 0)
                    SelectedType = typeList[0];
                OnPropertyChanged("SelectedDatabase");
            }
        }

        public ObservableCollection<string> TypeList
        {
            get
            {
                return typeList;
            }
        }

        public string SelectedType
        {
            get
            {
                return selectedType;
            }
            // Reloads the database profiles for the new type, then moves the project selector to
            // the first project item when there is one.
            set
            {
                selectedType = value;
                LoadProfiles();
                if (projectProfiles != null && projectProfiles.Items.Count > 0)
                    projectSelector.Index = 0;
                OnPropertyChanged("SelectedType");
            }
        }

        /// <summary>
        /// Registers the selectors, then builds one DBPair per matching file in the profiles folder
        /// and keeps the non-empty ones in sorted order. It picks the first database that holds a
        /// profile already in the project, or else the first in sorted order. An exception anywhere
        /// in the scan leaves the database list as far as it got.
        /// </summary>
        private void SetProfileDatabase()
        {
            string culture = Culture.CurrentCultureName;
            databaseProfiles.Selectors.Add(databaseSelector);
            if (projectProfiles != null)
            {
                projectSelector = new ProfileSelector();
                projectProfiles.Selectors.Add(projectSelector);
            }
            try
            {
                string sPath = Workspace.GetDataFolder(Workspace.SubFolderType.Profiles);
                // The mask is a regular expression over the file name, not a search pattern.
                string[] sFiles = Array.FindAll(Directory.GetFiles(sPath), f => System.Text.RegularExpressions.Regex.IsMatch(Path.GetFileName(f), DBPair.FileMaskFormat));
                // Built once and handed to every DBPair; LoadTypes builds the same query from the
                // same filters.
                string query = BuildTypeQuery(dbFormat, dbText);

                foreach (string dbFile in sFiles)
                {
                    DBPair pair = new DBPair(dbFile, culture, DatabaseExtension, query);
                    if (!pair.IsEmpty)
                        databaseList.Add(pair);
                }

                if (databaseList.Count > 0)
                {
                    // Sorted by DBPair's own comparison; the fallback below relies on this order.
                    databaseList.Sort();
                    if (projectProfiles != null)
                    {
                        // Project profiles are walked in order, so the first one whose database is
                        // found decides the selection.
                        for (int p = 0; p < projectProfiles.Items.Count; p++)
                        {
                            Section s = projectProfiles.Items[p];
                            // Searched from the end, so among files with the same short name the
                            // last one in sort order wins.
                            for (int i = databaseList.Count - 1; i >= 0; i--)
                            {
                                string path = databaseList[i].FullPath;
                                // Section.Database holds the short name that LoadProfiles stamped
                                // on it, which links a project profile back to its source file.
                                if (DBPair.GetShortName(path, DatabaseExtension) == s.Database)
                                {
                                    // Assigning the property runs the whole load chain for that
                                    // file.
                                    SelectedDatabase = databaseList[i].FullPath;
                                    break;
                                }
                            }
                            if (SelectedDatabase.Length > 0)
                                break;
                        }
                    }
                    if (SelectedDatabase.Length == 0)
                        SelectedDatabase = databaseList[0].FullPath;
                }
            }
            catch (Exception)
            {
            }
        }

        public bool AddItems(IList profileList)
        {
            return AddItems(profileList, null);
        }

        /// <summary>
        /// Returns false for a null or empty list; otherwise true only if every AddItem succeeded.
        /// index counts the dialogs shown, and once more than one has appeared the focused control
        /// is refreshed. For example, two overwrite prompts give index 2, which triggers the
        /// refresh.
        /// </summary>
        public bool AddItems(IList profileList, Window window)
        {
            if (profileList == null || profileList.Count < 1)
                return false;
            int index = 0;
            bool allProfilesAdded = true;
            foreach (Section profile in profileList)
            {
                if (!AddItem(profile, ref index, window))
                    allProfilesAdded = false;
            }
            if (index > 1)
                FocusedControl.Refresh(window, RefreshDirection.Vertical, 0.5);
            return allProfilesAdded;
        }

        public bool RemoveItems(IList profileList)
        {
            return RemoveItems(profileList, null);
        }

        /// <summary>
        /// Splits the request into profiles still selected by some other selector and removable
        /// ones. The in-use ones get one combined message, counted as a single dialog. The result
        /// reflects only the removable ones, so if every profile is in use the method still returns
        /// true.
        /// </summary>
        public bool RemoveItems(IList profileList, Window window)
        {
            if (profileList == null || profileList.Count < 1)
                return false; // Kein Profil zu löschen oder keine Profilliste

            List<Section> removableSections = new List<Section>();
            List<Section> usedSections = new List<Section>();
            foreach (Section profile in profileList)
            {
                // Matches by FullName against the selectors of the project list, excluding
                // projectSelector.
                int selectorIndex = IndexOfUsingSelector(ProjectProfiles, profile);
                if (selectorIndex >= 0)
                    usedSections.Add(profile);
                else
                    removableSections.Add(profile);
            }

            int index = 0;
            if (usedSections.Count > 0)
            {
                string message = string.Empty;
                StringBuilder names = new StringBuilder();
                // A single name is placed inline; several names go one per line after a leading
                // newline.
                if (usedSections.Count == 1)
                {
                    message = Resources.ProfileIsInUse;
                    names.Append(usedSections[0].FullName);
                }
                else
                {
                    message = Resources.ProfilesAreInUse;
                    names.Append(Environment.NewLine);
                    foreach (Section section in usedSections)
                    {
                        names.Append("");
                        names.Append(section.FullName);
                        names.Append("");
                        names.AppendLine();
                    }
                }
                // The resource text takes the collected names in its first format slot.
                MessageBox.Show(window, string.Format(message, names.ToString()), Resources.ProfileCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                index++;
            }

            bool profilesRemoved = true; // Profile gelöscht?
            // Removes from the last to the first of the collected sections.
            for (int i = removableSections.Count - 1; i >= 0; i--)
            {
                if (!RemoveItem(removableSections[i], ref index, window))
                    profilesRemoved = false;
            }
            if (index > 1)
                FocusedControl.Refresh(window, RefreshDirection.Vertical, 0.5);
            return profilesRemoved;
        }

        /// <summary>
        /// Rejects null input or an empty FullName. It inserts the result of DeepCloner.XMLClone
        /// rather than the given item. Insert fails when the name already exists and reports the
        /// existing position, which a Yes answer overwrites. The method returns true even when the
        /// user declines.
        /// </summary>
        private bool AddItem(Section profile, ref int index, Window window)
        {
            if (profile == null)
                return false;
            if (profile.FullName.Length <= 0)
                return false;
            Section clone = DeepCloner.XMLClone<Section>(profile);
            if (clone == null)
                return false;

            int position = -1;
            bool inserted = ProjectProfiles.Insert(clone, sectionComparer, out position);
            if (!inserted)
            {
                MessageBoxResult result = MessageBox.Show(window, string.Format(Resources.ProfileOverwrite, profile.FullName), Resources.ProfileExist, MessageBoxButton.YesNo, MessageBoxImage.Question);
                index = index + 1;
                if (result == MessageBoxResult.Yes)
                    ProjectProfiles.Items[position] = clone;
            }
            // Reassigning each selector's Index to itself reruns its Index setter against the
            // changed list.
            foreach (Selector<Section> selector in ProjectProfiles.Selectors)
                selector.Index = selector.Index;
            return true;
        }

        /// <summary>
        /// Looks the profile up by FullName and returns false quietly when it is absent. The only
        /// remaining item is never removed; that case shows a dialog and counts it in index.
        /// </summary>
        private bool RemoveItem(Section profile, ref int index, Window window)
        {
            if (profile == null)
                return false;
            int position = ProjectProfiles.IndexOf(profile, sectionComparer);
            if (position < 0)
                return false;
            if (ProjectProfiles.Items.Count == 1)
            {
                MessageBox.Show(window, string.Format(Resources.ProfileIsLast, profile.FullName), Resources.ProfileCantBeRemoved, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                index = index + 1;
                return false;
            }
            ProjectProfiles.Items.RemoveAt(position);
            foreach (Selector<Section> selector in ProjectProfiles.Selectors)
                selector.Index = selector.Index;
            return true;
        }

        private int IndexOfUsingSelector(SectionList list, Section section)
        {
            if (section == null)
                return -1;
            return IndexOfUsingSelector(list, section.FullName);
        }

        /// <summary>
        /// Returns the index of the selector, not of the section, whose selected section has this
        /// name, searching from the last selector. A null list, or a null or empty name, gives -1.
        /// </summary>
        private int IndexOfUsingSelector(SectionList list, string name)
        {
            if (name == null || list == null)
                return -1;
            if (name.Length <= 0)
                return -1;
            for (int i = list.Selectors.Count - 1; i >= 0; i--)
            {
                Selector<Section> selector = list.Selectors[i];
                // The object cast forces a reference comparison with projectSelector.
                if (selector != null && (object)selector != projectSelector)
                {
                    Section selected = selector.Selected;
                    if (selected != null && selected.FullName == name)
                        return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Clears the type list, opens the selected file, reads the type names, then reads the
        /// first row of UnitsQuery and derives every scale factor from it. When that query returns
        /// no row, the factors keep the previous database's values. On any failure the type list is
        /// emptied and false is returned.
        /// </summary>
        private bool LoadTypes()
        {
            typeList.Clear();
            StringBuilder connectionString = new StringBuilder(DBPair.DataSourcePrefix);
            try
            {
                connectionString.Append(selectedDatabase);
            }
            catch (Exception ex)
            {
                ex = ex.GetBaseException();
                return false;
            }
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection())
                {
                    connection.ConnectionString = connectionString.ToString();
                    connection.Open();
                    string query = BuildTypeQuery(dbFormat, dbText);
                    using (SQLiteCommand command = new SQLiteCommand(query, connection))
                    {
                        command.CommandType = CommandType.Text;
                        SQLiteDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            string type = reader[ColumnName].ToString();
                            typeList.Add(type);
                        }
                    }
                    using (SQLiteCommand command = new SQLiteCommand(UnitsQuery, connection))
                    {
                        command.CommandType = CommandType.Text;
                        SQLiteDataReader reader = command.ExecuteReader();
                        if (reader.Read())
                        {
                            sSectionUnits = reader[ColumnSectionUnits].ToString();
                            sLengthUnits = reader[ColumnLengthUnits].ToString();
                            sWeightUnits = reader[ColumnWeightUnits].ToString();
                            dSectionFactor = UnitFactor(sSectionUnits);
                            // With a section factor of 0.01: area 1e-4, modulus 1e-6, inertia
                            // 1e-8, warping 1e-12.
                            dAreaFactor = dSectionFactor * dSectionFactor;
                            dModulusFactor = dSectionFactor * dAreaFactor;
                            dInertiaFactor = dAreaFactor * dAreaFactor;
                            dWarpingFactor = dModulusFactor * dModulusFactor;
                            dLengthFactor = UnitFactor(sLengthUnits);
                            // For example, a weight factor of 0.5 and a length factor of 0.25 give
                            // 2 per length unit.
                            dWeightFactor = UnitFactor(sWeightUnits) / dLengthFactor;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                typeList.Clear();
                ex = ex.GetBaseException();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Depends on LoadTypes having set the units and factors for the same database first. It
        /// reads every row of the selected type into a Section, stamps each with the database's
        /// short name, and scales it. A failure on any row clears the whole list, so there is never
        /// a partial result.
        /// </summary>
        private bool LoadProfiles()
        {
            databaseProfiles.Items.Clear();
            StringBuilder connectionString = new StringBuilder(DBPair.DataSourcePrefix);
            try
            {
                connectionString.Append(selectedDatabase);
            }
            catch (Exception ex)
            {
                ex = ex.GetBaseException();
                return false;
            }
            string database = DBPair.GetShortName(selectedDatabase, DatabaseExtension);
            try
            {
                using (SQLiteConnection connection = new SQLiteConnection())
                {
                    connection.ConnectionString = connectionString.ToString();
                    connection.Open();
                    // The type name is escaped before it is formatted into the query text.
                    using (SQLiteCommand command = new SQLiteCommand(string.Format(ProfilesQuery, EscapeSql(selectedType)), connection))
                    {
                        command.CommandType = CommandType.Text;
                        SQLiteDataReader reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            Section s = new Section();
                            s.Database = database;
                            s.Name = reader[ColumnName].ToString();
                            s.Type = Convert.ToInt32(reader[ColumnType]);
                            // Dim1 to Dim3 are stored as plain doubles and never scaled.
                            s.Dim1 = ReadDouble(reader, ColumnDim1);
                            s.Dim2 = ReadDouble(reader, ColumnDim2);
                            s.Dim3 = ReadDouble(reader, ColumnDim3);
                            s.SectionDBUnits = sSectionUnits;
                            s.LengthDBUnits = sLengthUnits;
                            s.WeightDBUnits = sWeightUnits;
                            s.H = ReadCell(reader, ColumnH);
                            s.B = ReadCell(reader, ColumnB);
                            s.EA = ReadCell(reader, ColumnEA);
                            s.ES = ReadCell(reader, ColumnES);
                            s.B_2 = ReadCell(reader, ColumnB2);
                            s.ES_2 = ReadCell(reader, ColumnES2);
                            s.RA = ReadCell(reader, ColumnRA);
                            s.RS = ReadCell(reader, ColumnRS);
                            s.GAP = ReadCell(reader, ColumnGap);
                            s.VY = ReadCell(reader, ColumnVY);
                            s.VPY = ReadCell(reader, ColumnVPY);
                            s.VZ = ReadCell(reader, ColumnVZ);
                            s.VPZ = ReadCell(reader, ColumnVPZ);
                            s.GAMMA = ReadCell(reader, ColumnGamma);
                            s.P1_L = ReadCell(reader, ColumnP1L);
                            s.P1_T = ReadCell(reader, ColumnP1T);
                            s.P2_L = ReadCell(reader, ColumnP2L);
                            s.P2_T = ReadCell(reader, ColumnP2T);
                            s.P3_L = ReadCell(reader, ColumnP3L);
                            s.P3_T = ReadCell(reader, ColumnP3T);
                            s.P4_L = ReadCell(reader, ColumnP4L);
                            s.P4_T = ReadCell(reader, ColumnP4T);
                            s.A_1 = ReadCell(reader, ColumnA1);
                            s.A_2 = ReadCell(reader, ColumnA2);
                            s.SURF = ReadCell(reader, ColumnSurf);
                            s.SX = ReadCell(reader, ColumnSX);
                            s.IX = ReadCell(reader, ColumnIX);
                            s.IY = ReadCell(reader, ColumnIY);
                            s.IZ = ReadCell(reader, ColumnIZ);
                            s.TORS = ReadCell(reader, ColumnTors);
                            s.SY = ReadCell(reader, ColumnSY);
                            s.SZ = ReadCell(reader, ColumnSZ);
                            s.MSY = ReadCell(reader, ColumnMSY);
                            s.MSZ = ReadCell(reader, ColumnMSZ);
                            s.SHEAR_QY = ReadCell(reader, ColumnShearQY);
                            s.SHEAR_QZ = ReadCell(reader, ColumnShearQZ);
                            s.MASS = ReadCell(reader, ColumnMass);
                            s.IOMEGA = ReadCell(reader, ColumnIOmega);
                            s.IS_THIN = Convert.ToBoolean(reader[ColumnIsThin]);

                            // Linear dimensions use the section factor and angles the angle
                            // factor. SURF uses the length factor; SX, SY, SZ and the shear values
                            // use area; TORS, MSY and MSZ use modulus; IX, IY and IZ use inertia;
                            // MASS uses weight per length; IOMEGA uses warping.
                            s.H = Scale(s.H, dSectionFactor);
                            s.B = Scale(s.B, dSectionFactor);
                            s.EA = Scale(s.EA, dSectionFactor);
                            s.ES = Scale(s.ES, dSectionFactor);
                            s.B_2 = Scale(s.B_2, dSectionFactor);
                            s.ES_2 = Scale(s.ES_2, dSectionFactor);
                            s.RA = Scale(s.RA, dSectionFactor);
                            s.RS = Scale(s.RS, dSectionFactor);
                            s.GAP = Scale(s.GAP, dSectionFactor);
                            s.VY = Scale(s.VY, dSectionFactor);
                            s.VPY = Scale(s.VPY, dSectionFactor);
                            s.VZ = Scale(s.VZ, dSectionFactor);
                            s.VPZ = Scale(s.VPZ, dSectionFactor);
                            s.GAMMA = Scale(s.GAMMA, dAngleFactor);
                            s.P1_L = Scale(s.P1_L, dSectionFactor);
                            s.P1_T = Scale(s.P1_T, dSectionFactor);
                            s.P2_L = Scale(s.P2_L, dSectionFactor);
                            s.P2_T = Scale(s.P2_T, dSectionFactor);
                            s.P3_L = Scale(s.P3_L, dSectionFactor);
                            s.P3_T = Scale(s.P3_T, dSectionFactor);
                            s.P4_L = Scale(s.P4_L, dSectionFactor);
                            s.P4_T = Scale(s.P4_T, dSectionFactor);
                            s.A_1 = Scale(s.A_1, dAngleFactor);
                            s.A_2 = Scale(s.A_2, dAngleFactor);
                            s.SURF = Scale(s.SURF, dLengthFactor);
                            s.SX = Scale(s.SX, dAreaFactor);
                            s.IX = Scale(s.IX, dInertiaFactor);
                            s.IY = Scale(s.IY, dInertiaFactor);
                            s.IZ = Scale(s.IZ, dInertiaFactor);
                            s.TORS = Scale(s.TORS, dModulusFactor);
                            s.SY = Scale(s.SY, dAreaFactor);
                            s.SZ = Scale(s.SZ, dAreaFactor);
                            s.MSY = Scale(s.MSY, dModulusFactor);
                            s.MSZ = Scale(s.MSZ, dModulusFactor);
                            s.SHEAR_QY = Scale(s.SHEAR_QY, dAreaFactor);
                            s.SHEAR_QZ = Scale(s.SHEAR_QZ, dAreaFactor);
                            s.MASS = Scale(s.MASS, dWeightFactor);
                            s.IOMEGA = Scale(s.IOMEGA, dWarpingFactor);
                            databaseProfiles.Items.Add(s);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                databaseProfiles.Items.Clear();
                ex = ex.GetBaseException();
                return false;
            }
            return true;
        }

        private static double ReadDouble(SQLiteDataReader reader, string column)
        {
            return Convert.ToDouble(reader[column].ToString());
        }

        /// <summary>
        /// Same parsing as ReadDouble, then an explicit conversion to DataCell.
        /// </summary>
        private static DataCell ReadCell(SQLiteDataReader reader, string column)
        {
            return (DataCell)Convert.ToDouble(reader[column].ToString());
        }

        /// <summary>
        /// Converts to double, multiplies, and converts back to DataCell.
        /// </summary>
        private static DataCell Scale(DataCell value, double factor)
        {
            return (DataCell)((double)value * factor);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Appends the id conditions, then the name conditions, each joined by OrOperator, inside
        /// the WHERE pieces. For ids {1,2} and names {X} the result is TypesQuery, WhereClause[0],
        /// ConditionGroup[0], id 1, OrOperator, id 2, ConditionGroup[1], name X, ConditionGroup[2],
        /// WhereClause[1], QueryEnd. With no filters it is just TypesQuery plus QueryEnd.
        /// </summary>
        private static string BuildTypeQuery(int[] typeIds, string[] typeNames)
        {
            StringBuilder query = new StringBuilder(TypesQuery);
            bool hasIds = typeIds != null && typeIds.Length > 0;
            bool hasNames = typeNames != null && typeNames.Length > 0;
            if (hasNames || hasIds)
            {
                query.Append(WhereClause[0]);
                if (hasNames && hasIds)
                    query.Append(ConditionGroup[0]);
                if (hasIds)
                {
                    for (int i = 0; i < typeIds.Length; i++)
                    {
                        query.AppendFormat(TypeIdCondition, typeIds[i]);
                        if (i < typeIds.Length - 1)
                            query.Append(OrOperator);
                    }
                }
                if (hasNames && hasIds)
                    query.Append(ConditionGroup[1]);
                if (hasNames)
                {
                    for (int i = 0; i < typeNames.Length; i++)
                    {
                        query.AppendFormat(TypeNameCondition, EscapeSql(typeNames[i]));
                        if (i < typeNames.Length - 1)
                            query.Append(OrOperator);
                    }
                }
                if (hasNames && hasIds)
                    query.Append(ConditionGroup[2]);
                query.Append(WhereClause[1]);
            }
            query.Append(QueryEnd);
            return query.ToString();
        }

        /// <summary>
        /// Maps a unit label to its factor by exact, case-sensitive comparison. A null, empty or
        /// unknown label gives 1, so those values are used unscaled.
        /// </summary>
        private double UnitFactor(string units)
        {
            if (string.IsNullOrEmpty(units))
                return 1d;
            if (units == CentiUnit)
                return Units.CentiToValue(1d);
            if (units == MilliUnit)
                return Units.MilliToValue(1d);
            if (units == InchUnit || units == InchUnitAlt)
                return Units.InchToMeter(1d);
            if (units == FootUnit || units == FootUnitAlt)
                return Units.FootToMeter(1d);
            if (units == KiloUnit || units == KiloUnitAlt)
                return Units.KiloToValue(1d);
            if (units == PoundUnit)
                return Units.PoundToKilogramm(1d);
            return 1d;
        }

        /// <summary>
        /// Orders sections by FullName using string.CompareTo. A null section or null FullName
        /// throws.
        /// </summary>
        private class SectionComparer : IComparer<Section>
        {
            public int Compare(Section x, Section y)
            {
                return x.FullName.CompareTo(y.FullName);
            }
        }
    }
}
