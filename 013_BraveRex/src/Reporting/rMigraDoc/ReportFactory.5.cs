using BraveRex.Converters;
using BraveRex.Data.Personalization;
using BraveRex.Reporting;
using System;
using MigraDoc.DocumentObjectModel;
using MigraDoc.Rendering;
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
		/// Personalization or CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD is null, and any exception is
		/// shown in a message box instead of being thrown.
		/// </summary>
		protected override void GenerateHeaderAndFooter()
		{
			if (Personalization == null || CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD == null) return;
			isArialInitialized = InitializeSystemFont(AssemblyResources.Arial);

			try
			{
				// Clearing first keeps a second call from adding three more columns to each band.
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.ClearHeaderAndFooter();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.CreateHeader();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.Font = new Font(AssemblyResources.Arial, 12);
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.BorderColor = new MigraDoc.DocumentObjectModel.Color(128, 128, 128);
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.BorderWidth = 1f;
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.CreateFooter();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.Font = new Font(AssemblyResources.Arial, 12);
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.BorderColor = new MigraDoc.DocumentObjectModel.Color(128, 128, 128);
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.BorderWidth = 1f;

				// Exactly three columns per band, because alignment maps to index 0, 1 or 2 and
				// target[column] relies on it.
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header.AddColumn();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer.AddColumn();

				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.HeaderHeight = Personalization.HeaderHeight;
				CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.FooterHeight = Personalization.FooterHeight;

				PersonalizationList all = (PersonalizationList)Personalization.Items;
				foreach (var kv in all.Values)
				{
					PersonalizationItem item = kv.Value;
					if (item.Location == Location.None) continue;

					FooterOrHeader target = null;
					switch (item.Location)
					{
						case Location.Header:
							target = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header;
							break;
						case Location.Footer:
							target = CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer;
							break;
					}
					// Locations other than Header or Footer leave target null and the item is
					// skipped.
					if (target == null) continue;

					// Any alignment other than Middle or Right, including Left, falls into column
					// 0.
					int column = 0;
					if (item.Alignment == BraveRex.Data.Personalization.Alignment.Middle)
					{
						column = 1;
					}
					else if (item.Alignment == BraveRex.Data.Personalization.Alignment.Right)
					{
						column = 2;
					}

					if (item.ItemType == typeof(string))
					{
						string v = (string)item.Value;
						// An automatic ElementID replaces the stored text only when
						// ElementIDAutomatic has a value.
						if (kv.Key == "ElementID" && kv.Value.IsAutomatic && ElementIDAutomatic != null)
						{
							v = ElementIDAutomatic;
						}
						target[column].SetValue(kv.Key, v);
					}
					else if (item.ItemType == typeof(DateTime))
					{
						DateTimeToStringConverter converter = new DateTimeToStringConverter();
						// "d" is the short date pattern of the converter's culture.
						converter.Format = "d";
						string v = (string)converter.Convert(item.Value, typeof(string), null, null);
						target[column].SetValue(kv.Key, v);
					}
					else if (item.ItemType == typeof(byte[]))
					{
						byte[] data = (byte[])item.Value;
						// Empty image data is skipped, and the image is placed only if SaveImage
						// reports success. Every image item is saved under the same LogoName.
						if (data.Length > 0 && SaveImage(BraveRex.Reporting.ReportFactory.LogoName, data))
						{
							target[column].SetImage(kv.Key, BraveRex.Reporting.ReportFactory.LogoName);
						}
					}
				}

				foreach (FooterOrHeader header in new FooterOrHeader[] { CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Header, CEDOBLCLJGIMALHJCLENKFBAMEOFGGMMKFKD.Footer })
				{
					// Column position decides alignment: 0 is left, 1 is centre, 2 is right.
					int rows = header.Count;
					for (int r1 = 0; r1 < rows; r1++)
					{
						foreach (StemElement element in header[r1])
						{
							switch (r1)
							{
								case 0:
									element.Alignment = ParagraphAlignment.Left;
									break;
								case 1:
									element.Alignment = ParagraphAlignment.Center;
									break;
								case 2:
									element.Alignment = ParagraphAlignment.Right;
									break;
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, AssemblyResources.ApplicationName, MessageBoxButton.OK);
			}
		}
	}
}
