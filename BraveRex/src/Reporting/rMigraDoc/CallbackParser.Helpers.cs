/*
 * Helpers for the callback parser: reading property values out of ';'-separated style strings,
 * working out the font in effect from the context stack, normalising and parsing number text, and
 * moving image bytes into and out of in-memory package URIs. Both font methods read contextStack
 * in enumeration order, so the first frame that sets a value wins, and fall back to baseSize and
 * sharedIndex. Bytes stored under a pack URI by one image method can be loaded back as a byte
 * array by the other.
 */
using System;
using System.IO;
using System.IO.Packaging;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Media.Imaging;
using BraveRex.Converters;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.Rendering;
using PdfSharpCore.Drawing;
using PdfSharpCore.Pdf;
using Document = MigraDocCore.DocumentObjectModel.Document;

namespace BraveRex.Reporting.rMigraDoc
{
    public partial class CallbackParser
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public float GetPositionOnPDFPage(bool ensureNewLine)
        {
            return 0.0f;
        }
        /// <summary>
        /// Returns the text after the first occurrence of `what` that starts a property, skipping one
        /// separator character after the key, up to the next ';' or the end of `source`. Returns
        /// null when `what` does not occur.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string FindStyle(string source, string what)
        {
            string style = null;

            int start = source.IndexOf(what);
            // A match counts only at index 0 or right after ';' or whitespace. For source
            // "font-size:12;size:3" and what "size", the hit at 5 (after '-') is skipped and the
            // one at 13 is taken. The value then starts at 13+4+1=18, giving "3".
            while (start > 0 && source[start - 1] != ';' && !char.IsWhiteSpace(source[start - 1]))
                start = source.IndexOf(what, start + 1);
            if (start != -1)
            {
                int end = source.IndexOf(';', start);
                int valueStart = start + what.Length + 1;
                if (end == -1)
                    style = source.Substring(valueStart, source.Length - valueStart);
                else
                    style = source.Substring(valueStart, end - valueStart);
            }

            return style;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        Font GetActiveFont()
        {
            Font newFont = null;

            // Each flag records that an earlier frame already fixed that attribute, so later
            // frames cannot override it.
            bool FontSizeFound = false, FontFamilyFound = false, FontHeightFound = false;
            int fontHeight = sharedIndex;
            float fontSize = baseSize;

            if (contextStack.Count > 0)
            {
                foreach (var frame in contextStack)
                {
                    if (frame.Font != null)
                    {
                        // A frame's complete Font is used as-is only when no earlier frame set any
                        // single attribute. Otherwise it just fills the attributes still missing,
                        // and the search stops there.
                        if ((FontHeightFound == false) && (FontSizeFound == false) && (FontFamilyFound == false))
                        {
                            newFont = frame.Font;
                            break;
                        }
                        if (FontHeightFound == false)
                        {
                            fontHeight = ReportFactory.FontStyle.GetStyle(frame.Font);
                            FontHeightFound = true;
                        }
                        if (FontSizeFound == false)
                        {
                            fontSize = (float)frame.Font.Size;
                            FontSizeFound = true;
                        }
                        break;
                    }

                    if ((frame.FontHeight != null) && (FontHeightFound == false))
                    {
                        fontHeight = (int)frame.FontHeight;
                        FontHeightFound = true;
                    }
                    if ((frame.FontSize != null) && (FontSizeFound == false))
                    {
                        fontSize = (float)frame.FontSize;
                        FontSizeFound = true;
                    }
                    if ((frame.FontFamilyName != null) && (FontFamilyFound == false))
                    {
                        FontFamilyFound = true;
                    }

                    if ((FontHeightFound == true) && (FontSizeFound == true) && (FontFamilyFound == true))
                    {
                        break;
                    }
                } // foreach (var frame in contextStack)

                // A font is fetched from the cache using the collected size and style, with
                // defaults for any attribute no frame set. For example, frame 1 with FontSize 14
                // followed by frame 2 with a Font of size 10 gives size 14 and frame 2's style.
                if (newFont == null)
                    newFont = ReportFactory.FontsCash.GetFont(fontSize, fontHeight, "Arial");
            }

            // Reached only when the context stack is empty.
            if (newFont == null)
                newFont = ReportFactory.FontsCash.GetFont(baseSize, sharedIndex, "Arial");

            return newFont;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        float GetActiveFontSize()
        {
            // Unlike GetActiveFont, the first frame having either a Font or a FontSize decides the
            // size outright.
            float font_size = baseSize;
            if (contextStack.Count > 0)
            {
                foreach (var frame in contextStack)
                {
                    if (frame.Font != null)
                    {
                        font_size = (float)frame.Font.Size;
                        break;
                    }
                    if (frame.FontSize != null)
                    {
                        font_size = (float)frame.FontSize;
                        break;
                    }
                }
            }
            return font_size;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReductionDecimalFormat(string input)
        {
            string text = input.Trim();

            // Text that already contains the current culture's decimal separator is returned
            // trimmed but otherwise unchanged.
            if (text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) != -1)
                return text;

            int position = 0;
            int count = 0;
            while (position < text.Length)
            {
                position = text.IndexOfAny(separators, position);
                position++;
                count++;
                if (position != count)
                    break;
            }

            if (position != count)
                text = text.Replace(text[count - 1], System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator[0]);

            return text;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static float StrToFloat(string input)
        {
            // Parsing uses the current culture. Any exception, including one from null or badly
            // formatted input, is shown in a message box and 0 is returned, so callers cannot tell
            // a failure from a real zero.
            var U = 0.0f;

            try
            {
                U = float.Parse(input);

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error", MessageBoxButton.OK);
            }

            return U;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Uri CreateMemoryResourceUri(byte[] in_memory_resource, int Size)
        {
            MemoryStream stream = new MemoryStream();
            // The package lives in a MemoryStream and is registered in PackageStore, so WPF can
            // resolve the returned pack URI without touching disk.
            Package package = Package.Open(stream, FileMode.Create, FileAccess.ReadWrite);

            // The shared counter gives each call its own package URI, since PackageStore rejects a
            // second package under a URI that is already registered.
            imageIndex++;

            Uri packageUri = new Uri("memory://" + ("file7777" + imageIndex));
            PackageStore.AddPackage(packageUri, package);

            Uri partUri = new Uri("/" + ("file99999" + imageIndex), UriKind.Relative);
            PackagePart part = package.CreatePart(partUri, "image/png");
            // Only the first Size bytes are written, and a Size larger than the array makes Write
            // throw.
            part.GetStream().Write(in_memory_resource, 0, Size);

            Uri uri = PackUriHelper.Create(packageUri, part.Uri);

            return uri;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte[] CreateMemoryResourceBytes(Uri uri)
        {
            byte[] result = null;
            // The image is loaded from the URI, for example one made by CreateMemoryResourceUri.
            // The converter then supplies the returned array.
            BitmapImage image = new BitmapImage(uri);

            if (image != null)
            {
                BitmapImageToByteArrayConverter converter = new BitmapImageToByteArrayConverter();
                result = (byte[])converter.Convert(image, typeof(byte[]), null, null);
            }

            return result;
        }
    }
}
