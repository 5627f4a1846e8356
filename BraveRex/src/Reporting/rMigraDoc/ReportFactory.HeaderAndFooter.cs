/*
 * Rebuilds the report's header and footer from personalization data. Both bands are cleared,
 * recreated and given three columns. Each header or footer item goes into column 0, 1 or 2
 * according to its alignment, with strings added as text, dates converted to text and byte arrays
 * added as images. A second pass then sets each element's paragraph alignment from its column
 * index.
 */
using BraveRex.Converters;
using BraveRex.Data.Personalization;
using BraveRex.Reporting;
using System;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.Rendering;
using BraveRex.Data;
using System.Windows;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Media;

namespace BraveRex.Reporting.rMigraDoc
{
	public partial class ReportFactory : BraveRex.Reporting.ReportFactory, IEnumerable<StringReplacer>
	{
		/// <summary>
		/// Rebuilds the header and footer from the personalization items. Nothing is built when
		/// Personalization or mReporter is null, and any exception is
		/// shown in a message box instead of being thrown.
		/// </summary>
		protected override void GenerateHeaderAndFooter()
		{
			if (Personalization == null || mReporter == null) return;
			isArialInitialized = InitializeSystemFont("Arial");

			try
			{
				mReporter.Clear();
				mReporter.CreateHeader();
				mReporter.Header.Font = new Font("Arial", 12);
				mReporter.Header.BorderColor = new MigraDocCore.DocumentObjectModel.Color(128, 128, 128);
				mReporter.Header.BorderWidth = 1f;
				mReporter.CreateFooter();
				mReporter.Footer.Font = new Font("Arial", 12);
				mReporter.Footer.BorderColor = new MigraDocCore.DocumentObjectModel.Color(128, 128, 128);
				mReporter.Footer.BorderWidth = 1f;

				// Each band gets three columns, indexes 0 to 2, which the target[column] lookups
				// below rely on.
				mReporter.Header.CreateColumn();
				mReporter.Header.CreateColumn();
				mReporter.Header.CreateColumn();
				mReporter.Footer.CreateColumn();
				mReporter.Footer.CreateColumn();
				mReporter.Footer.CreateColumn();

				PersonalizationList all = Personalization.GetData();
				foreach (var kv in all.Values)
				{
					PersonalizationItem item = kv.Value;
					if (item.Placement == Location.None) continue;

					FooterOrHeader target = null;
					switch (item.Placement)
					{
						case Location.Header:
							target = mReporter.Header;
							break;
						case Location.Footer:
							target = mReporter.Footer;
							break;
					}
					// Placements other than Header or Footer leave target null, so those items are
					// skipped.
					if (target == null) continue;

					// Left and any unlisted alignment stay in column 0; for example, Middle maps
					// to 1 and Right to 2.
					int column = 0;
					if (item.Align == BraveRex.Data.Personalization.Alignment.Middle)
					{
						column = 1;
					}
					else if (item.Align == BraveRex.Data.Personalization.Alignment.Right)
					{
						column = 2;
					}

					if (item.ItemType == typeof(string))
					{
						string v = (string)item.Item;
						// A default ElementID value is replaced by ElementIDAutomatic, but only
						// when that value is not null.
						if (kv.Key == "ElementID" && kv.Value.IsDefault && ElementIDAutomatic != null)
						{
							v = ElementIDAutomatic;
						}
						target[column].AddText(kv.Key, v);
					}
					else if (item.ItemType == typeof(DateTime))
					{
						DateTimeToStringConverter converter = new DateTimeToStringConverter();
						converter.FormatString = "d";
						// The converter's result is cast to string, so it must return a string for
						// this to succeed.
						string v = (string)converter.Convert(item.Item, typeof(string), null, null);
						target[column].AddText(kv.Key, v);
					}
					else if (item.ItemType == typeof(byte[]))
					{
						byte[] data = (byte[])item.Item;
						// Every image item is stored under the single LogoName key. Empty arrays,
						// or a PutImage call that returns false, add nothing.
						if (data.Length > 0 && ImageStore.PutImage(BraveRex.Reporting.ReportFactory.LogoName, data))
						{
							target[column].AddImage(kv.Key, BraveRex.Reporting.ReportFactory.LogoName);
						}
					}
				}

				// Index r1 selects column r1, so indexes 0, 1 and 2 get Left, Center and Right,
				// matching the column mapping above. Any other index is left unchanged.
				foreach (FooterOrHeader header in new FooterOrHeader[] { mReporter.Header, mReporter.Footer })
				{
					int rows = header.Count;
					for (int r1 = 0; r1 < rows; r1++)
					{
						foreach (StemElement element in header[r1])
						{
							switch (r1)
							{
								case 0:
									element.HAlign = ParagraphAlignment.Left;
									break;
								case 1:
									element.HAlign = ParagraphAlignment.Center;
									break;
								case 2:
									element.HAlign = ParagraphAlignment.Right;
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, BraveRex.Properties.Resources.Error, MessageBoxButton.OK);
			}
		}
	}
}
