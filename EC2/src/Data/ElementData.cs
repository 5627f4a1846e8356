/*
 * ElementData models one cross-section element. It keeps a ShapeSettings object for each of seven
 * section types, and Type picks which one is active. It also holds selectors for the concrete,
 * main-bar and stirrup materials and for the two bar thicknesses, plus a CalculationData object
 * and long-term concrete parameters. When the element belongs to a ProjectData, each selector is
 * registered in the project's General.ConcreteMaterials, SteelMaterials or Thicknesses collection.
 * Registration happens on attach and on replacement, and the selector is removed again on detach
 * or when it is replaced. The concrete material selector and the main-bar thickness selector also
 * forward their SelectionCloneChanged events to handlers on CalculationData. The Calculation
 * setter moves these subscriptions from the old CalculationData to the new one and replays each
 * change once.
 */
using System;
using System.Collections.Generic;
using BraveRex.Data;
using System.Windows;
using System.Xml.Serialization;
using Microsoft.Win32;
using BraveRex.Common;
using EC2.Properties;
using EC2.Data.Core;

namespace EC2.Data
{
    /// <summary>
    /// Each section type keeps its own ShapeSettings instance, so switching Type keeps the settings
    /// already entered for other shapes.
    /// </summary>
    public class ElementData : ElementBase<ProjectData, GeneralData, ElementData, IssueData>
    {
        #region Fields

        /// <summary>
        /// These are public fields rather than properties, and each is built in the constructor
        /// with its own SectionType. The indexer and ShapeData reach them by type.
        /// </summary>
        public ShapeSettings RectangularData;
        public ShapeSettings LShapeData;
        public ShapeSettings TShapeData;
        public ShapeSettings HShapeData;
        public ShapeSettings CircularData;
        public ShapeSettings PolygonalData;
        public ShapeSettings UserDefinedData;

        /// <summary>
        /// Backing field for Type. The constructor sets it to Rectangular, and the Type setter
        /// changes it only when the new value differs.
        /// </summary>
        private SectionType _SectionType;

        /// <summary>
        /// Material and thickness selectors. Their setters keep the project's shared selector
        /// collections in step with whichever instance is current.
        /// </summary>
        private MaterialSelector _ConcreteMaterial;
        private MaterialSelector _MainBarsMaterial;
        private MaterialSelector _StirrupsMaterial;

        private BarThicknessSelector _MainBarsThickness;
        private BarThicknessSelector _StirrupsThickness;

        private CalculationData _Calculation;

        /// <summary>
        /// Long-term concrete parameters. The constructor sets their defaults, and their setters do
        /// no validation.
        /// </summary>
        private bool _UseCreepCoefficientForSLS;
        private WaysOfDefinedConcreteEquivalent _SelectedWayOfDefinedConcretEq;
        private double _DefinedByUserConcreteEquivalent;
        private double _AgeOfConcrete;
        private double _AgeConcreteFirstLoading;
        private double _HumidityInPercentage;
        #endregion

        #region Constructors

        /// <summary>
        /// Fields are assigned directly, so no project registration and no SelectionCloneChanged
        /// subscription happen while building. Registration happens later in OnProjectAttached, and
        /// subscriptions only when the ConcreteMaterial, MainBarsThickness or Calculation setters
        /// run.
        /// </summary>
        public ElementData()
		{
            //Materials definition
            //Base
            _ConcreteMaterial = new MaterialSelector();
            _MainBarsMaterial = new MaterialSelector();
            _StirrupsMaterial = new MaterialSelector();

            _MainBarsThickness = new BarThicknessSelector();
			_StirrupsThickness = new BarThicknessSelector();

			//Shape
			RectangularData = new ShapeSettings(SectionType.Rectangular);
            LShapeData = new ShapeSettings(SectionType.LShape);
            TShapeData = new ShapeSettings(SectionType.TShape);
            HShapeData = new ShapeSettings(SectionType.HShape);
            CircularData = new ShapeSettings(SectionType.Circular);
            PolygonalData = new ShapeSettings(SectionType.Polygonal);
            UserDefinedData = new ShapeSettings(SectionType.UserDefined);

            _SectionType = SectionType.Rectangular;

			//Calculation data
			_Calculation = new CalculationData();
            // Unlike the neighbouring fields, this value and the next go through their properties,
            // so each raises PropertyChanged during construction.
            UseCreepCoefficientForSLS = true;
            SelectedWayOfDefinedConcretEq = WaysOfDefinedConcreteEquivalent.CalculationFromEnviromentCharacteristic;
            _DefinedByUserConcreteEquivalent = 16;
            _AgeOfConcrete = 365;
            _AgeConcreteFirstLoading = 28;
            _HumidityInPercentage = 60;

            // Runs after _SectionType and the shape objects exist. The Type setter likewise calls
            // it only after the type has changed.
            SetDefaultName();
        }

        #endregion

        #region Basic properties

        /// <summary>
        /// Gets and sets the type of section
        /// </summary>
        public SectionType Type
		{
			get { return (_SectionType);  }
			set
			{
				// Assigning the current type does nothing: there is no rename, no PropertyChanged
				// and no menu update.
				if (_SectionType != value)
				{
					_SectionType = value;
                    SetDefaultName();
                    OnPropertyChanged("Type");

                    // The menu state is read from the project's current issue element, which may
                    // be a different instance from this one. Example: when that element is
                    // Circular or Polygonal, the Deflection entry of the Section group is hidden;
                    // for any other type it is shown.
                    if (MainProject != null && MainProject.Issue != null && MainProject.Issue.Element != null)
					{
                        SectionType elementType = MainProject.Issue.Element.Type;
                        if (elementType != SectionType.Circular && elementType != SectionType.Polygonal)
                        {
                            App.SideMenuItemVisibiliteVisibilite(nameof(EC2.Data.Core.CalculationGroup.Section), new int[] { (int)CalculationType.Deflection }, true);
                        }
                        else
                        {
                            App.SideMenuItemVisibiliteVisibilite(nameof(EC2.Data.Core.CalculationGroup.Section), new int[] { (int)CalculationType.Deflection }, false);
                        }
					}
				}
			}
		}

        /// <summary>
        /// Gets and sets the type of element
        /// </summary>
        public override Enum ElementType
        {
            // Exposes Type through the Enum-typed override required by the base class.
            get { return Type; }
        }

        /// <summary>
        /// Gets and sets the type of loads 
        /// </summary>
        [XmlIgnore]
        public LoadsType LoadStyle
        {
            // Reading goes through ShapeData, so every read also calls Calculation.OnShapeChanged.
            get { return (this.ShapeData.LoadStyle); }
            // The setter writes the value into all seven shapes, so the load style survives a
            // later change of Type. The property itself is XmlIgnore, so only the per-shape values
            // can carry it.
            set
            {
                HShapeData.LoadStyle = value;
                RectangularData.LoadStyle = value;
                LShapeData.LoadStyle = value;
                TShapeData.LoadStyle = value;
                PolygonalData.LoadStyle = value;
                CircularData.LoadStyle = value;
                UserDefinedData.LoadStyle = value;
                OnPropertyChanged("LoadStyle");
            }
        }

        /// <summary>
        /// Maps Type to a localized resource string, and SetDefaultName presumably relies on it. An
        /// enum value not listed here throws InvalidOperationException instead of falling back like
        /// the indexer does.
        /// </summary>
        public override string DefaultName
        {
            get
            {
                switch (Type)
                {
                    case (SectionType.Circular):
                        return Resources.Circular_;
                    case (SectionType.HShape):
                        return Resources.HShape_;
                    case (SectionType.Polygonal):
                        return Resources.Polygonal_;
                    case (SectionType.LShape):
                        return Resources.LShape_;
                    case (SectionType.Rectangular):
                        return Resources.Rectangular_;
                    case (SectionType.UserDefined):
                        return Resources.UserDefined_;
                    case (SectionType.TShape):
                        return Resources.TShape_;
                    default:
                        break;
                }

                throw new InvalidOperationException();
            }
        }

        /// <summary>
        /// Each read notifies Calculation.OnShapeChanged with the active shape before returning it.
        /// Because of this, Calculation must not be null whenever a caller or binding reads
        /// ShapeData.
        /// </summary>
        public ShapeSettings ShapeData
        {
            get
            {
                Calculation.OnShapeChanged(this[Type], null);
                return this[Type];
            }
        }

        /// <summary>
        /// Returns the stored settings for any section type, not only the active one. An unknown
        /// value falls back to RectangularData.
        /// </summary>
        public ShapeSettings this[SectionType type]
        {
            get
            {
                switch (type)
                {
                    case (SectionType.Rectangular):
                        return (RectangularData);
                    case (SectionType.LShape):
                        return (LShapeData);
                    case (SectionType.TShape):
                        return (TShapeData);
                    case (SectionType.HShape):
                        return (HShapeData);
                    case (SectionType.Circular):
                        return (CircularData);
                    case (SectionType.Polygonal):
                        return (PolygonalData);
                    case (SectionType.UserDefined):
                        return (UserDefinedData);
                    default:
                        return (RectangularData);
                }
            }
        }

        #endregion

        #region Materials

        public MaterialSelector ConcreteMaterial
        {
            get { return (_ConcreteMaterial); }
            set
            {
                // The steps run in a fixed order. First the old selector is unsubscribed and
                // removed from the project, then the field is replaced, then the new selector is
                // subscribed and added. Finally OnMaterialChanged is called once, so the
                // calculation reflects the new material without waiting for an event. With no
                // ProjectData attached, only the field and the notification change.
                if (_ConcreteMaterial != value)
                {
                    var project = Project as ProjectData;
                    if (_ConcreteMaterial != null && project != null)
                    {
                        // Unsubscribes through the current Calculation, which is the instance the
                        // handler was attached to by this setter or by the Calculation setter.
                        _ConcreteMaterial.SelectionCloneChanged -= Calculation.OnMaterialChanged;
                        project.General.ConcreteMaterials.Selectors.Remove(_ConcreteMaterial);
                    }
                    _ConcreteMaterial = value;
                    if (project != null)
                    {
                        if (_ConcreteMaterial != null) _ConcreteMaterial.SelectionCloneChanged += Calculation.OnMaterialChanged;
                        project.General.ConcreteMaterials.Selectors.Add(_ConcreteMaterial);
                        Calculation.OnMaterialChanged(_ConcreteMaterial, null);
                    }
                    OnPropertyChanged("ConcreteMaterial");
                }
            }
        }

		public MaterialSelector MainBarsMaterial
        {
            get { return (_MainBarsMaterial ); }
            set
            {
                if (_MainBarsMaterial != value)
                {
                    var project = Project as ProjectData;
                    // Main-bar material is only registered in the project's steel selectors.
                    // Unlike ConcreteMaterial, no calculation handler is attached.
                    if (_MainBarsMaterial != null && project != null)
                    {
                        project.General.SteelMaterials.Selectors.Remove(_MainBarsMaterial);
                    }
                    _MainBarsMaterial = value;
                    if (project != null)
                    {
                        project.General.SteelMaterials.Selectors.Add(_MainBarsMaterial);
                    }
                    OnPropertyChanged("MainBars");
                }
            }
        }

        public MaterialSelector StirrupsMaterial
        {
            get { return (_StirrupsMaterial); }
            set
            {
                if (_StirrupsMaterial != value)
                {
                    var project = Project as ProjectData;
                    // Stirrups share the SteelMaterials collection with the main bars. Each
                    // selector instance is removed and added on its own.
                    if (_StirrupsMaterial != null && project != null)
                    {
                        project.General.SteelMaterials.Selectors.Remove(_StirrupsMaterial);
                    }
                    _StirrupsMaterial = value;
                    if (project != null)
                    {
                        project.General.SteelMaterials.Selectors.Add(_StirrupsMaterial);
                    }
                    OnPropertyChanged("StirrupsMaterial");
                }
            }
        }

        #endregion

        #region Thicknesses

        public BarThicknessSelector MainBarsThickness
        {
            get { return (_MainBarsThickness); }
            set
            {
                // Follows the same order as ConcreteMaterial, but uses the Thicknesses collection
                // and Calculation.OnThicknessChanged. The final direct call pushes the new
                // thickness into the calculation.
                if (_MainBarsThickness != value)
                {
                    var project = Project as ProjectData;
                    if (_MainBarsThickness != null && project != null)
                    {
                        _MainBarsThickness.SelectionCloneChanged -= Calculation.OnThicknessChanged;

                        project.General.Thicknesses.Selectors.Remove(_MainBarsThickness);
                    }
                    _MainBarsThickness = value;
                    if (project != null)
                    {
                        if (_MainBarsThickness != null) _MainBarsThickness.SelectionCloneChanged += Calculation.OnThicknessChanged;
                        project.General.Thicknesses.Selectors.Add(_MainBarsThickness);
                        Calculation.OnThicknessChanged(_MainBarsThickness, null);
                    }
                    OnPropertyChanged("MainBarsThickness");
                }
            }
        }

        public BarThicknessSelector StirrupsThickness
        {
            get { return (_StirrupsThickness); }
            set
            {
                if (_StirrupsThickness != value)
                {
                    var project = Project as ProjectData;
                    // Stirrup thickness is registered in Thicknesses only, with no calculation
                    // subscription.
                    if (_StirrupsThickness != null && project != null)
                    {
                        project.General.Thicknesses.Selectors.Remove(_StirrupsThickness);
                    }
                    _StirrupsThickness = value;
                    if (project != null)
                    {
                        project.General.Thicknesses.Selectors.Add(_StirrupsThickness);
                    }
                    OnPropertyChanged("StirrupsThickness");
                }
            }
        }

        #endregion

        #region Calculation

        /// <summary>
        /// There is no equality check. Reassigning the same instance detaches and reattaches every
        /// handler and reruns all three initial notifications.
        /// </summary>
        public CalculationData Calculation
        {
            get { return (_Calculation); }
            set
            {
                // Handlers are removed from the old CalculationData before the field changes. This
                // stops the replaced object from still receiving selector and culture events.
                if (_Calculation != null)
                {
                    if (_ConcreteMaterial != null) _ConcreteMaterial.SelectionCloneChanged -= _Calculation.OnMaterialChanged;
                    if (_MainBarsThickness != null) _MainBarsThickness.SelectionCloneChanged -= _Calculation.OnThicknessChanged;
                    BraveRex.Culture.CultureChanging -= _Calculation.OnNationalAnnexChanged;
                }
                _Calculation = value;
                if (_Calculation != null)
                {
                    // After subscribing, the setter replays the current material, thickness and
                    // national annex. This means a new CalculationData starts in step with the
                    // element rather than waiting for the next change.
                    BraveRex.Culture.CultureChanging += _Calculation.OnNationalAnnexChanged;
                    if ((_ConcreteMaterial != null))
                    {
                        _ConcreteMaterial.SelectionCloneChanged += _Calculation.OnMaterialChanged;
                        _Calculation.OnMaterialChanged(_ConcreteMaterial, null);
                    }
                    if ((_MainBarsThickness != null))
                    {
                        _MainBarsThickness.SelectionCloneChanged += _Calculation.OnThicknessChanged;
                        _Calculation.OnThicknessChanged(_MainBarsThickness, null);
                    }
                    // Project is passed as the sender, and it may be null if the element is not
                    // attached.
                    _Calculation.OnNationalAnnexChanged(Project, null);
                }
                OnPropertyChanged("Calculation");
            }
        }

        /// <summary>
        /// Design strength is the selected concrete resistance divided by the concrete safety
        /// factor SafetyC. Example: 30 / 1.5 gives 20. A new DataCell is built on every read, and
        /// the getter throws if the selector, its SelectedClone or Calculation is null.
        /// </summary>
        public DataCell SafetyConcreteResistance
        {
            get { return new DataCell((double)_ConcreteMaterial.SelectedClone.Resistance.Value / (double)_Calculation.SafetyC.Value); }
        }

        public DataCell SafetyMainBarsResistance
        {
            // Divides the main-bar steel resistance by SafetyS. Example: 500 / 1.15 is about
            // 434.8.
            get { return (new DataCell((double)_MainBarsMaterial.SelectedClone.Resistance.Value / (double)_Calculation.SafetyS.Value)); }
        }

        public DataCell SafetyStirrupsResistance
        {
            // The stirrup steel uses the same SafetyS factor as the main bars.
            get { return new DataCell(_StirrupsMaterial.SelectedClone.Resistance.Value / _Calculation.SafetyS.Value); }
        }

        #endregion

        #region OnChanged

        /// <summary>
        /// Removes all five selectors from the project's shared collections when the element leaves
        /// a project. Event subscriptions to Calculation are left as they are.
        /// </summary>
        protected override void OnProjectDetached(CommonData value)
		{
            ProjectData project = value as ProjectData;
            if (project != null)
            {
                project.General.ConcreteMaterials.Selectors.Remove(_ConcreteMaterial);
                project.General.SteelMaterials.Selectors.Remove(_MainBarsMaterial);
                project.General.SteelMaterials.Selectors.Remove(_StirrupsMaterial);

                project.General.Thicknesses.Selectors.Remove(_MainBarsThickness);
                project.General.Thicknesses.Selectors.Remove(_StirrupsThickness);
            }
        }

        /// <summary>
        /// The mirror of OnProjectDetached: it adds the five current selectors to the new project's
        /// collections. The material and thickness setters assume this registration exists when
        /// they later call Remove.
        /// </summary>
        protected override void OnProjectAttached(CommonData value)
        {
            ProjectData project = value as ProjectData;
            if (project != null)
            {
                project.General.ConcreteMaterials.Selectors.Add(_ConcreteMaterial);
                project.General.SteelMaterials.Selectors.Add(_MainBarsMaterial);
                project.General.SteelMaterials.Selectors.Add(_StirrupsMaterial);

                project.General.Thicknesses.Selectors.Add(_MainBarsThickness);
                project.General.Thicknesses.Selectors.Add(_StirrupsThickness);
            }

        }

        #endregion
        #region Ressources
  
        public override System.Windows.Style IconSmall
        {
            get
            {
                // Looks up a WPF Style in the application resources by key. The as-cast yields
                // null if the key is missing or is not a Style, and unknown types fall back to the
                // rectangular picture.
                switch (Type)
                {
                    case (SectionType.Rectangular):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_P_Picture] as Style;
                    case (SectionType.LShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_En_L_Picture] as Style;
                    case (SectionType.TShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_T_Picture] as Style;
                    case (SectionType.HShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_H_Picture] as Style;
                    case (SectionType.Circular):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_C_Picture] as Style;
                    case (SectionType.UserDefined):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_U_Picture] as Style;
                    case (SectionType.Polygonal):
                        return (System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_S_Picture] as Style);
                    default:
                        return (System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_P_Picture] as Style);
                }
            }
        }
        public override Style IconBig
        {
            get {
                // Same lookup as IconSmall. For Polygonal, however, this one uses the tileStyleKey
                // resource instead of the polygon picture.
                switch (Type)
                {
                    case (SectionType.Rectangular):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_P_Picture] as Style;
                    case (SectionType.LShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_En_L_Picture] as Style;
                    case (SectionType.TShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_T_Picture] as Style;
                    case (SectionType.HShape):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_H_Picture] as Style;
                    case (SectionType.Circular):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_C_Picture] as Style;
                    case (SectionType.UserDefined):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_U_Picture] as Style;
                    case (SectionType.Polygonal):
                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.tileStyleKey] as Style;
                    default:

                        return System.Windows.Application.Current.Resources[Welvidex.Components.Element.Properties.Resources.PNG_Element_C_P_Picture] as Style;
                }}
        }
        #endregion

        [XmlIgnore]
        public Visibility IsCrackCalculationStandardVisible
        {
            get
            {
                // Reading this property has a side effect. For Circular or Polygonal sections,
                // each read resets the crack standard through SetDefaultCrackStandard. Hidden
                // still reserves layout space, whereas Collapsed would not.
                if (Type == SectionType.Circular || Type == SectionType.Polygonal)
                {
                    Calculation.SetDefaultCrackStandard();
                    return Visibility.Hidden;
                }
                else
                {
                    return Visibility.Visible;
                }

            }
        }
        
        /// <summary>
        /// These setters raise PropertyChanged on every assignment, even when the value is
        /// unchanged, unlike Type and the selector properties.
        /// </summary>
        public bool UseCreepCoefficientForSLS
        {
            get { return _UseCreepCoefficientForSLS; }
            set { _UseCreepCoefficientForSLS = value;
                OnPropertyChanged("UseCreepCoefficientForSLS");
            }
        }

        public WaysOfDefinedConcreteEquivalent SelectedWayOfDefinedConcretEq
        {
            get { return _SelectedWayOfDefinedConcretEq; }
            set { _SelectedWayOfDefinedConcretEq = value;
                OnPropertyChanged("SelectedWayOfDefinedConcretEq");
            }
        }
        /// <summary>
        /// This value is set by the user. SelectedWayOfDefinedConcretEq decides elsewhere whether
        /// it is used or derived from the environment values below.
        /// </summary>
        public double DefinedByUserConcreteEquivalent
        {
            get { return _DefinedByUserConcreteEquivalent; }
            set { _DefinedByUserConcreteEquivalent = value;
                OnPropertyChanged("DefinedByUserConcreteEquivalent");
            }
        }
        public double AgeOfConcrete
        {
            get { return _AgeOfConcrete; }
            set { _AgeOfConcrete = value;
                OnPropertyChanged("AgeOfConcrete");
            }
        }
        public double AgeConcreteFirstLoading
        {
            get { return _AgeConcreteFirstLoading; }
            set { _AgeConcreteFirstLoading = value;
                OnPropertyChanged("AgeConcreteFirstLoading");
            }
        }
        /// <summary>
        /// Stored as a percentage number, with a default of 60.
        /// </summary>
        public double HumidityInPercentage
        {
            get { return _HumidityInPercentage; }
            set { _HumidityInPercentage = value;
                OnPropertyChanged("HumidityInPercentage");
            }
        }

        /// <summary>
        /// Reinforcement ratio limit ρ that the axial-force analysis hands from the issue to its element
        /// (Calculator.BeamStirrupZones); a calculation value, not stored.
        /// </summary>
        [XmlIgnore]
        public DataCell PMRoas { get; set; }
    }
}
