/*
 * Declares nested types for the partial class CallbackParser: a public enum with the members
 * egRTFPreview, egRTF and egPDF, and a private class that holds formatting values for one item.
 * Nothing here has behaviour of its own; the holder only stores values through plain properties.
 */
using System.IO.Packaging;
using System.Windows;
using System.Windows.Controls;
using MigraDocCore.DocumentObjectModel;


using BraveRex.Converters;
using BraveRex.Properties;
using BraveRex.Reporting;

namespace BraveRex.Reporting.rMigraDoc
{
	public partial class CallbackParser
	{
		#region Enumeration

		/// <summary>
		/// Public, so code outside CallbackParser can pass or compare these three members.
		/// </summary>
		public enum eGenerate
		{
			egRTFPreview,
			egRTF,
			egPDF,
		}
		
	#endregion

	#region Klassen

		/// <summary>
		/// Each property reads or writes its backing field directly, with no validation or
		/// defaults.
		/// </summary>
		private class FormatInfo
		{
			private string name;
			private string text;
			/// <summary>
			/// Nullable, so a value that was never set can be told apart from an explicit zero.
			/// </summary>
			private int? mergeRight;
			private float? width;
			private float? height;
			private float? fontSize;
			/// <summary>
			/// Fully qualified so the MigraDocCore Font type is meant, whatever the other imported
			/// namespaces contain.
			/// </summary>
			private MigraDocCore.DocumentObjectModel.Font font;

			public string Name
			{
				get { return name; }
			}

			public string Text
			{
				get { return text; }
				set { text = value; }
			}

			public int? MergeRight
			{
				get { return mergeRight; }
				set { mergeRight = value; }
			}

			public float? Width
			{
				get { return width; }
				set { width = value; }
			}

			public float? Height
			{
				get { return height; }
				set { height = value; }
			}

			public float? FontSize
			{
				get { return fontSize; }
				set { fontSize = value; }
			}

			public MigraDocCore.DocumentObjectModel.Font Font
			{
				get { return font; }
				set { font = value; }
			}
		}

		#endregion		// Klassen
	}
}
