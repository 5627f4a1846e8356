/*
 * Sets up a load chart plotter for the Y direction: InitializeText reads the header and both axis
 * titles from the given resource set, then sets direction to Direction.Y.
 */
using System.Text;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using System.Windows;
using EC2.Chart.Base;

namespace EC2.Chart
{
	public class ChartPlotterForColumnLoadY : ChartPlotterForLoad
	{
		/// <summary>
		/// The horizontal title spans two lines, the Col entry, a newline, then the L1 and 0
		/// entries joined together.
		/// </summary>
		public override void InitializeText(System.Resources.ResourceSet resourcesSet)
        {
            // ヘッダー部テキストの初期化
            this.HeaderText = resourcesSet.GetString("おもて面位置");

            // 柱に対する操作
            this.HorizontalAxisTitle = resourcesSet.GetString("Col")
                + "\n" + resourcesSet.GetString("L1")
                + resourcesSet.GetString("0");
            this.VerticalAxisTitle = resourcesSet.GetString("Xch"); ;

            this.direction = Direction.Y;
        }
	}
}
