/*
 * Produces a hex digest of objects by XML-serializing them into one in-memory stream and hashing
 * its bytes with the given HashAlgorithm type. When a namespace string is given, each serialized
 * line containing it that has a line break on both sides is removed, along with its break, before
 * hashing. The object overloads serialize and cut, then call the stream overload. The cut edits
 * the stream's own byte array through the nested Buffer and then truncates the stream. The static
 * dump flags are shared by all callers and make the stream be written to numbered .xml files at up
 * to three points.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Runtime.Serialization;
using System.Text;
using System.Collections.Generic;

using BraveRex.Common;

namespace BraveRex.Serialize
{
    public static class HashCalculators
    {
        #region Debug Stuff
        /// <summary>
        /// True when any of the three dump flags is set.
        /// </summary>
        public static bool dumpNeeded
        {
            get
            {
                return dumpBeforeExclusion || dumpAfterExclusion || dumpAfterComputing;
            }
        }
        public static bool dumpBeforeExclusion = false;
        public static bool dumpAfterExclusion = false;
        public static bool dumpAfterComputing = false;
        #endregion

        /// <summary>
        /// Prepended to the namespace before searching; with its empty value the namespace text is
        /// searched as given.
        /// </summary>
        private static string namespacePrefix = "";

        #region General calcs
        /// <summary>
        /// Null or empty arrays give string.Empty; otherwise null entries are skipped, so {a, null,
        /// b} hashes like {a, b}, and an all-null array hashes an empty stream.
        /// </summary>
        public static string CalculateHash<T>(object[] objs, string exludeNamespace, string action)
            where T: HashAlgorithm, new()
        {
            if (objs == null || objs.Length == 0)
                return string.Empty;

            bool shouldExcludeNs = exludeNamespace != null && exludeNamespace.Length > 0;
            string hash;
            try {
                // Indexed like objs; slots for null objects stay null and are never read, since
                // both loops skip the same entries.
                XmlSerializer[] xs = new XmlSerializer[objs.Length];
                for (int i = 0; i < objs.Length; i++)
                {
                    var obj = objs[i];
                    if (obj == null)
                        continue;
                    xs[i] = new XmlSerializer(obj.GetType());
                }
                using (MemoryStream ms = new MemoryStream())
                {
                    for (int i = 0; i < objs.Length; i++)
                    {
                        var obj = objs[i];
                        if (obj == null)
                            continue;
                        // Each object's XML begins at the current length, which is recomputed
                        // because a cut may have shrunk the stream, so a cut only touches this
                        // object's segment. The seek matters because WriteStream leaves the
                        // position at 0; without it the next object would overwrite earlier
                        // output.
                        long start = ms.Length;
                        ms.Seek(start, SeekOrigin.Begin);
                        xs[i].Serialize(ms, obj);
                        if (shouldExcludeNs)
                        {
                            if (dumpBeforeExclusion)
                                WriteStream(ms, action);
                            CutExcludedNamespace(ms, exludeNamespace, start);
                            if (dumpAfterExclusion)
                                WriteStream(ms, action);
                        }
                    }
                    hash = CalculateHash<T>(ms);
                    if (dumpAfterComputing)
                        WriteStream(ms, action);
                }
            }
            catch (SerializationException ex)
            {
                // Failures are passed on to the caller rather than returned in place of a hash.
                throw;
            }
            catch (Exception ex) {
                throw;
            }
            return hash;
        }

        /// <summary>
        /// Same as the array form with one element, cutting from offset 0, except that a null obj
        /// is not skipped.
        /// </summary>
        public static string CalculateHash<T>(object obj, string exludeNamespace, string action)
            where T: HashAlgorithm, new()
        {
            bool shouldExcludeNs = exludeNamespace != null && exludeNamespace.Length > 0;
            string hash;
            try {
                // A null obj throws here, and the exception is passed on to the caller.
                XmlSerializer serializer = new XmlSerializer(obj.GetType());
                using (MemoryStream ms = new MemoryStream())
                {
                    serializer.Serialize(ms, obj);
                    if (shouldExcludeNs)
                    {
                        if (dumpBeforeExclusion)
                            WriteStream(ms, action);
                        CutExcludedNamespace(ms, exludeNamespace, 0);
                        if (dumpAfterExclusion)
                            WriteStream(ms, action);
                    }
                    hash = CalculateHash<T>(ms);
                    if (dumpAfterComputing)
                        WriteStream(ms, action);
                }
            }
            catch (SerializationException ex)
            {
                throw;
            }
            catch (Exception ex) {
                throw;
            }
            return hash;
        }

        /// <summary>
        /// Hashes the whole stream from offset 0 whatever its position, then restores the position.
        /// Each byte becomes two lowercase hex digits, e.g. 0x0A gives "0a", so a 32-byte digest
        /// yields 64 characters.
        /// </summary>
        public static string CalculateHash<T>(Stream stream)
            where T: HashAlgorithm, new()
        {
            try
            {
                long pos = stream.Position;
                stream.Seek(0, SeekOrigin.Begin);
                byte[] chksm;
                using (T algo = new T())
                {
                    chksm = algo.ComputeHash(stream);
                }
                stream.Seek(pos, SeekOrigin.Begin);
                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < chksm.Length; i++)
                {
                    sb.Append(chksm[i].ToString("x2"));
                }
                return sb.ToString();
            }
            catch (SerializationException ex)
            {
                // On any exception the message text is returned where the hash would be, so
                // callers get a string either way.
                return ex.Message;
            }
            catch (Exception ex) {
                return ex.Message;
            }
        }
        #endregion

        #region Excluding namespace
        /// <summary>
        /// Returns false for an empty namespace, an invalid segment or a segment not longer than
        /// the pattern, and true otherwise, even when nothing matched.
        /// </summary>
        public static bool CutExcludedNamespace(MemoryStream stream, string exludeNamespace, long startPos)
        {
            if (string.IsNullOrEmpty(exludeNamespace))
                return false;

            Buffer buf = new Buffer(stream, startPos);
            if (!buf.IsValid)
                return false;

            string nspace = namespacePrefix + exludeNamespace;
            if (buf.End - nspace.Length <= buf.Start)
                return false;

            // Holds (cut start, cut end) pairs in increasing order; they don't overlap because the
            // next search starts at the previous cut end.
            var stops = new List<long>();

            long ns_start = FindString(buf, nspace, buf.Start);
            while (ns_start >= 0)
            {
                long cut_start = ns_start;
                long cut_end = ns_start + nspace.Length;
                if (ExtendCutToElementBounds(buf, ref cut_start, ref cut_end))
                {
                    // cut whole line
                    ns_start = cut_end;
                    stops.Add(cut_start);
                    stops.Add(cut_end);
                }
                else
                {
                    // The match's line can't be cut, so the search skips past the match.
                    ns_start += nspace.Length;
                }
                ns_start = FindString(buf, nspace, ns_start);
            }

            long length = buf.End;
            // Compacts from the last pair back, so shifting the tail after a later cut never moves
            // bytes of earlier cuts and their offsets stay valid. Example: length 30, cut [10,
            // 20): bytes 20..29 move to 10..19 and length becomes 20.
            for (int p = stops.Count - 2; p >= 0; p -= 2)
            {
                long from = stops[p + 1];
                long to = stops[p];
                while (from < length)
                {
                    buf[to] = buf[from];
                    from++;
                    to++;
                }
                length = to;
            }
            // Drops the tail left duplicated by the shifts.
            stream.SetLength(length);
            return true;
        }
        /// <summary>
        /// Extends the cut to the whole line holding it, including the line break.
        /// Returns false if the line touches the start or the end of the buffer.
        /// </summary>
        public static bool ExtendCutToElementBounds(Buffer buffer, ref long cutStart, ref long cutEnd)
        {
            if (!buffer.IsValid || cutStart < buffer.Start || cutEnd > buffer.End)
                return false;
            while (cutStart > buffer.Start && buffer[cutStart] != '\r' && buffer[cutStart] != '\n')
            {
                cutStart--;
            }
            // The match sits on the segment's first line, which is never cut.
            if (cutStart == buffer.Start)
                return false;
            // Steps off the break so the cut begins at the line's first byte.
            cutStart++;
            while (cutEnd < buffer.End && buffer[cutEnd] != '\n' && buffer[cutEnd] != '\r')
            {
                cutEnd++;
            }
            // For a CRLF pair, moves onto the LF so both bytes are cut.
            if (cutEnd < buffer.End && buffer[cutEnd] == '\r' && buffer[cutEnd + 1] == '\n')
                cutEnd++;
            // The segment's last line, with no break after it, is never cut.
            if (cutEnd == buffer.End)
                return false;
            // Makes cutEnd exclusive. Example: line "ab\r\n" at 5..8 stops at the CR at 7, moves
            // to the LF at 8, then 9, so bytes 5..8 go.
            cutEnd++;
            return true;
        }
        /// <summary>
        /// Find byte pattern in stream. If found, the return value is start position of the pattern
        /// in the stream. If not found, the return value is -1.
        /// </summary>
        /// <param name="buffer">Memory stream</param>
        /// <param name="str">Pattern to find</param>
        /// <param name="startPos">Position in the stream to start seaching</param>
        public static long FindString(Buffer buffer, string str, long startPos)
        {
            // Each char is compared with one byte, so only single-byte characters can match; str
            // must be non-empty. The bound means a match must end at least one byte before End.
            long i = buffer.End - str.Length;
            long result = -1;
            for (long cmp = startPos; cmp < i; cmp++)
            {
                if (buffer[cmp] == str[0])
                {
                    // The first char already matched; the rest are compared from the last back to
                    // index 1, and reaching j == 0 means a full match.
                    int j = str.Length - 1;
                    while (j > 0 && buffer[cmp + j] == str[j])
                    {
                        j--;
                    }
                    if (j == 0)
                    {
                        result = cmp;
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Write the serialized stream to a file, laying in AppDataRoot. The file is named after the mask;
        /// if such a file exists already, a running number is appended to the name.
        /// </summary>
        public static void WriteStream(MemoryStream stream, string fileMask)
        {
            fileMask = fileMask ?? "serializer";

            string baseFileName = Workspace.GetDataFolder(Workspace.SubFolderType.AppDataRoot) + "\\" + fileMask;
            string fileName = baseFileName + ".xml";

            // Picks the first free name: mask.xml, then mask1.xml, mask2.xml and so on.
            for (int q = 1; File.Exists(fileName); q++)
            {
                fileName = baseFileName + q.ToString() + ".xml";
            }

            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            {
                // Leaves the position at 0, which the array CalculateHash undoes before each
                // object; ToArray copies the full content regardless of position.
                stream.Seek(0, SeekOrigin.Begin);
                byte[] buffer = stream.ToArray();
                fs.Write(buffer, 0, buffer.Length);
            }
        }
        #endregion

        /// <summary>
        /// A view over the stream's own byte array without copying, limited to [Start, End), where
        /// End is the stream length, not its capacity; writes through the indexer change the
        /// stream's content directly.
        /// </summary>
        public class Buffer
        {
            #region Vars
            private byte[] _buffer;
            private long _startPos;
            private long _length;
            #endregion

            #region Ctor
            public Buffer(MemoryStream stream, long startPos)
            {
                if (stream != null)
                {
                    _length = stream.Length;
                    _startPos = startPos;
                    // For an invalid range the array is never fetched and the indexer must not be
                    // used.
                    if (IsValid)
                        _buffer = stream.GetBuffer();
                }
            }
            #endregion
            #region Props
            public long Start { get { return _startPos; } }
            public long End { get { return _length; } }
            public byte this[long index]
            {
                get { return _buffer[index]; }
                set { _buffer[index] = value; }
            }
            public bool IsValid
            {
                get
                {
                    // A start equal to the length, an empty segment, counts as invalid.
                    return _startPos >= 0 && _startPos < _length;
                }
            }
            #endregion
        }
    }
}
