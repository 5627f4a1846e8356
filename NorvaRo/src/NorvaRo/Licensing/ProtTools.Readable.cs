/*
 * Checks a product license against a remote WCF service and records whether it is valid.
 * GetService builds a client in tiers: a default client, then one routed through the system proxy
 * with the process's default credentials, then one using credentials read from application
 * settings, probing each with TestService. ValidateLicense2 calls GetService on each of up to
 * three attempts and asks the service to test the license. It stores the outcome in the static
 * licenseValid flag that IsLicenseValid reports, writing progress and failures to the shared
 * static LogInfo log.
 */
using System;
using System.Configuration;
using System.Net;
using System.ServiceModel;
using System.Text;
using System.Windows.Forms;
using NorvaRo.Licensing.ProdValues;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        private const uint ChecksumSeed = 512795906;
        private const byte FillByte = 255;
        public static LogService LogInfo;
        private static string serviceUrl = "http://services.vendor.example:10000/ServWCF/";
        private static byte[][] KeyTable;
        private static readonly byte[] sealedBytes;
        private static uint MajorVersion;
        private static uint MinorVersion;
        private static uint BuildVersion;
        private static uint DeviceHandle;
        private static uint[] TokenIds;
        private static byte[] SerialBuffer;
        private static string licenseKey;
        private byte attemptCount;
        private static System.Threading.Timer revalidationTimer;
        /// <summary>
        /// Set while ValidateLicense2 runs and cleared when it finishes, so a call made while
        /// another is in progress returns true at once instead of contacting the service again.
        /// </summary>
        private static bool LicenseVerified;
        /// <summary>
        /// Static, so every instance shares one result; the constructor resets it to true and
        /// ValidateLicense2 overwrites it.
        /// </summary>
        private static bool licenseValid;
        private ProtStruct protData;
        public ProtStructVProd prodVal;

        public ProtTools(ProtStruct pStr, ProtStructVProd pV)
        {
            protData = pStr;
            prodVal = pV;
            // Token count is 14 plus the module count; for example MOD_NUM 3 gives 17.
            protData.TOKENS_NUM = 14 + prodVal.MOD_NUM;
            licenseValid = true;

            // Each construction replaces the static log, so the instance made last supplies the
            // log used by every static method here.
            LogInfo = new LogService();
            LogInfo.DodajLinie("ProtTools: INIT");
            LogInfo.Flush();
        }

        protected static IService1 GetService()
        {
            IService1 res = null;

            string username, password, domain, cryptKey, logName;

            res = new Service1Client();
            // First tier: a client with its default configuration, which the probe closes if it
            // fails.
            if (TestService(StringTable.StringHelper.GetString(114), res, true))
                return res;

            // Second tier: route through the system proxy using the current user's default
            // credentials.
            res = GetServiceNew(CredentialCache.DefaultCredentials);
            if (TestService(StringTable.StringHelper.GetString(146), res, true))
                return res;

            // Third tier: explicit credentials from application settings; when key3 is set the
            // values are decoded with it first, and an empty domain is left as it is.
            username = ConfigurationManager.AppSettings["key0"];
            password = ConfigurationManager.AppSettings["key1"];
            domain = ConfigurationManager.AppSettings["key2"];
            cryptKey = ConfigurationManager.AppSettings["key3"];

            if (!string.IsNullOrEmpty(cryptKey))
            {
                username = VersionHashing.CredentialCodec.Decode(username, cryptKey, StringTable.StringHelper.GetString(344));
                password = VersionHashing.CredentialCodec.Decode(password, cryptKey, StringTable.StringHelper.GetString(380));
                if (!string.IsNullOrEmpty(domain))
                    domain = VersionHashing.CredentialCodec.Decode(domain, cryptKey, StringTable.StringHelper.GetString(416));
            }

            NetworkCredential Credential = new NetworkCredential(username, password, domain);
            res = new Service1Client(Credential);

            // The password is written as *** so it never reaches the log.
            logName = string.Format(StringTable.StringHelper.GetString(452), username, "***", domain);
            // canClose is false, so this client is returned even when the probe fails and the
            // error surfaces in the caller's own service call.
            TestService(logName, res, false);

            return res;
        }

        protected static IService1 GetServiceOld()
        {
            IService1 res;
            BasicHttpBinding binding = new BasicHttpBinding();
            EndpointAddress address = new EndpointAddress(serviceUrl);

            ChannelFactory<IService1> factory = new ChannelFactory<IService1>(binding, address);

            res = factory.CreateChannel();
            return res;
        }


        protected static IService1 GetServiceNew(ICredentials credentials)
        {
            ServicePoint sPoint;
            // Sets the process-wide default proxy, which affects every later WebRequest, not just
            // this channel.
            WebRequest.DefaultWebProxy = WebRequest.GetSystemWebProxy();
            WebRequest.DefaultWebProxy.Credentials = credentials;

            // Turns off the Expect: 100-continue handshake for this endpoint, so request bodies go
            // out without waiting for an interim reply.
            if ((sPoint = ServicePointManager.FindServicePoint(new Uri(serviceUrl), WebRequest.DefaultWebProxy)) != null)
                sPoint.Expect100Continue = false;

            // Create a binding using HTTP
            BasicHttpBinding binding = new BasicHttpBinding();
            // Makes the channel use the proxy configured above.
            binding.UseDefaultWebProxy = true;

            EndpointAddress endpointAddress = new EndpointAddress(serviceUrl);
            // Create a new ChannelFactory
            ChannelFactory<IService1> cf = new ChannelFactory<IService1>(binding, endpointAddress);

            // Create a channel
            IService1 client = cf.CreateChannel();
            return client;
        }

        /// <summary>
        /// Sends one test call to the service and treats any exception as failure; on failure it
        /// logs, closes the channel only when canClose is set, and returns false. The log is
        /// flushed only on success.
        /// </summary>
        protected static bool TestService(string logStartName, IService1 client, bool canClose)
        {
            // This line is outside the try, so a null LogInfo throws to the caller rather than
            // counting as a failed probe.
            LogInfo.DodajLinie(logStartName);
            try
            {
                client.TestService(StringTable.StringHelper.GetString(592),
                                   StringTable.StringHelper.GetString(598),
                                   StringTable.StringHelper.GetString(604)
                                   );
                LogInfo.Flush();
            }
            catch
            {
                LogInfo.DodajLinie("<! testService Failled !>");
                if (client != null)
                    if (canClose)
                        ((IClientChannel)client).CloseChannel();
                return false;
            }
            return true;

        }

        /// <summary>
        /// Matches the TimerCallback signature and only raises the IsTestWaked flag.
        /// </summary>
        private static void OnRevalidateTick(object state)
        {
            IsTestWaked = true;
        }

        internal static bool ValidateLicense2(bool showErrors)
        {
            string errors = "";
            LicenseStatus result;
            WCFServiceWebRole1.ErrorsCodes lastStatus;
            int tryNum;

            if (LicenseVerified)
                return true;

            // For any other protection type it returns false without changing licenseValid.
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
                return false;

            LicenseVerified = true;
            errors = "";
            result = LicenseStatus.Valid;
            lastStatus = WCFServiceWebRole1.ErrorsCodes.NoErrors;
            tryNum = 0;
            // A NoErrors reply ends the loop at once, while a rejection or an exception moves on
            // to the next attempt. The result reflects only the last attempt: for example, Invalid
            // followed by two connection failures ends as NoConnection.
            while (tryNum < 3)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    IService1 client = GetService();
                    string name, username;
                    GetSystemInfo(out name, out username);
                    LogInfo.DodajLinie("CreateChanel Proccess");
                    // Asks the service to check the product code, the user and company codes, the
                    // machine and user names and the demo flag.
                    var status = client.TestLicense((uint)NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE,
                                                    ProtStruct.USER_CODE_VAL,
                                                    ProtStruct.COMP_CODE_VAL,
                                                    name,
                                                    GetDemoFlag(false),
                                                    username
                                                    );

                    if (status != WCFServiceWebRole1.ErrorsCodes.NoErrors)
                    {
                        ((IClientChannel)client).CloseChannel();
                        lastStatus = status;
                        result = LicenseStatus.Invalid;
                        LogInfo.DodajLinie(status.ToString());
                    }
                    else
                    {
                        ((IClientChannel)client).CloseChannel();
                        LogInfo.Flush();
                        Cursor.Current = Cursors.Default;
                        result = LicenseStatus.Valid;
                        break;
                    }
                }
                catch (Exception Error)
                {
                    errors = Error.Message;
                    LogInfo.DodajLinie(errors);
                    result = LicenseStatus.NoConnection;
                }

                tryNum++;
            }

            // Only Invalid and NoConnection show an error, and only when showErrors is set.
            switch (result)
            {
                case LicenseStatus.Valid:
                    licenseValid = true;
                    break;
                case LicenseStatus.Invalid:
                    if (showErrors)
                        ShowError(lastStatus, StringTable.StringHelper.GetString(664));
                    licenseValid = false;
                    break;
                case LicenseStatus.NoConnection:
                    if (showErrors)
                        ShowError(ErrId.ERR_NoInternet, errors, StringTable.StringHelper.GetString(656));
                    licenseValid = false;
                    break;
            }

            // Clears the guard so a later call performs a fresh check.
            LicenseVerified = false;
            return licenseValid;
        }

        internal bool IsLicenseValid()
        {
            // Reads the static flag, so it reports the last result set through any instance.
            return licenseValid;
        }
    }
}
