/*
 * Sends license requests to a remote WCF service and applies each answer to the local protection
 * state held in ProtStruct and related fields. Every request method sets
 * HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO true, shows a busy cursor, obtains a proxy from getProxy,
 * reads the map and application paths and logs a progress message before calling one service
 * operation (TrialProt does this through RequestTrial). On Success the channel is closed, the log
 * flushed, the protection type changed, and the state persisted with FileProt and reloaded with
 * Initialize. A non-success code or any exception is logged and reported, and the method returns
 * 1; success returns 0, matching the status codes listed above the class.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using System.ServiceModel;
using System.ServiceModel.Channels;

using System.Net.NetworkInformation;
using System.Management;
using System.Security.Cryptography;

namespace NorvaRo.Licensing
{
  // returnprot status
  // 0 = ok
  // 1 = error
  public partial class ProtTools
  {
    /// <summary>
    /// Asks the service to release this computer's license through CleanLicense, identifying the
    /// machine by GetCompCode(false) rather than the disk number used by the other requests. Any
    /// exception, including one thrown by getProxy, is reported as ERR_NoInternet.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int ReturnProt()
    {
      WCFServiceWebRole1.ErrorsCodes ErrCode = 0;
      int RetVal = 0;

      HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
      SetCursor(BusyCursor());

      try
      {
        IService1 wcfClient = (IService1)getProxy();

        string mapPath, appPath;
        GetMapPath(out mapPath, out appPath);

        Report(LogInfo, StringPool.Strings.Get(1366));
        ErrCode = wcfClient.CleanLicense(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, mapPath, GetCompCode(false), appPath);

        if (ErrCode == WCFServiceWebRole1.ErrorsCodes.Success)
        {
          #region Return Allocation OK
          Close_Channel((IClientChannel)wcfClient);
          LogFlush(LogInfo);
          // After a successful release the license is marked floating inactive. Initialize runs
          // only when FileProt(1) returns true; otherwise FileProt(2) is called instead and no
          // reinitialisation happens.
          ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE;

          // Save the data
          if (FileProt(1))
            Initialize(1, false);
          else
            FileProt(2);

          SetCursor(DefaultCursor());
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 0;
          #endregion
        }
        else
        {
          #region Return Allocation Error
          ((IClientChannel)wcfClient).Close();
          LogWrite(LogInfo, ErrCode.ToString());
          Report(ErrCode, StringPool.Strings.Get(1394));
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 1;
          #endregion
        }
      }
      catch (Exception E)
      {
        LogWrite(LogInfo, ExceptionText(E));
        Report(ErrId.ERR_NoInternet, ExceptionText(E), StringPool.Strings.Get(1402));
        HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
        RetVal = 1;
      }
      return RetVal;
    }

    /// <summary>
    /// Deactivates the license on the service side, sending the disk number from GetDiskNum(false)
    /// as the machine identifier.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int StopProt()
    {
      WCFServiceWebRole1.ErrorsCodes ErrCode = 0;
      int RetVal = 0;

      HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
      SetCursor(BusyCursor());

      try
      {
        IService1 wcfClient = (IService1)getProxy();

        string mapPath, appPath;
        GetMapPath(out mapPath, out appPath);

        Report(LogInfo, StringPool.Strings.Get(1410));
        ErrCode = wcfClient.Deactivate(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, mapPath, (string)GetDiskNum(false), appPath);

        if (ErrCode == WCFServiceWebRole1.ErrorsCodes.Success)
        {
          #region Deactivate All
          Close_Channel((IClientChannel)wcfClient);
          LogFlush(LogInfo);
          // On success the protection type becomes PROT_TYP_ERROR and the user code is emptied
          // before FileProt(2) and Initialize, so the reloaded state no longer carries the old
          // user code.
          ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
          ProtStruct.USER_CODE_VAL = "";
          FileProt(2);
          Initialize(1, false);
          SetCursor(DefaultCursor());
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 0;
          #endregion
        }
        else
        {
          #region Deactivate Activation Error
          Close_Channel((IClientChannel)wcfClient);
          LogWrite(LogInfo, ErrCode.ToString());
          Report(ErrCode, StringPool.Strings.Get(1434));
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 1;
          #endregion
        }
      }
      catch (Exception E)
      {
        LogWrite(LogInfo, ExceptionText(E));
        // Exceptions here go through ErrorMessage, whereas ReturnProt and TrialProt use Report.
        ErrorMessage(ErrId.ERR_NoInternet, (string)ExceptionText(E), StringPool.Strings.Get(1442));
        HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
        RetVal = 1;
      }
      return RetVal;
    }

    /// <summary>
    /// Activates a floating license through the service's Activate operation. On success the type
    /// becomes PROT_TYP_FLOAT_ACTIVE and GLOBAL_INIT_OK is set before saving with FileProt(1) and
    /// reloading.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int BorrowProt()
    {
      WCFServiceWebRole1.ErrorsCodes ErrCode = 0;
      int RetVal = 0;

      HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
      SetCursor(BusyCursor());

      try
      {
        IService1 wcfClient = (IService1)getProxy();

        string mapPath, appPath;
        GetMapPath(out mapPath, out appPath);

        Report(LogInfo, StringPool.Strings.Get(1450));
        ErrCode = wcfClient.Activate(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, mapPath, (string)GetDiskNum(false), appPath);

        if (ErrCode == WCFServiceWebRole1.ErrorsCodes.Success)
        {
          #region BorrowEnd OK
          Close_Channel((IClientChannel)wcfClient);
          LogFlush(LogInfo);
          ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE;
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.GLOBAL_INIT_OK = true;
          FileProt(1);
          Initialize(1, false);
          SetCursor(DefaultCursor());
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 0;
          #endregion
        }
        else
        {
          #region Borrow Activation Error
          ((IClientChannel)wcfClient).Close();
          SetCursor(DefaultCursor());
          // ActivationAfterStopped is handled without a message to the user: local state is
          // cleared exactly as in StopProt's success path. Every other error code is reported. The
          // method still returns 1 in both cases.
          if (ErrCode == WCFServiceWebRole1.ErrorsCodes.ActivationAfterStopped)
          {
            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
            ProtStruct.USER_CODE_VAL = "";
            FileProt(2);
            Initialize(1, false);
          }
          else
          {
            Report(ErrCode, StringPool.Strings.Get(1470));
          }
          LogWrite(LogInfo, ErrCode.ToString());
          RetVal = 1;
          #endregion
        }
      }
      catch (Exception E)
      {
        LogWrite(LogInfo, ExceptionText(E));
        ErrorMessage(ErrId.ERR_NoInternet, (string)ExceptionText(E), StringPool.Strings.Get(1478));
        HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
        RetVal = 1;
      }
      return RetVal;
    }

    /// <summary>
    /// Recomputes the computer code without contacting the service, passing true to GetDiskNum only
    /// when the current protection type is PROT_TYP_DONGLE. Initialize(0, true) runs before
    /// FileProt(1), so the saved data reflects the new code; the method always returns 0.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int UpdateProt()
    {
      ProtStruct.COMP_CODE_VAL = (string)GetDiskNum(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
      Initialize(0, true);

      // Save the data
      FileProt(1);
      return 0;
    }

    /// <summary>
    /// Requests a trial license. The email argument is sent to the service, while emailOrg is what
    /// gets stored locally as USER_NAME_VAL.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int TrialProt(string email, string emailOrg)
    {
      string mapPath, appPath;
      WCFServiceWebRole1.ErrorsCodes ErrCode;
      DateTime startDate, expDate;
      int RetVal = 0;

      HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
      SetCursor(BusyCursor());

      try
      {
        IService1 wcfClient = (IService1)getProxy();
        string compCode = (string)GetDiskNum(false);

        GetMapPath(out mapPath, out appPath);
        Report(LogInfo, StringPool.Strings.Get(1486));
        // The same computer code is passed twice, in the two positions where the other requests
        // send COMP_CODE_VAL and the disk number.
        ErrCode = RequestTrial(wcfClient, ProdValues.ProtStructVProd.PROD_CODE, compCode, email, mapPath, compCode, appPath);

        if (ErrCode == WCFServiceWebRole1.ErrorsCodes.Success)
        {
          Close_Channel((IClientChannel)wcfClient);
          LogFlush(LogInfo);

          // Enables every module for the trial. This relies on MOD_CODE_VAL having at least
          // MOD_NUM entries; a shorter array would throw here and end in the catch block, even
          // though the service already granted the trial.
          for (int i = 0; i < prodVal.MOD_NUM; i++)
            prodVal.MOD_CODE_VAL[i] = true;

          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL = emailOrg;
          ProtStruct.USER_CODE_VAL = "";
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL = "";

          // The start date is written both to the _0 fields and the _L fields, so both triples
          // hold the same year, month and day as strings without zero padding.
          startDate = GetNow();
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 = startDate.Year.ToString();
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 = startDate.Month.ToString();
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 = startDate.Day.ToString();
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0;
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0;
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0;

          // AddDays handles month and year rollover; for example, with PROD_TRIAL_DAYS at 14, the
          // expiry is 14 calendar days after the start, even across a month end. The expiry is
          // stored as text formatted with the culture from GetCulture.
          expDate = startDate.AddDays(prodVal.PROD_TRIAL_DAYS);
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL = expDate.ToString((IFormatProvider)GetCulture(StringPool.Strings.Get(1518)));

          ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VIRTUAL_MACHINE = false;
          // The computer code is read again with GetDiskNum(false), the same call used for the
          // request, so the saved trial is tied to that identifier.
          ProtStruct.COMP_CODE_VAL = (string)GetDiskNum(false);
          FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.GLOBAL_INIT_OK = true;

          FileProt(1);
          Initialize(1, false);
          System.Windows.Forms.Cursor.Current = (System.Windows.Forms.Cursor)DefaultCursor();
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 0;
        }
        else
        {
          Close_Channel((IClientChannel)wcfClient);
          LogWrite(LogInfo, ErrCode.ToString());
          Report(ErrCode, StringPool.Strings.Get(1510));
          HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
          RetVal = 1;
        }
      }
      catch (Exception E)
      {
        LogWrite(LogInfo, ExceptionText(E));
        // Unlike the other methods, only E.Message is shown to the user, while the log still
        // receives the full ExceptionText.
        Report(ErrId.ERR_NoInternet, E.Message, StringPool.Strings.Get(1532));
        HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
        RetVal = 1;
      }
      return RetVal;
    }
  }
}
