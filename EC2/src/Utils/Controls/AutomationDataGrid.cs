/*
 * Extends DataGrid so that every cell gets an AutomationId produced by a multi-binding whose
 * format string carries the grid's Name as a prefix, and every row records its own index in its
 * Tag. The cell style's setter combines one value from an ancestor of the cell with one value from
 * the cell itself.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Automation;
using System.Runtime.CompilerServices;

namespace EC2.Utils.Controls
{
	public partial class AutomationDataGrid : DataGrid
	{
		// Per-instance hook of the protection runtime; no readable form exists, so a partial method without body (no-op).
		static partial void PrepareInstance(AutomationDataGrid instance);

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AutomationDataGrid()
		{
			AutomationDataGrid.InitializeRuntime();
			PrepareInstance(this);
			LoadingRow += OnLoadingRow;
			// A style is created only when none exists, so an existing CellStyle receives the
			// setter added at the end.
			if (this.CellStyle == null)
			{
				this.CellStyle = new Style(typeof(DataGridCell));
			}
			MultiBinding multiBinding = new MultiBinding();
			// The prefix is the grid's Name as it stands once the grid is initialized. A later change to
			// Name does not update the ids.
			multiBinding.StringFormat = this.Name + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(27682);
			// The Initialized handler runs once, prepending Name to the format already built
			// above.
			this.Initialized += delegate { multiBinding.StringFormat = this.Name + multiBinding.StringFormat; };

			Binding binding = new Binding();
			RelativeSource relativeSource = new RelativeSource();
			// Resolves from the nearest ancestor of the resolved type, searching upward from the
			// cell.
			relativeSource.AncestorType = Type.GetTypeFromHandle(CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(16777591));
			binding.RelativeSource = relativeSource;
			binding.Path = new PropertyPath(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(27718), new object[0]);
			multiBinding.Bindings.Add(binding);

			Binding binding2 = new Binding();
			RelativeSource relativeSource2 = new RelativeSource();
			// Self means the DataGridCell to which the style applies.
			relativeSource2.Mode = RelativeSourceMode.Self;
			binding2.RelativeSource = relativeSource2;
			binding2.Path = new PropertyPath(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(27728), new object[0]);
			multiBinding.Bindings.Add(binding2);

			this.CellStyle.Setters.Add(new Setter(AutomationProperties.AutomationIdProperty, multiBinding));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OnLoadingRow(object sender, DataGridRowEventArgs e)
		{
			// LoadingRow also fires when a recycled row is reused, so Tag is refreshed to the
			// row's current index.
			e.Row.Tag = e.Row.GetIndex();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeRuntime()
		{
			PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
		}
	}
}
