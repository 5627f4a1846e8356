/*
 * Sets up a load chart plotter for the Z direction: InitializeText reads the header and both axis
 * titles from the given resource set, then sets direction to Direction.Z.
 */
using System.Text;
using Microsoft.Research.DynamicDataDisplay;
using Microsoft.Research.DynamicDataDisplay.Charts;
using System.Windows;
using EC2.Chart.Base;

namespace EC2.Chart
{
	public class ChartPlotterForColumnLoadZ : ChartPlotterForLoad
	{
		public override void InitializeText(System.Resources.ResourceSet resourcesSet)
        {
            // ヘッダー部テキストの初期化
            this.HeaderText = resourcesSet.GetString("おもて面位置");

            // 柱に対する操作
            this.HorizontalAxisTitle = resourcesSet.GetString("Col")
                + "\n" + resourcesSet.GetString("L1")
                + resourcesSet.GetString("0");
            // Only this vertical title entry and the direction value differ from the Y-direction
            // plotter; header and horizontal title use the same keys.
            this.VerticalAxisTitle = resourcesSet.GetString("Ych");
            this.direction = Direction.Z;
        }        
	}
}
