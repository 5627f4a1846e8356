/*
 * Warning 1591, which flags public members without XML documentation comments, is turned off for
 * this file.
 */
#pragma warning disable 1591

using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.IO;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using System.Collections.Generic;
using System.Windows;

namespace BraveRex.Reporting.rMigraDoc
{
	public partial class CallbackParser
	{
		#region PropertiesField
		private ReportFactory rFactory;
		private Reporter useReporter;
		private Stack<StringReplacer> rReplacers;
		private eGenerate generate;
		private bool modeGenerateNumber;
		/// <summary>
		/// These three static readonly fields can be assigned only in a static initializer or
		/// static constructor, and each value is shared by every instance.
		/// </summary>
		public static readonly string StaticImage;
		public static readonly double scaleImage;
		private static readonly char CharPoint;

		private Reporter currentReport;
		/// <summary>
		/// Setting null disposes the held report and clears the field, and does nothing if none is
		/// held; a non-null value is stored without disposing any report held before.
		/// </summary>
		public Reporter currentReportSimple {
			get { return currentReport; }
			set {
				if (value == null) {
					if (currentReport != null) {
						currentReport.Dispose();
						currentReport = null;
					}
				}
				else {
					currentReport = value;
				}
			}
		}

		private List<string> images;
		private Stack<ParseContext> contextStack;
		/// <summary>
		/// Static, so this counter and imageIndex are shared by all parser instances rather than
		/// kept per instance.
		/// </summary>
		private static int sharedIndex;
		private static float baseSize;
		private bool flagFirst;
		private bool flagSecond;
		private bool flagThird;
		private float currentFontSize;
		private Stack<bool> boolStackFirst;
		private Stack<int> intStack;
		private Stack<string> stringStack;
		private Stack<bool> boolStackSecond;
		private bool flagFourth;
		private bool flagFifth;
		private Paragraph currentParagraph;
		private Paragraph previousParagraph;
		private Table currentTable;
		private Table parentTable;
		private float tableWidth;
		private char[] separators;
		private int rowIndex;
		private int columnIndex;
		private List<Cell> cellsFirst;
		private List<Cell> cellsSecond;
		private bool tableFlagFirst;
		private bool tableFlagSecond;
		private bool tableFlagThird;
		private bool tableFlagFourth;
		private Cell currentCell;
		private Cell previousCell;
		private Row currentRow;
		private Row previousRow;
		private List<float> columnWidths;
		private bool imageFlagFirst;
		private bool imageFlagSecond;
		private bool imageFlagThird;
		private double imageScale;
		private string currentText;
		private char[] trimChars;
		private static int imageIndex;

		private string template;
		/// <summary>
		/// A plain pass-through to template with no validation.
		/// </summary>
		public string pathToTemplate {
			get { return template; }
			set { template = value; }
		}

		/// <summary>
		/// Returns the list reference itself, so callers see and can change the parser's own list.
		/// </summary>
		public List<string> Images { get { return images; } }
		#endregion

	}
}
