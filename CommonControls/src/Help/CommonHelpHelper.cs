/*
 * Opens a compiled help file in the Windows help viewer if the file exists, and silently does
 * nothing if it is missing or any step throws.
 */
using System;
using System.Runtime.CompilerServices;
using System.IO;
using System.Windows.Forms;

namespace CommonControls.Help
{
    public class CommonHelpHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowHelp(String chmFile)
        {
            Form form = null;

            try
            {
                if (File.Exists(chmFile))
                {
                    // A form that is never shown serves as the parent control that ShowHelp
                    // requires, and CreateControl gives it a window handle first.
                    form = new Form();
                    form.CreateControl();
                    System.Windows.Forms.Help.ShowHelp(form, "mk:@MSITStore:" + chmFile);
                }
            }
            catch
            {
                //Make sure we don't explode...
            }
        }
    }
}
