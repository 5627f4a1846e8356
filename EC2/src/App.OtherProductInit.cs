/*
 * Builds the main window, seeds default project data and handles shutdown for the application.
 * InitApplication loads settings, creates the root window bound to SerializerInstance and hooks
 * its Closing event. It then calls InitStaticObjects to fill serializerInstance with default
 * materials, bar sizes, section shapes and calculation bundles, and registers the workspace keys.
 * Closing the window must get through a save or save-as before settings are written. The
 * browse-platform command can close the main window, which then goes through the same closing
 * handler.
 */
using BraveRex.Dialogs;
using BraveRex.Forms;
using BraveRex.Tools;
using BraveRex.Data;
using BraveRex.Serialize;
using BraveRex;
using BraveRex.Reporting;
using BraveRex.Dialogs.Settings;
using System.Xml.Serialization;
using BraveRex.Menu;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Markup;
using System.Reflection;
using BraveRex.SideMenu;
using BraveRex.Kombinator.Groups;
using EC2.Data;
using EC2.Data.Core;
using EC2.Calculations;
using EC2.Properties;
using EC2.Windows;
using EC2.CalcNote;
using BraveRex.AddIns.WPF;
using BraveRex.Data.Validation;
using EC2.AddIns;
using BraveRex.Localization;
using System.Windows.Threading;
using BraveRex.Forms.WPF;
using BraveRex.Common;
using BraveRex.Communicator;
using System.Windows.Media.TextFormatting;
using CommonComponentsEC2.Configuration;
using BraveRex.Dialogs.RootMenu;
using BIMCommonUtils;

namespace EC2
{
    /// <summary>
    /// Provides application logic.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Initializes application.
        /// </summary>
        private void InitApplication()
        {
            // Settings
            LoadSettings();

            // Root window
            RootWindow rootWindow = ConfigurationCommonUtils.GetIfcMode() ? new RootWindow(false) : new RootWindow();
            // The minimum size is the smaller of the saved size and the screen work area, so the
            // window can always fit. For example, a saved height of 1200 on a 1040-high work area
            // gives a MinHeight of 1040.
            rootWindow.MinHeight = Math.Min(BraveRex.Properties.Settings.Default.Height, SystemParameters.WorkArea.Height);
            rootWindow.MinWidth = Math.Min(BraveRex.Properties.Settings.Default.Width, SystemParameters.WorkArea.Width);
            rootWindow.ResizeMode = ResizeMode.CanResizeWithGrip;
            // FindResource throws if the key is missing, and the "as Style" cast passes null if
            // the resource exists but is not a Style.
            rootWindow.SetStyleForMainLeftBorder(Application.Current.FindResource("rootMenuViewUpperLeftBorderStyle") as Style);
            rootWindow.SetStyleForMainRightBorder(Application.Current.FindResource("rootMenuViewUpperRightBorderStyle") as Style);

            // The window binds to the same serializer object that the App's own DataContext gets
            // below, so both see one project.
            rootWindow.DataContext = SerializerInstance;            
            rootWindow.dataContextChooser += RootWindow_ProjectSerializerChooser;
            // MainWindow is assigned before the Closing handler is attached and before
            // InitRootWindow runs, so that code works on this window.
            MainWindow = rootWindow;
            MainWindow.Closing += new CancelEventHandler(MainWindow_Closing);

            InitRootWindow();

            WorkspaceBarsWindow.AddWindow();

            // Platform
            SideMenuHeader = EC2.Properties.Resources.ApplicationExtension;
            // The App's own DataContext is pointed at the same serializer the root window uses.
            DataContext = SerializerInstance;
            HelpOnlineHelper.InitializeHelpOnlineMenu(rootWindow.Menu, HelpOnlineHelper.GetHelpOnlineOpenLink());

            // Default data is seeded before the workspaces are registered below.
            InitStaticObjects();

            // Six keys are registered. The first three use Category_No_Workspace, the column keys
            // use the single-span category, and the multispan key has its own category. Only the
            // bending-moment and multispan entries pass an icon.
            Workspace.Register(ReinforcementBundle.Key_BendingMoment, Name_Key_BendingMoment, Description_Key_BendingMoment, Category_No_Workspace, TooltipKeyValues_BendingMoment, IconApplicationConstants.BENDING_MOMENT_IMAGE);
            Workspace.Register(BeamCase.Key_Section, Name_Key_Section, Description_Key_Section, Category_No_Workspace, TooltipKeyValues_Section);
            Workspace.Register(ReinforcementBundle.Key_VF, Name_Key_VF, Description_Key_VF, Category_No_Workspace, TooltipKeyValues_VF1);
            Workspace.Register(ColumnCase.Key_Section, Name_Key_Column_Section, Description_Key_Column_Section, Category_Single_Span_Workspace, TooltipKeyValues_Column_Section);
            Workspace.Register(ColumnBendingMomentData.Key_BendingMoment, Name_Key_Column_Bending_Moment, Description_Key_Column_Bending_Moment, Category_Single_Span_Workspace, TooltipKeyValues_Column_BendingMoment, IconApplicationConstants.BENDING_MOMENT_IMAGE);
            Workspace.Register(CalculationValidator.Key_MultispanBeam, Name_Key_MultispanBeam, Description_Key_MultispanBeam, Category_Multispan_Workspace, TooltipKeyValues_MultispanBeam, IconApplicationConstants.MULTISPAN_CAL_IMAGE);
        }

        /// <summary>
        /// Copies each argument straight onto the matching property of a new Material. The DataCell
        /// arguments follow the order resistance, Young, kirchhoffs, self weight, Poisson, maximum,
        /// which is the order the default lists below rely on.
        /// </summary>
        private BraveRex.Data.Material NewMaterial(string name, string database, BraveRex.Data.Material.MaterialType type, DataCell resistance, DataCell young, DataCell kirchhoffs, DataCell selfWeight, DataCell poissions, DataCell maximum)
        {
            return new BraveRex.Data.Material
            {
                Name = name,
                Database = database,
                Type = type,
                Resistance = resistance,
                Young = young,
                Kirchoffs = kirchhoffs,
                SelfWeight = selfWeight,
                Poissons = poissions,
                Maximum = maximum
            };
        }

        private void InitStaticObjects()
        {
            // On a file version of 0 the first concrete material is read by index, so at least one
            // concrete material must already exist here.
            if (SerializerInstance.FileVersion == 0)
            {
                // The first concrete material is moved to the Eurocode database. If its name
                // matches the gb_Material_C32_40 resource, it is replaced by a blank Material.
                BraveRex.Data.Material material = serializerInstance.GeneralData.ConcreteMaterials[0];
                material.Database = Catalogues.DB_EUROCODE;
                if (material.Name == (string)this.FindResource("gb_Material_C32_40"))
                {
                    // The replacement keeps the list non-empty, so the default materials below are
                    // not added in this case.
                    serializerInstance.GeneralData.ConcreteMaterials[0] = new BraveRex.Data.Material();
                }
            }	
        

            // Defaults are added only when there are no concrete materials at all. A project that
            // already has some keeps its own lists, and steel is not checked on its own.
            if (serializerInstance.GeneralData.ConcreteMaterials.Count == 0)
            {
                // For this first entry the values are resistance 11.6, Young 28, kirchhoffs 6.8,
                // self weight 25, Poisson 0.3 and maximum 50.
                serializerInstance.GeneralData.ConcreteMaterials.Add(NewMaterial("CI (C12/15 - C16/20)", BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Concrete, new BraveRex.Data.DataCell(11.6d), new BraveRex.Data.DataCell(28d), new BraveRex.Data.DataCell(6.8d), new BraveRex.Data.DataCell(25d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(50d)));

                serializerInstance.GeneralData.ConcreteMaterials.Add(NewMaterial("CII (C20/25 - C25/30)", BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Concrete, new BraveRex.Data.DataCell(13.3d), new BraveRex.Data.DataCell(30.0d), new BraveRex.Data.DataCell(8.0d), new BraveRex.Data.DataCell(25d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(50d)));

                serializerInstance.GeneralData.ConcreteMaterials.Add(NewMaterial("CIII (C30/37 - C37/45)", BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Concrete, new BraveRex.Data.DataCell(20.0d), new BraveRex.Data.DataCell(35.0d), new BraveRex.Data.DataCell(12.7d), new BraveRex.Data.DataCell(25d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(50d)));

                serializerInstance.GeneralData.ConcreteMaterials.Add(NewMaterial("CIV (C40/50 - C50/60)", BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Concrete, new BraveRex.Data.DataCell(26.7d), new BraveRex.Data.DataCell(28d), new BraveRex.Data.DataCell(6.8d), new BraveRex.Data.DataCell(25d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(50d)));

                // For steel, Young is 2.1 × 10^5 = 210000 and the kirchhoffs value is 8.1 × 10^4 =
                // 81000. Only resistance and the database differ between the five steel entries.
                serializerInstance.GeneralData.SteelMaterials.Add(NewMaterial("S220 (OB37)", BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Steel, new BraveRex.Data.DataCell(220.0d), new BraveRex.Data.DataCell(2.1 * Math.Pow(10, 5)), new BraveRex.Data.DataCell(8.1 * Math.Pow(10, 4)), new BraveRex.Data.DataCell(78.5d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(276.0d)));

                // This entry and the last two steels use DB_RUS, while S220 and A400 use
                // DB_EUROCODE.
                serializerInstance.GeneralData.SteelMaterials.Add(NewMaterial("S240HW (NiT St3SX)", BraveRex.Data.Catalogues.DB_RUS, BraveRex.Data.Material.MaterialType.Steel, new BraveRex.Data.DataCell(225.0d), new BraveRex.Data.DataCell(2.1 * Math.Pow(10, 5)), new BraveRex.Data.DataCell(8.1 * Math.Pow(10, 4)), new BraveRex.Data.DataCell(78.5d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(276.0d)));

                serializerInstance.GeneralData.SteelMaterials.Add(NewMaterial("A400" , BraveRex.Data.Catalogues.DB_EUROCODE, BraveRex.Data.Material.MaterialType.Steel, new BraveRex.Data.DataCell(420.0d), new BraveRex.Data.DataCell(2.1 * Math.Pow(10, 5)), new BraveRex.Data.DataCell(8.1 * Math.Pow(10, 4)), new BraveRex.Data.DataCell(78.5d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(276.0d)));

                serializerInstance.GeneralData.SteelMaterials.Add(NewMaterial("S500HW (NiT 35GS)", BraveRex.Data.Catalogues.DB_RUS, BraveRex.Data.Material.MaterialType.Steel, new BraveRex.Data.DataCell(500.0d), new BraveRex.Data.DataCell(2.1 * Math.Pow(10, 5)), new BraveRex.Data.DataCell(8.1 * Math.Pow(10, 4)), new BraveRex.Data.DataCell(78.5d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(276.0d)));

                serializerInstance.GeneralData.SteelMaterials.Add(NewMaterial("S750HW (NiT A80SHX)", BraveRex.Data.Catalogues.DB_RUS, BraveRex.Data.Material.MaterialType.Steel, new BraveRex.Data.DataCell(785.0d), new BraveRex.Data.DataCell(2.1 * Math.Pow(10, 5)), new BraveRex.Data.DataCell(8.1 * Math.Pow(10, 4)), new BraveRex.Data.DataCell(78.5d), new BraveRex.Data.DataCell(0.3d), new BraveRex.Data.DataCell(276.0d)));
            }

            // Default selections are reset on every call. Concrete always starts at index 0.
            serializerInstance.ElementData.ConcreteMaterial.Index = 0;
            // With the five default steels, main bars get index 3 ("S500HW (NiT 35GS)") and
            // stirrups index 2 ("A400"). A list with fewer than four (or three) entries falls back
            // to index 0.
            serializerInstance.ElementData.MainBarsMaterial.Index = serializerInstance.GeneralData.SteelMaterials.Count >= 4 ? 3 : 0;
            serializerInstance.ElementData.StirrupsMaterial.Index = serializerInstance.GeneralData.SteelMaterials.Count >= 3 ? 2 : 0;

            // A selector is created only when none exists, so a loaded project keeps its own. Main
            // bars offer 13 sizes, from Th8 to Th40.
            if (serializerInstance.ElementData.MainBarsThickness == null) serializerInstance.ElementData.MainBarsThickness = new Selector<Data.BarThickness>(new List<Data.BarThickness> { BarThickness.Th8, BarThickness.Th10, BarThickness.Th12, BarThickness.Th14,
                 BarThickness.Th16, BarThickness.Th18, BarThickness.Th20, BarThickness.Th22, BarThickness.Th25, BarThickness.Th28, BarThickness.Th32, BarThickness.Th36, BarThickness.Th40 });

            // Stirrups offer 11 sizes, from Th8 to Th32. This is the main-bar list without Th36
            // and Th40.
            if (serializerInstance.ElementData.StirrupsThickness == null) serializerInstance.ElementData.StirrupsThickness = new Selector<Data.BarThickness>(new List<Data.BarThickness> { BarThickness.Th8,
                BarThickness.Th10, BarThickness.Th12, BarThickness.Th14, BarThickness.Th16, BarThickness.Th18, BarThickness.Th20, BarThickness.Th22, BarThickness.Th25, BarThickness.Th28, BarThickness.Th32 });

            // Sizes are given in millimetres and divided by Catalogues.MM before storage. Unlike
            // the null-guarded selectors above, these shape settings are added on every call.
            ShapeSettings rectangleArea = new ShapeSettings(SectionShape.Rectangle, 300.0 / Catalogues.MM, 500.0 / Catalogues.MM); // Default Sizes
            serializerInstance.ElementData.ShapeData.ShapeSettings[rectangleArea.Shape].Add(rectangleArea);
            // The circle takes a single dimension, 500 mm.
            ShapeSettings circleArea = new ShapeSettings(SectionShape.Circle, 500.0 / Catalogues.MM);
            serializerInstance.ElementData.ShapeData.ShapeSettings[circleArea.Shape].Add(circleArea);
            // The T-shape takes four dimensions: 100, 500, 300 and 70 mm.
            ShapeSettings tArea = new ShapeSettings(SectionShape.T_shaped, 100.0 / Catalogues.MM, 500.0 / Catalogues.MM, 300.0 / Catalogues.MM, 70.0 / Catalogues.MM);
            serializerInstance.ElementData.ShapeData.ShapeSettings[tArea.Shape].Add(tArea);

            // SideMenu Shapes ToolTip
            serializerInstance.ElementData.ShapeDataTooltips[SectionShape.Rectangle] = "EC2.Properties.Resources.RectangleSection";
            // As with the rectangle entry, these store resource key strings, not the resolved
            // tooltip text.
            serializerInstance.ElementData.ShapeDataTooltips[SectionShape.Circle] = "EC2.Properties.Resources.CircleSection";
            serializerInstance.ElementData.ShapeDataTooltips[SectionShape.T_shaped] = "EC2.Properties.Resources.TShapeSection";



            // AddPoint takes key/data pairs and returns an object that is cast to
            // ReinforcementBundle. The bundle is built only when none exists. It gets three pairs:
            // bending moment, shear force and section, each with three sample MinMaxPoints.
            if (serializerInstance.IssueData.Reinforcement == null) serializerInstance.IssueData.Reinforcement = (ReinforcementBundle)serializerInstance.IssueData.CalcGroup.AddPoint(ReinforcementBundle.Key_BendingMoment, new BendingMomentData(new MinMaxPoint(10.0, 10.0), new MinMaxPoint(10.0, 40.0), new MinMaxPoint(10.0, 70.0)), ReinforcementBundle.Key_VF, new ShearForceData(new MinMaxPoint(100.0, 30.0), new MinMaxPoint(200.0, 20.0), new MinMaxPoint(300.0, 10.0)), BeamCase.Key_Section, new SectionData(new MinMaxPoint(50.0, 80.0), new MinMaxPoint(10.0, 60.0), new MinMaxPoint(160.0, 70.0)));

            // The cast assumes Reinforcement holds a ReinforcementBundle, whether it was just
            // built or loaded.
            ReinforcementBundle bundle = (ReinforcementBundle)serializerInstance.IssueData.Reinforcement;
            // An extra shear-force BeamCase is appended on every call, whether the bundle is new
            // or loaded.
            bundle.BeamCases.Add(new BeamCase(ReinforcementBundle.Key_VF, new ShearForceData(new MinMaxPoint(300.0, 23.0), new MinMaxPoint(250.0, 34.0), new MinMaxPoint(100.0, 45.0))));
            // The column bundle is built the same way from two pairs. Its bending-moment points
            // also carry three LineStyle entries each.
            if (serializerInstance.IssueData.ColumnReinforcement == null) serializerInstance.IssueData.ColumnReinforcement = (ColumnBundle)serializerInstance.IssueData.CalcGroup.AddPoint(ColumnBundle.Key_BendingMoment, new ColumnBendingMomentData(new MinMaxPoint(15.0, 13.0, new List<LineStyle>() { LineStyle.Empty, LineStyle.Solid, LineStyle.Empty }), new MinMaxPoint(10.0, 40.0, new List<LineStyle>() { LineStyle.Dash, LineStyle.Empty, LineStyle.Solid }), new MinMaxPoint(16.0, 20.0, new List<LineStyle>() { LineStyle.Dash, LineStyle.Empty, LineStyle.Dash })), BeamCase.Key_Section, new ColumnSectionData());

            ColumnBundle cBundle = (ColumnBundle)serializerInstance.IssueData.ColumnReinforcement;
            // Two default ColumnCase entries are appended on every call.
            cBundle.ColumnCases.Add(new ColumnCase());
            cBundle.ColumnCases.Add(new ColumnCase());

            // Workspace
            SideMenuShowGroup = delegate(CalculationGroup calculationGroup)
            {
                // The side menu uses this delegate to show a calculation group by selecting it in
                // the shared Workspace instance.
                Workspace.Instance.Select(calculationGroup);
            };
        }

        /// <summary>
        /// Load application settings.
        /// </summary>
        private void LoadSettings()
        {
            // Reload drops any unsaved in-memory values and rereads the stored settings before the
            // serializer loads its own.
            EC2.Properties.Settings.Default.Reload();
            SerializerInstance.LoadSettings();
            SettingsForRootWindow = CommonComponentsEC2.Configuration.Settings.Instance();
        }

        /// <summary>
        /// To handle main window close event.
        /// </summary>
        private void MainWindow_Closing(object sender, CancelEventArgs e)
        {
            // Save is tried first, and SaveAs only if Save returns false. If both fail, closing is
            // cancelled and nothing below runs, so settings are not written for a close that did
            // not happen.
            if (!serializerInstance.Save() && !serializerInstance.SaveAs())
            {
                e.Cancel = true;
                return;
            }

            // The chosen calculation unit is copied into the settings before Save, so it is
            // persisted with them.
            EC2.Properties.Settings.Default.CalculationUnitId = unitSelectorWindow.SelectedCalculationUnitId;

            EC2.Properties.Settings.Default.Save();
            // The temporary folder is closed only when no window named "gb_No_IFC" exists.
            if (!WindowExists("gb_No_IFC"))
            {
                Service.CloseClTempFolder();
            }
        }

        /// <summary>
        /// To browse common platform.
        /// </summary>
        private void BrowsePlatformMenuCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
           // The window closes only when all of these hold: BrowsePlatform returns true, this
           // assembly's title matches ApplicationTitle after trimming, and standalone mode is on.
           // Close then raises MainWindow_Closing, so the save prompt can still cancel it.
           if (SerializerInstance.BrowsePlatform())
            {
                var assemblyTitleItems = this.GetType().Assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
                // If the assembly has no AssemblyTitleAttribute, the window is left open.
                if (assemblyTitleItems.Length > 0)
                {
                    AssemblyTitleAttribute assemblyTitleItem = ((AssemblyTitleAttribute)assemblyTitleItems[0]);
                    if (assemblyTitleItem.Title.Trim() == EC2.Properties.Resources.ApplicationTitle.Trim())
                    {
                        if (ConfigurationCommonUtils.GetStandaloneMode())
                        {
                            MainWindow.Close();
                        }
                    }
                }
            }
        }

        #region Fields

        /// <summary>
        /// Set in InitStaticObjects, which must run before anything calls it, or it stays null.
        /// </summary>
        private static Action<CalculationGroup> SideMenuShowGroup { get; set; }

        #endregion


    }
}
