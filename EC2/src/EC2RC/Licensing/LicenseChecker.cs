using System;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.IO;
using Graitec.Protection.Managed;
using System.Windows;

namespace EC2RC.Licensing
{
    /// <summary>
    /// The class that should be placed in your program that will make the protection verification. 
    /// </summary>
    internal static class LicenseChecker
    {
        /// <summary>
        /// Shared by every check in the process; built once by InitDemo and reset to null only by
        /// LaunchSolutionServer.
        /// </summary>
        static ProtectionInfo protectionInfo;

        #region DON'T MODIFY ANY CODE BELOW

        // The int value corresponding to the asr content must be set.
        private static readonly int AsrValue = 7000;

        /// <summary>
        /// Check the product license
        /// </summary>
        /// <param name="productTitle">the product's name</param>
        /// <param name="productId">the product's id</param>
        public static bool CheckLicense(string productTitle, string productId, bool checkOutOption = false, string locale = "en")
        {
            bool result = false;
            // The resolve handler is removed in the finally block even when the checkout throws,
            // so repeated checks never stack handlers on the AppDomain.
            try
            {
                //Adds the handling the load event for the assemblies
                AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(ResolveAssembly);

                // Only the first call creates the licensing wrapper; later calls reuse it, so a
                // changed title or locale has no effect until LaunchSolutionServer clears it.
                InitDemo(productTitle, locale);

                // The handler must still be attached here, because the licensing component can ask
                // to load GraitecInfoNative during the checkout.
                result = protectionInfo.CheckOut(productId, AsrValue, checkOutOption);
            }
            finally
            {
                //Remove assemblies assign when checkout is done.
                AppDomain.CurrentDomain.AssemblyResolve -= new ResolveEventHandler(ResolveAssembly);
            }
            // Exceptions from the checkout are not caught; they reach the caller after the handler
            // is removed.
            return result;
        }

        /// <summary>
        /// Launches the Solution Server and waits until it exits.
        /// </summary>
        public static void LaunchSolutionServer()
        {
            // Launch the "Solution Server.exe"
            Process.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFilesX86), @"Graitec\Licensing\SolutionServer\Solution Server.exe")).WaitForExit();

            // Dispose GraitecInfo instance.
            protectionInfo = null;
        }

        /// <summary>
        /// Loads the assembly "GraitecInfoNative.dll"
        /// </summary>
        private static Assembly ResolveAssembly(object sender, ResolveEventArgs args)
        {
            // Check whether the assembly is the "GraitecInfoNative.dll"
            string assemblyToLookFor = args.Name.Split(new[] { ',' }).FirstOrDefault();
            // Only GraitecInfoNative is handled; returning null for any other name leaves the
            // runtime's normal resolution failure in place.
            if (assemblyToLookFor == "GraitecInfoNative")
            {
                // Find your DLL in the Exe Path
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // Looked up next to the executing assembly, not in the working directory.
                string graitecInfoNativePath = Path.Combine(dir, "GraitecInfoNative.dll");
                if (File.Exists(graitecInfoNativePath))
                    return Assembly.LoadFrom(graitecInfoNativePath);
            }
            return null;
        }

        /// <summary>
        /// Initialises the demo of the checkout.
        /// </summary>
        private static void InitDemo(string productTitle, string locale = "en")
        {
            // Keeps the existing wrapper so the demo setup runs once per process until it is
            // cleared.
            if (protectionInfo != null)
                return;

            // Any locale other than "fr" or "en" keeps the enum's default value.
            LanguageCode language = default(LanguageCode);
            switch (locale)
            {
                case "fr":
                    language = LanguageCode.French;
                    break;
                case "en":
                    language = LanguageCode.English;
                    break;
            }
            protectionInfo = new ProtectionInfo(productTitle, language);
        }
        #endregion

        /// <summary>
        /// Wraps the licensing component used for the checkout.
        /// </summary>
        private class ProtectionInfo
        {
            private GraitecInfo graitecInfo;

            public ProtectionInfo(string productTitle, LanguageCode language)
            {
                if (graitecInfo != null)
                    return;

                graitecInfo = new GraitecInfo("<application-id>", productTitle);
                graitecInfo.SetSpecificInfo("<specific-info-key>", (int)language);
                string dir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                // The demo fallback looks for its ASR data in the folder of the executing
                // assembly.
                graitecInfo.SetDemoASRPath(dir);
            }

            public bool CheckOut(string productId, int asr, bool checkOutOption = false)
            {
                bool result = false;
                result = graitecInfo.CheckOut(productId, asr, checkOutOption);
                return result;
            }
        }
    }
}
