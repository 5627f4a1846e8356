using System;
using System.Windows;
using System.IO;
using System.Text;

namespace BraveRex
{
    public partial class LogWriter
    {
        static string FullFileName = null;
        static readonly string FILE_NAME = null;
        static UnicodeEncoding Encoder;

        /// <summary>
        /// Whether Write and WriteLine append to the log file; off until the application turns it on.
        /// </summary>
        public static bool LogIsOn { get; set; }

        static LogWriter()
        {

            FILE_NAME = @"BlowupLog.txt";
            Encoder = new UnicodeEncoding();
        }

        /// <summary>
        /// Write text to log file 
        /// </summary>
        /// <param name="text">text to be logged</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteLine(string text)
        {
            // When logging is off, no path is resolved and no file is touched.
            if (!LogIsOn)
            { return; }
            // The path is resolved once and cached, so later calls reuse it.
            if (FullFileName == null)
                FullFileName = Path.Combine(Workspace.GetDataFolder(Workspace.SubFolderType.AppDataRoot), FILE_NAME);
            if (FullFileName == null)
                return;
            try
            {
                // OpenOrCreate creates the file on first use; the Seek to the end is what makes
                // this an append, since without it the new text would overwrite the file from
                // offset 0.
                FileStream fileStream = new FileStream(FullFileName, FileMode.OpenOrCreate, FileAccess.Write);
                 // end log with new text
                fileStream.Seek(0, SeekOrigin.End);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                streamWriter.WriteLine(text);
                // Closing the writer flushes the text and also closes the underlying FileStream.
                streamWriter.Close();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Write text with date time to log file 
        /// </summary>
        /// <param name="text">text to be logged</param>
        /// <param name="withDateTime">true - if log text with timestamp</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void WriteLine(string text, bool withDateTime)
        {
            string withTextToLog;
            // The timestamp is local time in the current culture's default format, followed by a
            // colon and two spaces, e.g. "text" becomes "<date time>:  text".
            withTextToLog = withDateTime ? DateTime.Now.ToString() + @":  " + text : text;
                        WriteLine(withTextToLog);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(string text)
        {
            if (!LogIsOn)
            { return; }
            if (FullFileName == null)
                FullFileName =
                    Path.Combine(Workspace.GetDataFolder(Workspace.SubFolderType.AppDataRoot), FILE_NAME);
            if (FullFileName == null)
                return;

            try
            {
                FileStream fileStream = new FileStream(FullFileName, FileMode.OpenOrCreate, FileAccess.Write);
                // end log with new text
                fileStream.Seek(0, SeekOrigin.End);
                StreamWriter streamWriter = new StreamWriter(fileStream);
                // No line break is added, so consecutive Write calls run together on one line
                // until a WriteLine ends it.
                streamWriter.Write(text);
                streamWriter.Close();
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Write text with date time to log file 
        /// </summary>
        /// <param name="text">text to be logged</param>
        /// <param name="withDateTime">true - if log text with timestamp</param>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void Write(string text, bool withDateTime)
        {
            string withTextToLog;
            withTextToLog = withDateTime ? DateTime.Now.ToString() + @":  " + text : text;
                        Write(withTextToLog);
        }
    }
}
