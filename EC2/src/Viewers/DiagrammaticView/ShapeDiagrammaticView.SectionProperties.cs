using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.ComponentModel;
using BraveRex.OldControls.Primitives;
using BraveRex.OldControls;
using System.Runtime.CompilerServices;
using EC2.Data;

namespace EC2.Viewers.DiagrammaticView
{
    /// <summary>
    /// Элемент управления, выполняющий диаграмматичное представление сечения и армирования колонны
    /// </summary>
	public partial class ShapeDiagrammaticView:BraveRex.OldControls.DiagrammaticView, ICommandSource
	{
		#region Dependency properties
		/// <summary>
        /// Текущее сечение колонны
		/// </summary>
		[Category("Common Properties")] 
		public ShapeSettings Section
		{
			// The "as" cast gives null both when the property is unset and when it holds a value
			// of another type, so callers must handle a null Section.
			get { return GetValue(SectionProperty) as ShapeSettings; }
			set { SetValue(SectionProperty, value); }
		}

        /// <summary>
        /// В случае если лист результат (используется для курсача)
        /// </summary>
	    [Category("Common Properties")]
	    public EC2.Data.Core.CalculationGroup CalcGroup
	    {
	        // A direct cast is used here, so a stored value of another type throws instead of
	        // giving null. A null group casts to null.
	        get { return (EC2.Data.Core.CalculationGroup)GetValue(CalcGroupProperty); }
	        set { SetValue(CalcGroupProperty, value); }
	    }

        /// <summary>
        /// Перо для бетона колонны
        /// </summary>
        [Category("Brushes")] 
		public Brush SectionStroke
		{
			get { return (Brush)GetValue(SectionStrokeProperty); }
			set { SetValue(SectionStrokeProperty, value); }
		}
	
        /// <summary>
        /// Толщина пера для бетона колонны
        /// </summary>
		[Category("Appearance")]
		public double SectionStrokeThikness 
		{
			// Unboxing a double needs a stored double value. The registered default must be a
			// double literal such as 1.0, not an int such as 1.
			get { return (double)GetValue(SectionStrokeThiknessProperty); }
			set { SetValue(SectionStrokeThiknessProperty, value); }
		}

        /// <summary>
        /// Заливка для бетона колонны
        /// </summary>
        [Category("Brushes")] 
		public Brush SectionFill
		{
			get { return (Brush)GetValue(SectionFillProperty); }
			set { SetValue(SectionFillProperty, value); }
		}
        
        /// <summary>
        /// Перо для арматурных стержней колонны
        /// </summary>
        [Category("Brushes")] 
		public Brush ReinforcementStroke
		{
			get { return (Brush)GetValue(ReinforcementStrokeProperty); }
			set { SetValue(ReinforcementStrokeProperty, value); }
		}
	
        /// <summary>
        /// Заливка для хомутов колонны
        /// </summary>
        [Category("Brushes")] 
		public Brush ShearHatch
		{
			get { return (Brush)GetValue(ShearHatchProperty); }
			set { SetValue(ShearHatchProperty, value); }
		}

        /// <summary>
        /// Скругление углов колонны
        /// </summary>
        [Category("Appearance")]
        public double CornerRadius
        {
            // This unboxing needs a double default, and the coerce callback below only keeps
            // non-negative values.
            get { return (double) GetValue(CornerRadiusProperty); }
            set { base.SetValue(CornerRadiusProperty, value); }
        }

		/// <summary>
        /// Продольные стержни колонны произвольного сечения
        /// </summary>
		[Category("Common Properties")] 
		public RodsData Rods
		{
			get  { return (RodsData)GetValue(RodsProperty); }
            set { base.SetValue(RodsProperty, value); }
		}

        /// <summary>
        /// Значение диаметра стержня по умолчанию
        /// </summary>
		[Category("Common Properties")] 
		public double DefaultRodThickness
		{
			// The changed callback for this property does nothing. A new default diameter
			// therefore has no effect of its own until something else makes the drawer redraw.
			get { return (double)GetValue(DefaultRodThicknessProperty); }
			set { SetValue(DefaultRodThicknessProperty, value); }
		}
	
        /// <summary>
        /// Диаметр поперечных стержней колонны
        /// </summary>
		[Category("Common Properties")] 
		public double StirrupsThickness
		{
			get { return (double)GetValue(StirrupsThicknessProperty); }
			set { SetValue(StirrupsThicknessProperty, value); }
		}

		#endregion


		#region Callback methods
        /// <summary>
        /// NoInlining keeps every callback and hook below as its own frame, so overrides in
        /// subclasses and stack traces see each one separately.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCalculationChanged(EC2.Data.Core.CalculationGroup oldValue, EC2.Data.Core.CalculationGroup newValue) //OnCalcChanged
        {
            // Any change of calculation group rebuilds the view from the current Section, whatever
            // the old and new groups were. The old and new values are not looked at.
            this.sectionChangedAction(Section);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceSectionStrokeThiknessCallback(DependencyObject d, object value)
        {
            // This pattern repeats in every static callback below. WPF hands callbacks a
            // DependencyObject, so the instance hook is only called when the cast succeeds.
            // Otherwise the value is returned unchanged.
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceSectionStrokeThikness((double)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SectionStrokeThiknessChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnSectionStrokeThiknessChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Обработчик события определения корректного значения свойства "<see cref="SectionStrokeThikness" />"
        /// </summary>
        /// <param name="value">Значения свойства "<see cref="SectionStrokeThikness" />"</param>
        /// <returns>Корректное значения свойства "<see cref="SectionStrokeThikness" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceSectionStrokeThikness(double value) //OnCoerceSectionStrokeThikness
        {
            // Subclasses may override this hook to clamp the thickness. As written, every value
            // passes through, including zero and negative values.
            return value;
        }

        /// <summary>
        /// Обработчик события изменения значения свойства "<see cref="SectionStrokeThikness" />"
        /// </summary>
        /// <param name="oldValue">Старое значения свойства "<see cref="SectionStrokeThikness" />"</param>
        /// <param name="newValue">Новое значения свойства "<see cref="SectionStrokeThikness" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSectionStrokeThiknessChanged(double oldValue, double newValue) //OnSectionStrokeThiknessChanged
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceSectionStrokeCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceSectionStroke((Brush)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SectionStrokeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnSectionStrokeChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="SectionStroke" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="SectionStroke" />"</param>
		/// <returns>Корректное значения свойства "<see cref="SectionStroke" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceSectionStroke(Brush value) //OnCoerceSectionStroke
		{
			// Null is passed through unchanged. A null pen brush then reaches the drawing code as
			// it is.
			return value;
		}

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="SectionStroke" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="SectionStroke" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="SectionStroke" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSectionStrokeChanged(Brush oldValue, Brush newValue) //OnSectionStrokeChanged
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceSectionFillCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceSectionFill((Brush)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SectionFillChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnSectionFillChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="SectionFill" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="SectionFill" />"</param>
		/// <returns>Корректное значения свойства "<see cref="SectionFill" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceSectionFill(Brush value) //OnCoerceSectionFill
		{
			return value;
		}

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="SectionFill" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="SectionFill" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="SectionFill" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnSectionFillChanged(Brush oldValue, Brush newValue) //OnSectionFillChanged
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceReinforcementStrokeCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceReinforcementStroke((Brush)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReinforcementStrokeChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnReinforcementStrokeChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="ReinforcementStroke" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="ReinforcementStroke" />"</param>
		/// <returns>Корректное значения свойства "<see cref="ReinforcementStroke" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceReinforcementStroke(Brush value) //OnCoerceReinforcementStroke
		{
			// There is no substitution for null, so a null stroke for the reinforcement reaches
			// the drawing code.
			return value;
		}

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="ReinforcementStroke" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="ReinforcementStroke" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="ReinforcementStroke" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnReinforcementStrokeChanged(Brush oldValue, Brush newValue) //OnReinforcementStrokeChanged
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceShearHatchCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceShearHatch((Brush)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShearHatchChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnShearHatchChanged((Brush)e.OldValue, (Brush)e.NewValue);
        }

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="ShearHatch" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="ShearHatch" />"</param>
		/// <returns>Корректное значения свойства "<see cref="ShearHatch" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual Brush OnCoerceShearHatch(Brush value) //OnCoerceShearHatch
		{
			return value;
		}

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="ShearHatch" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="ShearHatch" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="ShearHatch" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnShearHatchChanged(Brush oldValue, Brush newValue) //OnShearHatchChanged
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceCornerRadiusCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceCornerRadius((double)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CornerRadiusChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                view.OnCornerRadiusChanged((double)e.OldValue, (double)e.NewValue);
        }

        /// <summary>
        /// Обработчик события определения корректного значения свойства "<see cref="CornerRadius" />"
        /// </summary>
        /// <param name="value">Значения свойства "<see cref="CornerRadius" />"</param>
        /// <returns>Корректное значения свойства "<see cref="CornerRadius" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual object OnCoerceCornerRadius(double value) //OnCoerceCornerRadius
        {
            // A negative radius is turned into UnsetValue, so the property system drops the new
            // value and falls back to the previous effective value or the default. A negative
            // radius therefore never reaches the drawers.
            if (value < 0) return DependencyProperty.UnsetValue;
            return value;
        }

        /// <summary>
        /// Обработчик события изменения значения свойства "<see cref="CornerRadius" />"
        /// </summary>
        /// <param name="oldValue">Старое значения свойства "<see cref="CornerRadius" />"</param>
        /// <param name="newValue">Новое значения свойства "<see cref="CornerRadius" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnCornerRadiusChanged(double oldValue, double newValue) //OnCornerRadiusChanged
        {
            // Only drawers that are ShapeDrawer receive the new radius, and other drawer types in
            // the collection are skipped. Every ShapeDrawer in the collection is updated, not just
            // the current one.
            foreach (ShapeDrawer drawer in this.Drawers.Values.OfType<ShapeDrawer>())
            {
                drawer.CornerRadius = newValue;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceRodsCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceRods((RodsData)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RodsChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ShapeDiagrammaticView).OnRodsChanged((RodsData)e.OldValue, (RodsData)e.NewValue);
        }

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="Rods" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="Rods" />"</param>
		/// <returns>Корректное значения свойства "<see cref="Rods" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual RodsData OnCoerceRods(RodsData value)
		{
			// Null rods pass coercion and reach OnRodsChanged.
			return value;
		}

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="Rods" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="Rods" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="Rods" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnRodsChanged(RodsData oldValue, RodsData newValue)
		{
			// Only the current drawer gets the new rods. Other drawers in the collection keep
			// their old rods until they become current and are given them again. A null Rods value
			// is passed on as it is.
			if (_currentDrawer != null)
				((ShapeDrawer)_currentDrawer).Rods = newValue;
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void DefaultRodThicknessChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static object CoerceStirrupsThicknessCallback(DependencyObject d, object value)
        {
            ShapeDiagrammaticView view = d as ShapeDiagrammaticView;
            if (view != null)
                return view.OnCoerceStirrupsThickness((double)value);
            return value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void StirrupsThicknessChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as ShapeDiagrammaticView).OnStirrupsThicknessChanged((double)e.OldValue, (double)e.NewValue);
        }

		/// <summary>
		/// Обработчик события изменения значения свойства "<see cref="StirrupsThickness" />"
		/// </summary>
		/// <param name="oldValue">Старое значения свойства "<see cref="StirrupsThickness" />"</param>
		/// <param name="newValue">Новое значения свойства "<see cref="StirrupsThickness" />"</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnStirrupsThicknessChanged(double oldValue, double newValue) //OnStirrupsThicknessChanged
		{
		}

		/// <summary>
		/// Обработчик события определения корректного значения свойства "<see cref="StirrupsThickness" />"
		/// </summary>
		/// <param name="value">Значения свойства "<see cref="StirrupsThickness" />"</param>
		/// <returns>Корректное значения свойства "<see cref="StirrupsThickness" />"</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual double OnCoerceStirrupsThickness(double value) //OnCoerceStirrupsThickness
		{
			// The stirrup diameter is not limited here. Zero or negative values are kept, and
			// changing them redraws nothing, because OnStirrupsThicknessChanged is empty.
			return value;
		}
		#endregion
	}
}
