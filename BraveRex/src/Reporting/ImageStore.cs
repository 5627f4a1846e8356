/*
 * Keeps one process-wide table of named image byte arrays in static fields, so every instance
 * shares the same contents. Bytes arrive either from a file path or directly. PutImage(name, path)
 * reads the file and hands its bytes to PutImage(name, byteArray). That method decodes the bytes
 * through the converter, re-encodes them at 96 DPI when either axis is off by more than 0.5, and
 * stores the result under the name. Overloads without a name take one from NextName, which is a
 * fixed prefix plus a counter. Errors show a message box and are reported as false or null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using BraveRex.Converters;
using BraveRex.Properties;

namespace BraveRex.Reporting
{
    /// <summary>
    /// Instances hold no state of their own; both the indexer and enumeration read the static
    /// table.
    /// </summary>
    public class ImageStore : IEnumerable<Pair<string, byte[]>>
    {
        /// <summary>
        /// Holds the re-encoded bytes when the DPI was rewritten, and otherwise the bytes exactly
        /// as given.
        /// </summary>
        private static readonly Dictionary<string, byte[]> images;
        /// <summary>
        /// Starts at 0 and goes up by one on every read of NextName.
        /// </summary>
        private static int count;
        private static string nextName;

        static ImageStore()
        {
            count = 0;
            nextName = @"BraveRex.ImageStore.";
            images = new Dictionary<string, byte[]>();
        }

        public ImageStore()
        {
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public byte[] this[string name]
        {
            get
            {
                // An unknown name gives null instead of throwing.
                if (images.ContainsKey(name))
                {
                    return images[name];
                }
                else
                {
                    return null;
                }
            }
        }

        public static bool Contains(string name)
        {
            return images.ContainsKey(name);
        }

        /// <summary>
        /// Each read uses up a number: the first gives the prefix plus "0", the next the prefix
        /// plus "1". A number taken for a store that then fails is not reused.
        /// </summary>
        public static string NextName
        {
            get
            {
                string result = null;

                while (true)
                {
                    result = ImageStore.nextName + ImageStore.count;
                    ImageStore.count++;
                    break;
                }
                return result;
            }
        }

        /// <summary>
        /// Returns the generated name when the store succeeds, or null when it fails.
        /// </summary>
        public static string PutImage(byte[] byteArray)
        {
            string result = null;

            while (true)
            {
                string newName = ImageStore.NextName;
                if (!PutImage(newName, byteArray))
                {
                    result = null;
                    break;
                }
                else
                {
                    result = newName;
                }
                break;
            }
            return result;
        }

        public static bool PutImage(string name, byte[] byteArray)
        {
            bool result = false;

            try
            {
                BitmapImageToByteArrayConverter converter = new BitmapImageToByteArrayConverter();
                // A null result means the bytes could not be decoded into a picture, so nothing is
                // stored.
                BitmapSource image = (BitmapSource)converter.Convert(byteArray, typeof(BitmapSource), null, null);
                if (image == null)
                {
                    return false;
                }
                {
                    while (true)
                    {
                        // A picture at 96.4 by 96 DPI passes this check and keeps its original
                        // bytes, while one at 72 by 72 is rebuilt below.
                        if (Math.Abs(image.DpiX - 96d) <= 0.5
                            && Math.Abs(image.DpiY - 96d) <= 0.5)
                        {
                            break;
                        }
                        byte[] buf;
                        int w = image.PixelWidth;
                        int h = image.PixelHeight;
                        double dpi = 96d;
                        System.Windows.Media.PixelFormat format;
                        int stride;

                        while (true)
                        {
                            format = image.Format;
                            break;
                        }

                        while (true)
                        {
                            // Stride is whole bytes per row, rounded up so a partial byte counts
                            // as one. A 100-pixel-wide Bgra32 picture (32 bits) gives 100 *
                            // 4 = 400 bytes per row.
                            stride = (w * format.BitsPerPixel + 7) / 8;
                            buf = new byte[stride * h];
                            // Copies every row of raw pixels so they can be wrapped again with new
                            // DPI metadata.
                            image.CopyPixels(buf, stride, 0);
                            break;
                        }

                        while (true)
                        {
                            // Keeps the same pixels, size, format and palette and changes only the
                            // DPI to 96, so the size in device-independent units equals the pixel
                            // size.
                            image = BitmapSource.Create(w, h, dpi, dpi, format, image.Palette, buf, stride);
                            break;
                        }

                        while (true)
                        {
                            // The re-encoded bytes replace the caller's bytes and are what gets
                            // stored.
                            byteArray = (byte[])converter.ConvertBack(image, typeof(byte[]), null, null);
                            break;
                        }
                        break;
                    }
                }

                {
                    while (true)
                    {
                        // An existing name is overwritten, so storing under a name already in use
                        // replaces the earlier picture.
                        if (images.ContainsKey(name))
                        {
                            images[name] = byteArray;
                        }
                        else
                        {
                            images.Add(name, byteArray);
                        }
                        result = true;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from decoding, copying, encoding or storing lands here, and result
                // stays false.
                string message = Resources.Error + @"\r\n" + ex.Message;
                MessageBox.Show(message, Resources.ImageStoreError, MessageBoxButton.OK);
            }
            return result;
        }

        /// <summary>
        /// The name is taken before the file is checked, so a failed load still uses up a counter
        /// value.
        /// </summary>
        public static string PutImage(string path)
        {
            string result = null;
            bool succeeded = false;
            string name = ImageStore.NextName;
            succeeded = PutImage(name, path);
            if (succeeded)
            {
                result = name;
            }
            return result;
        }

        public static bool PutImage(string name, string path)
        {
            bool result = false;
            try
            {
                while (true)
                {
                    // A null or empty path, or a file that does not exist, returns false without
                    // showing a message.
                    if (!string.IsNullOrEmpty(path))
                    {
                        while (true)
                        {
                            if (File.Exists(path))
                            {
                                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                                {
                                    // The whole file is read into one buffer sized from the stream
                                    // length.
                                    int len = (int)stream.Length;
                                    byte[] byteArray = null;
                                    while (true)
                                    {
                                        byteArray = new byte[len];
                                        break;
                                    }

                                    while (true)
                                    {
                                        stream.Read(byteArray, 0, len);
                                        break;
                                    }

                                    while (true)
                                    {
                                        // The result of storing the bytes is what the method
                                        // reports.
                                        result = PutImage(name, byteArray);
                                        break;
                                    }

                                    while (true)
                                    {
                                        // The using block disposes the stream again afterwards,
                                        // which is harmless once it is closed.
                                        stream.Close();
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
            catch (Exception e)
            {
                string message = Resources.Error + @"\r\n" + e.Message;
                MessageBox.Show(message, Resources.ImageStoreError, MessageBoxButton.OK);
            }
            return result;
        }

        /// <summary>
        /// Yields one pair per key in the dictionary's key order, looking up the bytes for each
        /// key.
        /// </summary>
        public IEnumerator<Pair<string, byte[]>> GetEnumerator()
        {
            {
                ICollection keys = images.Keys;
                IEnumerator enumerator = keys.GetEnumerator();
                // The key enumerator is non-generic; the using disposes it when it implements
                // IDisposable, whether enumeration finishes or is abandoned.
                using (enumerator as IDisposable)
                {
                    while (enumerator.MoveNext())
                    {
                        string key = (string)enumerator.Current;
                        // Storing an image while this loop is running makes the next MoveNext
                        // throw an InvalidOperationException, because the dictionary was changed.
                        yield return new Pair<string, byte[]>(key, images[key]);
                    }
                }
            }
        }
    }
}
