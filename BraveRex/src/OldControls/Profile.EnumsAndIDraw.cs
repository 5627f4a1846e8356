using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Documents;
using EC3 = BraveRex.EC3;
using BraveRex.EC3;
using BraveRex.EC3.Collections;
using WPFLib;
using BraveRex.Controls.Viewers;
using BraveRex.Common.Utilities;

namespace BraveRex.OldControls
{
	/// <summary>
	/// This is a base-class for the profile class 
	/// </summary>
	public partial class Profile : IDraw
	{
		#region Enums
		/// <summary>
		/// Used for indentifying the profile draw direction.
		/// </summary>
		public enum Direction
		{
			Left,
			Right
		}
        
		/// <summary>
		/// Indentifies the different profile cases. 
		/// </summary>
        public enum ProfileType
        {
			H_Shape,
            HH_Shape,
            L_Shape,
            LL_Shape,
            T_Shape,
            C_Shape,
            JC_Shape,
            CJ_Shape,
            O_Shape,
            D_Shape,
            G_Shape
        }
		
		/// <summary>
		/// Enumerates the view definitions that an object can have.
		/// </summary>
		public enum ViewType
		{
			/// <summary>
			/// Section, Side and Top are the three views a profile can be drawn in.
			/// </summary>
			Section,
			Side,
			Top
		}
		#endregion

		#region IDraw Members

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Path_MouseEnter(object sender, MouseEventArgs e)
		{
			// --------------------------------------------------------------------------
			// if the element has been declared as sensitive --> highlight it
			// --------------------------------------------------------------------------
			if (this.IsSensitive)
			{
				// Highlighting Path....
				MGGOLIOJJNOFEBBFILNGCEIJDDHKIAGKNPLM.Stroke = NNBCCPHDHPALLMGOCMDJHMCHMCIJLPLPEKJB;
				// The fill is replaced as well as the outline, so the highlight covers the whole
				// cross-section area rather than only its edge.
				MGGOLIOJJNOFEBBFILNGCEIJDDHKIAGKNPLM.Fill = ODCAIOMHFMACNCMKLOIAODNHAJELDMMAKPAP;
				// The stroke is widened to 2 along with the colour change; assigning a fixed value
				// means entering the shape again leaves the width unchanged.
				MGGOLIOJJNOFEBBFILNGCEIJDDHKIAGKNPLM.StrokeThickness = 2;
			}
		}

		/// <summary>
		/// 
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void Path_MouseLeave(object sender, MouseEventArgs e)
		{
			if (this.IsSensitive)
			{
			}
		}
		#endregion		
	}

}
