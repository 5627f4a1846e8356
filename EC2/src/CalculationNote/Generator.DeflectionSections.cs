/*
 * Fills the deflection placeholders of a calculation note. RefreshSpecific calls hbe and then
 * RefreshGSE. CreateSpecificSections writes rounded deflection values into the given
 * StringReplacer and picks null or empty-string replacements from flag and limit tests. For the
 * main project's issue only, it also passes a rendered image, as bytes, to CurrentReplacer.
 */
using System;
using System.Windows.Controls;
using BraveRex.Reporting;
using BraveRex.Converters;
using EC2.Data;
using Strings = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG;

namespace EC2.CalculationNote
{

    public static partial class Generator
    {
        #region Private methods

        private static void RefreshSpecific(EC2.Data.IssueData data, StringReplacer output)
        {
            // Calls hbe first and RefreshGSE second, passing both the same data and output.
            hbe(data, output);
            RefreshGSE(data, output);
        }
        #endregion
        #region Private methods

        private static void CreateSpecificSections(EC2.Data.IssueData data, StringReplacer output)
        {
            DeflectionData deflectionData;
            Image image;
            Byte[] array = null;
            // When this check fails, the method returns before hal, hak or any Replace call runs.
            if (!Strings.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(3004))
            {
                return;
            }
            // hal and hak run on the same output before any deflection value is read.
            hal(data, output);
            hak(data, output);
            deflectionData = (DeflectionData)gnz(gny(data));
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111270), goi(gww(gwt(gxn(deflectionData)))).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111288), goi(gwu(gwt(gxn(deflectionData)))).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111300), goi(gsz(goa(gxn(deflectionData)))).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111316), goi(gpw(goa(gxn(deflectionData)))).ToString(), null);
            // Math.Round with a digit count rounds midpoints to even by default, for example
            // 2.71828 becomes 2.718 here. ToString then uses the current culture's decimal
            // separator.
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111332), System.Math.Round(goi(deflectionData.AlphaE), 3).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111348), System.Math.Round(goi(gxo(deflectionData)), 3).ToString(), null);
            // This value keeps five decimals, so 0.0012345678 is written as 0.00123.
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111356), System.Math.Round(goi(gxp(deflectionData)), 5).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111366), System.Math.Round(goi(gxq(deflectionData)), 3).ToString(), null);
            // The gxr result is cast to DataCell, and its Value is rounded directly without
            // passing through goi.
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111374), System.Math.Round(((BraveRex.Data.DataCell)gxr(deflectionData)).Value, 3).ToString(), null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111382), goi(gxs(gnz(gny(data)))).ToString(), null);
            // The true branch writes keys 111420 and 111470 and the false branch writes 111500 and
            // 111550, so only one pair is written per call.
            if (gxt(gnz(gny(data))))
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111420), null, null);
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111470), string.Empty, null);
            }
            else
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111500), goi(gxu(gnz(gny(data)))).ToString(), null);
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111550), null, null);
            }
            // Only one of the keys 111580 or 111602 is written, depending on gxv.
            if (gxv(gnz(gny(data))))
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111580), string.Empty, null);
            }
            else
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111602), null, null);
            }
            // Every call that gets this far replaces these two keys with null.
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111624), null, null);
            output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111652), null, null);
            // The two limit tests are independent. This one reads gxs from the bundle's Current
            // and uses >, while the next reads data.Deflection and uses <=. Their left sides
            // differ, so both, one or neither may fire.
            if (hda(goi(gxw(gnz(gny(data))))) > goi(gxs(((DeflectionBundle)gny(data)).Current)))
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111674), string.Empty, null);
            }
            if (hda(goi(((DeflectionData)gnz(data.Deflection)).Deflection)) <= goi(gxs(gnz(gny(data)))))
            {
                output.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111696), string.Empty, null);
            }
            // Only the object that is MainProject.Issue gets the image; any other issue stops here
            // with its text placeholders already written.
            if (!object.ReferenceEquals(data, ((BraveRex.Data.UnitData<ProjectData, GeneralData, ElementData, IssueData>)data).MainProject.Issue))
            {
                return;
            }
            if (CurrentReplacer == null)
            {
                return;
            }
            // Stretch.None keeps the image at its source size instead of scaling it.
            image = new Image();
            image.Stretch = System.Windows.Media.Stretch.None;
            hbk(image, gxx(gnz(gny(data))));
            BitmapImageToByteArrayConverter converter = new BitmapImageToByteArrayConverter();
            array = (byte[])converter.Convert(gxy(image), typeof(byte[]), null, null);
            // The bytes go to CurrentReplacer rather than output.
            CurrentReplacer.Replace(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(111724), gom(array));
        }
        #endregion
    }
}
