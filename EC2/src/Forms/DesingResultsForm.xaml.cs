/*
 * Rebuilds a drop-down of result cases whenever the section type, load style or calculation count
 * changes. TreeResults_Loaded binds those three dependency properties one-way to paths on the
 * DataContext and then forces a first rebuild. After that, every change to any of them runs the
 * same static UpdateResultList callback. UpdateResultList maps the load style and section type to
 * a range of result-case indices. It lists the indices each load case is critical for, appends
 * Summary, and writes the chosen case to the current calculation data.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

using BraveRex.Controls;

using TreeView = System.Windows.Controls.TreeView;
using EC2.Data;
using BraveRex.Controls;
using BraveRex.Data;

namespace EC2.Forms
{
	/// <summary>
	/// Interaction logic for DesignResultsForm.xaml
	/// </summary>
	public partial class DesignResultsForm : UserControl
	{
		#region dependency properties
		/// <summary>
		/// SectionType, LoadStyle and CalculationCount all register UpdateResultList as their
		/// change callback, so a change to any one of them rebuilds the list.
		/// </summary>
		public static readonly DependencyProperty SectionTypeProperty =
			DependencyProperty.Register("SectionType", typeof(SectionType), typeof(DesignResultsForm),
			new PropertyMetadata(new PropertyChangedCallback(DesignResultsForm.UpdateResultList)));

		public SectionType SectionType
		{
			get { return (SectionType)GetValue(SectionTypeProperty); }
			set { SetValue(SectionTypeProperty, value); }
		}

		public static readonly DependencyProperty LoadStyleProperty =
		DependencyProperty.Register("LoadStyle", typeof(LoadsType), typeof(DesignResultsForm),
			new PropertyMetadata(new PropertyChangedCallback(DesignResultsForm.UpdateResultList)));

		public LoadsType LoadStyle
		{
			get { return (LoadsType)GetValue(LoadStyleProperty); }
			set { SetValue(LoadStyleProperty, value); }
		}

		/// <summary>
		/// Its value is never read; it only makes a change in the bound calculation count trigger a
		/// rebuild.
		/// </summary>
		public static readonly DependencyProperty CalculationCountProperty =
		DependencyProperty.Register("CalculationCount", typeof(int), typeof(DesignResultsForm),
			new PropertyMetadata(new PropertyChangedCallback(DesignResultsForm.UpdateResultList)));

		public int CalculationCount
		{
			get { return (int)GetValue(CalculationCountProperty); }
			set { SetValue(CalculationCountProperty, value); }
		}
		#endregion

		public DesignResultsForm()
		{
			InitializeComponent();
		}

		void TreeResults_Loaded(object sender, RoutedEventArgs e)
		{
			Binding calcCountBinding = new Binding("Calculation.CalculationsCount") { Mode = BindingMode.OneWay };
			this.SetBinding(CalculationCountProperty, calcCountBinding);

			Binding sectionTypeBinding = new Binding("SectionTypeBindingPath") { Mode = BindingMode.OneWay };
			this.SetBinding(SectionTypeProperty, sectionTypeBinding);

			Binding loadStyleBinding = new Binding("LoadStyleBindingPath") { Mode = BindingMode.OneWay };
			this.SetBinding(LoadStyleProperty, loadStyleBinding);
			// WPF raises the change callbacks only when a value actually changes, so this direct
			// call makes sure the list is built even if the bound values equal the defaults.
			UpdateResultList(this);
		}

		public static void UpdateResultList(DependencyObject element, DependencyPropertyChangedEventArgs e)
		{
			UpdateResultList(element as DesignResultsForm);
		}

		/// <summary>
		/// A null form does nothing, and a DataContext that is not ProjectData hides the result
		/// group.
		/// </summary>
		public static void UpdateResultList(DesignResultsForm form)
		{
			if (form == null)
				return;

			ProjectData project = form.DataContext as ProjectData;
			if (project == null)
			{
				form.ResultGroup.Visibility = Visibility.Hidden;
				return;
			}

			AllCalcTypeBase design = project.Issue.Design;

			AllCalcTypeData data = design.Current;



			LoadsType style = form.LoadStyle;
			SectionType sectionType = form.SectionType;

			// -1 marks that no range was chosen. For example, AxialForceWithBiaxialBending with
			// TShape gives indices 1 to 3, while an unmatched style keeps both at -1, which hides
			// the group and skips the loop.
			int minVisible = -1, maxVisible = -1;

			switch (style)
			{
				case LoadsType.AxialForce:
					minVisible = maxVisible = 0;
					break;
				case LoadsType.SimpleBending:
				case LoadsType.AxialForceWithBending:
					minVisible = 1;
					maxVisible = 2;
					break;
				case LoadsType.AxialForceWithBiaxialBending:
					minVisible = 1;
					switch (sectionType)
					{
						case SectionType.Rectangular:
							maxVisible = 2;
							break;
						case SectionType.TShape:
							maxVisible = 3;
							break;
						case SectionType.LShape:
						case SectionType.HShape:
							maxVisible = 4;
							break;
						case SectionType.Circular:
						case SectionType.Polygonal:
							minVisible = maxVisible = 0;
							break;
					}
					break;
			}

			form.ResultGroup.Visibility = minVisible < 0 && maxVisible < 0 ? Visibility.Hidden : Visibility.Visible;

			// The previous selection is kept only if the rebuilt list contains it again; otherwise
			// Summary is used.
			ResultCase current = (ResultCase)(form.ResultSelector.SelectedValue ?? ResultCase.Summary);
			ResultCase selected = ResultCase.Summary;

			// Prepare Result Case list
			form.ResultSelector.Items.Clear();
			foreach (LoadCase loadCase in data.LoadCases.Cases.Items)
			{
				for (int i = minVisible; i <= maxVisible; ++i)
				{
					if (!loadCase.IsCriticalForAs(i))
						continue;

					// The index is cast straight to ResultCase, so the range bounds must match the
					// enum's numeric values. The name pattern is formatted with the load case
					// name.
					ResultCase cs = (ResultCase)i;
					form.ResultSelector.Items.Add(new EnumToValueMap<ResultCase>.EnumValuePair<ResultCase>()
					{
						Key = cs,
						Value = String.Format(ResultCaseMap.Names[cs], loadCase.Name)
					});

					if (cs == current)
					{
						selected = cs;
					}
				}
			}

			// Summary is always added last, after every per-load-case entry.
			form.ResultSelector.Items.Add(ResultCaseMap.Names.GetPair(ResultCase.Summary));

			// Select result case
			data.CurrentResult = selected;
		}

		/// <summary>
		/// Shrinks every tab item in the sender to zero width and height when the tab control
		/// loads.
		/// </summary>
		private void TabControl_Loaded(object sender, RoutedEventArgs e)
		{
			TabControl t = sender as TabControl;
			if (t != null)
			{
				foreach (TabItem ti in t.Items)
				{
					ti.Width = 0;
					ti.Height = 0;
				}
			}
		}

		private void ResultCase_Changed(object sender, DependencyPropertyChangedEventArgs e)
		{
		}
	}
}
