/*
 * Thin forwarding wrappers for the licensing code in ProtTools. They cover IService1 licensing
 * calls, LogService entries, network-adapter and WMI lookups, web proxy settings, file, directory
 * and ACL operations, culture and date handling, localized error texts, dialogs and registry
 * reads. Most take and return object and cast each argument back to the concrete type at the call,
 * so a wrongly typed argument throws InvalidCastException inside the wrapper, and a null argument
 * passes the cast but fails wherever a member is then used. Apart from those on the two
 * constant-returning methods, every method carries NoInlining. Shared state is limited to
 * process-wide settings they touch, such as WebRequest.DefaultWebProxy and Cursor.Current.
 */
using System;
using System.Windows.Forms;
using System.Net;
using System.Net.NetworkInformation;
using System.Management;
using NorvaRo.Licensing.Interface;
using System.ServiceModel;
using WCFServiceWebRole1;
using Microsoft.Win32;
using System.IO;
using System.Globalization;
using System.Threading;
using System.Runtime.CompilerServices;


namespace NorvaRo.Licensing
{
    /// <summary>
    /// Tools for NorvaRo Licensing Initialization and Function
    /// </summary>
    public partial class ProtTools
    {
        /// <summary>
        /// Builds a ManagementObject from the path string looked up with key 3018 and hands it to
        /// eb. It then reads the property named by the string for key 3084 and returns that value's
        /// text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string GetManagementProperty()
        {
            ManagementObject managementObject = new ManagementObject(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3018));
            eb(managementObject);
            // A null property value makes ToString throw NullReferenceException instead of
            // yielding an empty string.
            return managementObject[OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3084)].ToString();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL()
        {
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }

        /// <summary>
        /// Opens a log entry on the given LogService with a string label; ch or eh closes it with a
        /// success or error outcome.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as)
        {
            ((LogService)l).Start((string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ch(object l)
        {
            ((LogService)l).EndOK();
        }

        /// <summary>
        /// Constant true, so a caller branching on this result always takes the same branch.
        /// </summary>
        internal static bool DHDDMPMBFOFEOFJJDLELKJNIFNHJPJLKDAFM()
        {
            return true;
        }

        /// <summary>
        /// Constant false, the counterpart of the method above.
        /// </summary>
        internal static bool HMDPOEFDIBJKGAIIKODAJBEOOKPIKBLDDPLL()
        {
            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object aw()
        {
            return GetServiceOld();
        }

        /// <summary>
        /// Hands a string and an IService1 channel to TestService and returns its bool. The
        /// canClose flag passes through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, bool canClose)
        {
            return TestService((string)l, (IService1)@as, canClose);
        }

        /// <summary>
        /// Returns the credentials of the current security context, in the form ci and ef accept.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ax()
        {
            return CredentialCache.DefaultCredentials;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ci(object l)
        {
            return GetServiceNew((ICredentials)l);
        }

        /// <summary>
        /// Gives the appSettings collection; ee reads one key from it and cj tests the result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ay()
        {
            return System.Configuration.ConfigurationManager.AppSettings;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ee(object l, object @as)
        {
            // NameValueCollection returns null for a missing key, so cj treats an absent setting
            // and an empty one alike: a missing key yields null and cj returns true.
            return ((System.Collections.Specialized.NameValueCollection)l)[(string)@as];
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool cj(object l)
        {
            return string.IsNullOrEmpty((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, object by)
        {
            return AIBHCKDCAPHNMJBDNLEPKOIABPHKMIBBEMDE.HFEEAKDGNHBPFNDFPNHIMIFPBDPBEKAHCLIJ.OELBDIFMKLDEIGFMCHABJKGKHMLLNPCBMPHB((string)l, (string)@as, (string)by);
        }

        /// <summary>
        /// Replaces the process-wide default proxy, which affects every later WebRequest and any
        /// binding that uses the default proxy (see fb).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ck(object l)
        {
            WebRequest.DefaultWebProxy = (IWebProxy)l;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object az()
        {
            // The returned proxy can be null, for example after ck stores null, and ef then throws
            // NullReferenceException.
            return WebRequest.DefaultWebProxy;
        }

        /// <summary>
        /// Sets the credentials the proxy presents, typically the value from ax.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ef(object l, object @as)
        {
            ((IWebProxy)l).Credentials = (ICredentials)@as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eg(object l, object @as)
        {
            // Returns the ServicePoint shared by requests to that Uri through that proxy, so the
            // setting made next applies to all of them.
            return ServicePointManager.FindServicePoint((Uri)l, (IWebProxy)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, bool @as)
        {
            ((ServicePoint)l).Expect100Continue = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void fb(object l, bool @as)
        {
            ((BasicHttpBinding)l).UseDefaultWebProxy = @as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, object by, object @do)
        {
            // Forwards three strings to IService1.TestService in the same order and returns its
            // integer result.
            return ((IService1)l).TestService((string)@as, (string)by, (string)@do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eh(object l, object @as)
        {
            ((LogService)l).EndError((string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void cl(object l)
        {
            ((ICommunicationObject)l).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(bool showError)
        {
            return CheckNetworkLicense(showError);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ba()
        {
            // WaitCursor is shown through cm during lengthy service calls; bf supplies the default
            // cursor that restores it.
            return (object)Cursors.WaitCursor;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void cm(object l)
        {
            // Sets the cursor for the application's current thread until another value is
            // assigned.
            Cursor.Current = (Cursor)l;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bb()
        {
            return GetService();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object fd(bool l)
        {
            return NOFLGEPKKAHMIPCNLJLOIHPANAGBHDIBAEIH(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            // Passes six strings straight through to UpdNetworkLicense; callers must supply them
            // in the order the service contract declares.
            return ((IService1)l).UpdNetworkLicense((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object cn(object l)
        {
            return ((Exception)l).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ErrId nr, object l, object @as)
        {
            ErrorMessage(nr, (string)l, (string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ErrorsCodes l, object @as)
        {
            // Forwards a service ErrorsCodes value and a string to
            // ECBJPNMNFPGDAOHPLMOGEGMCDOPLIBOHFHNK.
            ECBJPNMNFPGDAOHPLMOGEGMCDOPLIBOHFHNK(l, (string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ei(object l, object @as)
        {
            // String == compares contents ordinally and case-sensitively; two nulls compare equal,
            // and null against "" does not.
            return (string)l == (string)@as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ej(object l, object @as)
        {
            // A null operand concatenates as empty text: "AB" + null gives "AB".
            return (object)((string)l + (string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bc()
        {
            return IPGlobalProperties.GetIPGlobalProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bd()
        {
            // Returns a NetworkInterface array; co, cp, cq and cr each read one property of an
            // element from it.
            return NetworkInterface.GetAllNetworkInterfaces();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object co(object l)
        {
            return ((NetworkInterface)l).GetIPProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static NetworkInterfaceType cp(object l)
        {
            return ((NetworkInterface)l).NetworkInterfaceType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object cq(object l)
        {
            return ((NetworkInterface)l).Description;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool ek(object l, object @as)
        {
            // Contains is ordinal and case-sensitive, so "Virtual" is not found in "virtual
            // adapter"; a null search string throws ArgumentNullException.
            return ((string)l).Contains((string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object cr(object l)
        {
            return ((NetworkInterface)l).GetPhysicalAddress();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object be()
        {
            // Any exception from the WMI lookup in GetManagementProperty reaches the caller
            // unchanged.
            return GetManagementProperty();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool el(object l, object @as)
        {
            // Inverse of ei, with the same ordinal, null-aware comparison.
            return (string)l != (string)@as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes fe(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            // Passes six strings to RetNetworkLicense in declared order and returns the service's
            // ErrorsCodes.
            return ((IService1)l).RetNetworkLicense((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bf()
        {
            return (object)Cursors.Default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(Environment.SpecialFolder l)
        {
            // Resolves a special folder such as application data to a full path for the current
            // user.
            return Environment.GetFolderPath(l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object fc(object l, object @as, object by, object @do)
        {
            return (object)((string)l + (string)@as + (string)by + (string)@do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, FileMode @as)
        {
            // Returns an open FileStream; it stays open until the reader wrapping it is closed
            // with ct or disposed with dd.
            return File.Open((string)l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int cs(object l)
        {
            // Reads four bytes as a little-endian int and throws EndOfStreamException if fewer
            // remain.
            return ((BinaryReader)l).ReadInt32();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, int @as)
        {
            // Returns fewer bytes than asked at end of stream instead of throwing: asking for 16
            // with 10 left yields a 10-byte array.
            return ((BinaryReader)l).ReadBytes(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ct(object l)
        {
            ((BinaryReader)l).Close();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void cu(object l)
        {
            // Does not throw when the file is absent, but does throw when its directory is
            // missing.
            File.Delete((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object em(object l, object @as)
        {
            // Empty entries are kept: splitting "a,,b" on ',' gives three items, the middle one
            // empty.
            return ((string)l).Split((char[])@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int fj(object l, int @as)
        {
            // For a one-dimensional array the dimension argument must be 0; any other value throws
            // IndexOutOfRangeException.
            return ((Array)l).GetLength(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int cv(object l)
        {
            // Parses with the current culture; non-numeric text throws FormatException and values
            // beyond Int32 range, such as 2147483648, throw OverflowException.
            return int.Parse((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ez(object l, object @as, object by)
        {
            return (object)((string)l + (string)@as + (string)by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime bg()
        {
            // Local time, so results depend on the machine's time zone and clock.
            return DateTime.Now;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool cw(object l)
        {
            // Returns false rather than throwing for null, empty or malformed paths; cx behaves
            // the same for directories.
            return File.Exists((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool cx(object l)
        {
            return Directory.Exists((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object cy(object l)
        {
            // Creates every missing parent folder as well, and does nothing if the directory
            // already exists.
            return Directory.CreateDirectory((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object cz(object l)
        {
            // "C:\data\lic.bin" gives "C:\data"; a root path such as "C:\" gives null.
            return Path.GetDirectoryName((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object da(object l)
        {
            return ((DirectoryInfo)l).GetAccessControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void en(object l, object @as)
        {
            ((System.Security.AccessControl.FileSystemSecurity)l).AddAccessRule((System.Security.AccessControl.FileSystemAccessRule)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eo(object l, object @as)
        {
            ((DirectoryInfo)l).SetAccessControl((System.Security.AccessControl.DirectorySecurity)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object db(object l)
        {
            // Creates or truncates the file and returns an open FileStream that must be disposed
            // before the file is opened again.
            return File.Create((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dc(object l)
        {
            return ((FileInfo)l).GetAccessControl();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ep(object l, object @as)
        {
            ((System.Security.AccessControl.FileSystemSecurity)l).SetAccessRule((System.Security.AccessControl.FileSystemAccessRule)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void fk(object l, int @as)
        {
            ((BinaryWriter)l).Write(@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void eq(object l, object @as)
        {
            ((BinaryWriter)l).Write((byte[])@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void dd(object l)
        {
            ((IDisposable)l).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ff(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            // Returns the LicenseInfo as object; de, df, dg, dh and di read its fields.
            return ((IService1)l).GetLicenseInfo((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes de(object l)
        {
            return ((LicenseInfo)l).LicenseInfoErrorsCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object df(object l)
        {
            return ((LicenseInfo)l).time;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dg(object l)
        {
            return ((LicenseInfo)l).version;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dh(object l)
        {
            return ((LicenseInfo)l).license_type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool di(object l)
        {
            return ((LicenseInfo)l).virtual_machine;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, object by, object @do, object id, object @if, object @in, object @is)
        {
            // Takes seven strings, one more than the other IService1 wrappers, passed to
            // GetModuleStatus in declared order; dj reads the result's error code.
            return ((IService1)l).GetModuleStatus((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in, (string)@is);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes dj(object l)
        {
            return ((ModuleInfo)l).ModuleInfoErrorsCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes dk(object l)
        {
            return ((LicenseTypInfo)l).LicenseInfoErrorsCode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int dl(object l)
        {
            // Reads the numeric type field of a LicenseTypInfo; dk gives its error code.
            return ((LicenseTypInfo)l).type;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes fg(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            // Activate and StartTrial below share the same six-string shape and return the
            // service's ErrorsCodes directly.
            return ((IService1)l).Activate((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes fh(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            return ((IService1)l).StartTrial((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dm(object l)
        {
            // Maps a neutral name to a specific culture, for example "de" to "de-DE"; the instance
            // is writable, so es may change its date format.
            return CultureInfo.CreateSpecificCulture((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool dn(object l)
        {
            return string.IsNullOrWhiteSpace((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int er(object l, object @as)
        {
            // Culture-sensitive comparison returning negative, zero or positive; any string
            // compares greater than null.
            return ((string)l).CompareTo((string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dp(object l)
        {
            // Returns a cached read-only culture; calling es on its DateTimeFormat throws
            // InvalidOperationException.
            return CultureInfo.GetCultureInfo((string)l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bh()
        {
            // The invariant culture is also read-only, with the same restriction on es.
            return CultureInfo.InvariantCulture;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dq(object l)
        {
            return ((CultureInfo)l).DateTimeFormat;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dr(object l)
        {
            return ((System.Globalization.DateTimeFormatInfo)l).DateSeparator;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ds(object l)
        {
            return ((CultureInfo)l).Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void es(object l, object @as)
        {
            ((DateTimeFormatInfo)l).DateSeparator = (string)@as;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DateTime et(object l, object @as)
        {
            // Interprets day, month and separator order by the provider's format; unparsable text
            // throws FormatException.
            return DateTime.Parse((string)l, (IFormatProvider)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static ErrorsCodes fi(object l, object @as, object by, object @do, object id, object @if, object @in)
        {
            return ((IService1)l).GetNetworkLicense((string)@as, (string)by, (string)@do, (string)id, (string)@if, (string)@in);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bi()
        {
            return System.Text.Encoding.UTF8;
        }

        /// <summary>
        /// In UTF-8 a character such as "é" becomes two bytes, so byte counts can exceed string
        /// lengths.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object eu(object l, object @as)
        {
            return ((System.Text.Encoding)l).GetBytes((string)@as);
        }

        /// <summary>
        /// Decodes count bytes starting at index; a range past the array's end throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object l, object @as, int by, int @do)
        {
            return ((System.Text.Encoding)l).GetString((byte[])@as, by, @do);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bj()
        {
            // Caption text from ProtMessages, used as the title for ev message boxes; the similar
            // getters below supply the message bodies.
            return (object)ProtMessages.TXT_ERR_Header;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult dt(object l)
        {
            // Blocks until the form closes and returns how it was dismissed.
            return ((Form)l).ShowDialog();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bk()
        {
            return (object)ProtMessages.TXT_ERR_NoActiVationCodeFind;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bl()
        {
            return (object)ProtMessages.TXT_ERR_NoProductCodeFind;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bm()
        {
            return (object)ProtMessages.TXT_ERR_NoUserCodeFind;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bn()
        {
            return (object)ProtMessages.TXT_ERR_WrongLicenseType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bo()
        {
            return (object)ProtMessages.TXT_ERR_TrialAlreadyExist;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bp()
        {
            return (object)ProtMessages.TXT_ERR_NotAutorized;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bq()
        {
            return (object)ProtMessages.TXT_ERR_NoNetworkLic;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object br()
        {
            return (object)ProtMessages.TXT_ERR_UnknownError;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ev(object l, object @as)
        {
            // First argument is the message text, second the caption.
            return MessageBox.Show((string)l, (string)@as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bs()
        {
            return (object)ProtMessages.TXT_ERR_NoInternet;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bt()
        {
            return (object)ProtMessages.TXT_ERR_NoDongle;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bu()
        {
            return (object)ProtMessages.TXT_ERR_BadMail;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object fa(object l, object @as, object by)
        {
            // Returns null when the key does not exist, and the supplied default when the key
            // exists but the value does not.
            return Registry.GetValue((string)l, (string)@as, by);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ew(object l, object @as)
        {
            // Uses the object overload, so a null operand contributes empty text rather than
            // throwing.
            return (object)string.Concat(l, @as);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object du(object l)
        {
            // Null elements in the array are treated as empty strings.
            return (object)string.Concat((string[])l);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object bv()
        {
            return Thread.CurrentThread;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object dv(object l)
        {
            // Reads the UI culture of the thread passed in, normally the current thread from bv.
            return ((Thread)l).CurrentUICulture;
        }
    }
}
