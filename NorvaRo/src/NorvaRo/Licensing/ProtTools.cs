/*
 * Checks a network license by calling a WCF license service and keeps the outcome in static state
 * shared by all instances. The constructor sets up logging and resets the protection and module
 * values to an error state. CheckNetworkLicense gets a channel from GetService, sends the machine
 * IDs and product codes through WriteLicense2, and stores the verdict in m_bLicOk, which
 * IsNetworkOK reads. GetService tries up to three ways of reaching the server; each channel is
 * built by GetServiceOld or GetServiceNew and probed by TestService.
 */
using System;
using System.Text;
using System.Net;
using System.ServiceModel;
using System.Management;
using System.Configuration;
using System.Threading;
using NorvaRo.Licensing.Globals;
using System.Windows.Forms;

namespace NorvaRo.Licensing
{
  public partial class ProtTools
  {
    private const uint STR_GLOB_KEY_CHECK = 512795906u;

		private const byte PROD_GLOB_KEY_CHECK = 255;

    /// <summary>
    /// Endpoint for both channel builders; it must hold an absolute URI before GetService runs,
    /// because building a Uri from an empty string throws UriFormatException.
    /// </summary>
    static string LIC_SRV_ADDRESS = "";

    static byte[][] KEYS_LIST = {
                                   new byte[32],
                                   new byte[32]
                                 };
    private static readonly byte[] KEY_ENC;
    public static LogService LogInfo;
    static System.Threading.Timer timer;
    /// <summary>
    /// Re-entry guard: true while CheckNetworkLicense is inside its retry loop, so a nested call
    /// returns true at once.
    /// </summary>
    static bool m_bCheckingLic = false;
    /// <summary>
    /// Last license verdict, shared by all instances: set true by the constructor, overwritten by
    /// each completed CheckNetworkLicense, and read by IsNetworkOK.
    /// </summary>
    static bool m_bLicOk = false;
    /// <summary>
    /// Protection variables
    /// </summary>
    private ProtStruct protStrLoc;
    /// <summary>
    /// Product parameters - module data
    /// </summary>
    public ProdValues.ProtStructVProd prodVal;
    /// <summary>
    /// CONSTRUCTORS
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public ProtTools(ProtStruct pStr, ProdValues.ProtStructVProd pV)
    {
      // LogInfo is static, so each construction replaces the logger that every static method here
      // writes to; GetService and TestService call it without a null check.
      LogInfo = new LogService();
      LogInfo.Log(Logger.GetString(100));
      ReadConfigs();
      this.protStrLoc = pStr;
      this.prodVal = pV;
      // Token count is 14 plus the module count, e.g. MOD_NUM 3 gives 17.
      this.protStrLoc.TOKENS_NUM = 14 + this.prodVal.MOD_NUM;
      m_bLicOk = true;
      // prodVal must be assigned first because InitCorrect loops over MOD_NUM. InitCorrect sets
      // the protection type to error, so CheckNetworkLicense returns false until PROD_PROTTYP_VAL
      // is set to network-active.
      this.InitCorrect();
    }
    #region lic server

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected static IService1 GetService()
    {
      // First attempt uses a plain binding with no proxy credentials; TestService opens and then
      // closes it, and this client is returned if the probe passes.
      IService1 client = GetServiceOld();
      if (TestService(Logger.GetString(114), client, true))
      {
        return client;
      }

      // Second attempt routes through the system proxy with the logged-on user's credentials.
      client = GetServiceNew(CredentialCache.DefaultNetworkCredentials);
      if (TestService(Logger.GetString(146), client, true))
      {
        return client;
      }

      // Last attempt reads a user, password, domain and key from appSettings, using key names
      // fetched from Logger.
      string user = System.Configuration.ConfigurationManager.AppSettings[Logger.GetString(228)];
      string pwd = System.Configuration.ConfigurationManager.AppSettings[Logger.GetString(258)];
      string dom = System.Configuration.ConfigurationManager.AppSettings[Logger.GetString(288)];
      string key = System.Configuration.ConfigurationManager.AppSettings[Logger.GetString(314)];

      // Values are decrypted only when a key is configured; otherwise they are used as stored. An
      // empty domain is never decrypted.
      if (!string.IsNullOrEmpty(key))
      {
        user = Encrypter.Decrypt(user, key, Logger.GetString(344));
        pwd = Encrypter.Decrypt(pwd, key, Logger.GetString(380));
        if (!string.IsNullOrEmpty(dom))
        {
          dom = Encrypter.Decrypt(dom, key, Logger.GetString(416));
        }
      }

      client = GetServiceNew(new NetworkCredential(user, pwd, dom));
      // The log label shows a mask in place of the password.
      string testName = string.Format(Logger.GetString(452), user, "***", dom);
      // This client is returned whether or not the probe passes. With canClose false, it stays
      // open on success and is not aborted on failure.
      TestService(testName, client, false);

      return client;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected static IService1 GetServiceOld()
    {
      BasicHttpBinding binding = new BasicHttpBinding();
      EndpointAddress address = new EndpointAddress(LIC_SRV_ADDRESS);

      ChannelFactory<IService1> myChannelFactory = new ChannelFactory<IService1>(binding, address);

      // Create a channel
      IService1 client = myChannelFactory.CreateChannel();

      return client;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected static IService1 GetServiceNew(ICredentials credentials)
    {
      // Replaces the process-wide default proxy with the system proxy and attaches the given
      // credentials, so this affects every later WebRequest in the process, not only this channel.
      System.Net.WebRequest.DefaultWebProxy = System.Net.WebRequest.GetSystemWebProxy();
      System.Net.WebRequest.DefaultWebProxy.Credentials = credentials;
      ServicePoint srvPoint = System.Net.ServicePointManager.FindServicePoint(new Uri(LIC_SRV_ADDRESS), System.Net.WebRequest.DefaultWebProxy);
      if (srvPoint != null)
      {
        // Turns off the Expect: 100-continue handshake for this server's service point.
        srvPoint.Expect100Continue = false;
      }
      BasicHttpBinding binding = new BasicHttpBinding();
      EndpointAddress address = new EndpointAddress(LIC_SRV_ADDRESS);

      // The binding picks up WebRequest.DefaultWebProxy as set above, which is how the credentials
      // reach the proxy.
      binding.UseDefaultWebProxy = true;

      ChannelFactory<IService1> myChannelFactory = new ChannelFactory<IService1>(binding, address);

      // Create a channel
      IService1 client = myChannelFactory.CreateChannel();

      return client;
    }
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected static bool TestService(string logStartName, IService1 client, bool canClose)
    {
      LogInfo.Log(logStartName);
      try
      {
        // Opening the channel is the whole probe; no service operation is called.
        client.Open();
        LogInfo.Log(Logger.GetString(592));
        if (canClose)
        {
          ((IClientChannel)client).Close();
          LogInfo.Log(Logger.GetString(598));

        }
      }
      catch
      {
        // Any exception from Open or Close counts as failure. The channel is aborted only when the
        // caller allowed closing.
        LogInfo.Log(Logger.GetString(610));
        if (client != null)
        {
          if (canClose)
          {
            ((IClientChannel)client).Abort();
          }
        }
        return false;
      }
      return true;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private static void ExitThread(object l)
    {
      System.Environment.Exit(0);
    }
    #endregion

    /// <summary>
    /// Checks  if license is correct and returns it
    /// </summary>
    /// <param name="showError">Show error if false or not</param>
    /// <returns>Correctness</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static bool CheckNetworkLicense(bool showError)
    {
      // A nested call during a running check reports success without contacting the server.
      if (m_bCheckingLic)
      {
        return true;
      }
      // Non-network protection returns false without touching m_bLicOk or the guard.
      if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
      {
        return false;//license is not network
      }
      m_bCheckingLic = true;
      string s = "";
      IService1 client;
      LicCheckState checkState = LicCheckState.Ok;
      WCFServiceWebRole1.ErrorsCodes ColFuncRetVal = WCFServiceWebRole1.ErrorsCodes.NoErrors;

      // Up to three attempts, and success breaks out, so checkState reflects only the last
      // attempt. For example, if attempt one throws, attempt two returns an error code and attempt
      // three throws, the result is NoConnection while ColFuncRetVal still holds the code from
      // attempt two.
      int iCon = 0;
      while(iCon< 3)
      {
          System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
          try
          {
              client = GetService();
              string cpuId, sGuid;
              // The CPU id and GUID from GetSysIDsOfPC are sent along with the product, user and
              // company codes.
              GetSysIDsOfPC(out cpuId, out sGuid);
              LogInfo.Log(Logger.GetString(618));
              WCFServiceWebRole1.ErrorsCodes retVal = client.WriteLicense2(NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, cpuId, false, sGuid);
              ((IClientChannel)client).Close();
              if (retVal == WCFServiceWebRole1.ErrorsCodes.NoErrors)
              {
                  System.Windows.Forms.Cursor.Current = Cursors.Default;
                  checkState = LicCheckState.Ok;
                  break;
              }
              ColFuncRetVal = retVal;
              checkState = LicCheckState.ServerError;
              LogInfo.Log(retVal.ToString());
          }
          catch (Exception e)
          {
              s = e.ToString();
              LogInfo.Log(s);
              checkState = LicCheckState.NoConnection;
          }

          iCon++;
      }

      // Errors are shown only when showError is true, but each failure state clears the verdict.
      switch (checkState)
      {
          case LicCheckState.Ok:
              {
                  m_bLicOk = true;
                  break;
              }
          case LicCheckState.ServerError:
              {
                  if (showError == true)
                  {
                      ShowLicenseError(ColFuncRetVal, Logger.GetString(664));
                  }
                  m_bLicOk = false;
                  break;
              }
          case LicCheckState.NoConnection:
              {
                  if (showError == true)
                  {
                      ShowLicenseError(ErrId.ERR_NoInternet, s, Logger.GetString(656));
                  }
                  m_bLicOk = false;
                  break;
              }
      }

      // Clearing the guard lets the next call run a fresh check.
      m_bCheckingLic = false;
      return m_bLicOk;
    }
    /// <summary>
    /// Check network license
    /// </summary>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public bool IsNetworkOK()
    {
      // Returns the shared static verdict, so every instance sees the last result from any check.
      return m_bLicOk;
    }
    /// <summary>
    /// Init vars to error before check
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void InitCorrect()
    {
      // Resets this instance's protection flags and strings and the shared protection type. An
      // existing user code is kept, and only a null one becomes empty.
      protStrLoc.GLOBAL_INIT_OK = false;
      if (ProtStruct.USER_CODE_VAL == null)
      {
        ProtStruct.USER_CODE_VAL = "";
      }
      protStrLoc.USER_NAME_VAL = "";
      ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;

      protStrLoc.DATE_IS_OK =
      protStrLoc.DATE_REV =
      protStrLoc.VERSION_IS_OK =
      protStrLoc.WRITE_INCORRECT = false;
      protStrLoc.PROD_DATE_VAL = "";
      protStrLoc.PROD_VER_MAX_VAL = "";

      // Clears each module flag; MOD_CODE_VAL must have at least MOD_NUM entries.
      for (int i = 0; i < prodVal.MOD_NUM; i++)
      {
        prodVal.MOD_CODE_VAL[i] = false;
      }
    }
  }
}
