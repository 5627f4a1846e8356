/*
 * Loads and activates the product license on the client, filling shared values in ProtStruct,
 * FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL and prodVal. Initialize resets that state, then either
 * reads the local protection file (mode 1) or asks the web service for license and per-module data
 * (mode 0). In mode 0, if the service call throws and reload is true, it falls back to the file.
 * ActivateProt asks the service for the license type, computes the computer code, requests
 * activation, and on success calls Initialize(0, false) and then FileProt(true). Both methods set
 * HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO to true while they work and set it back to false before a
 * normal return.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.ServiceModel;
using NorvaRo.Licensing;
using System.Management;
using System.Security.Cryptography;
using Microsoft.Win32;
using NorvaRo.Licensing.ProdValues;
using WCFServiceWebRole1;
using System.Runtime.CompilerServices;


namespace NorvaRo.Licensing
{
    #region proteciton

    #region Prot code

    public partial class ProtTools
    {

        #region Initialize prot

        /// <summary>
        /// Returns GLOBAL_INIT_OK. reload only matters when the mode 0 service call throws. A mode
        /// other than 0 or 1 matches no case, so b stays true and the result comes straight from
        /// setTimeProdProt.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Boolean Initialize(int mode, bool reload)
        {

            #region Protection logic

            // Starts true so that only an explicit failure in a branch turns the result false.
            bool b = true;

            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
            // Runs before either branch, so both the file path and the server path start from the
            // state it leaves.
            ResetProtState();

            switch (mode)
            {
                case 1:
                    {
                        b = FileProt(false);
                        break;
                    }
                case 0:
                    {
                        Cursor.Current = Cursors.WaitCursor;

                        try
                        {

                            // The same channel serves the license query and every module query,
                            // and is closed once after the last of them on the normal path.
                            IService1 wcf = (IService1)setC();
                            string uc_code, pr_code;

                            // getCodes is called again before each later service request, so every
                            // request carries freshly produced codes.
                            getCodes(out uc_code, out pr_code);

                            //get license informations
                            LogInfo.StartInfo("");
                            // The current COMP_CODE_VAL is sent here. It is recomputed below only
                            // after the protection type is known.
                            LicenseInfo li = (LicenseInfo)getLicInfo(wcf, NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, uc_code, getComputerCode(false), pr_code);


                            // Zero means success. Any other code is logged and shown, b becomes
                            // false, and the module loop is skipped.
                            if (li.ServerErrorsCode == 0)
                            {
                                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL = li.DateInfo;

                                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL = li.prod_ver_max;

                                //position at first module in system do not has information
                                if (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L == null)
                                {
                                    // Only runs when no year is stored yet; the first and last
                                    // dates are then both set to today. Parts are unpadded
                                    // integers, so the 5th of March gives day "5" and month "3".
                                    DateTime now = DateTime.Now;
                                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 = now.Year.ToString();
                                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 = now.Month.ToString();
                                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 = now.Day.ToString();
                                }

                                // The string match is exact and case-sensitive. Any value other
                                // than "Dongle", "Single", "NetworkActive" or "Float-Active",
                                // including null, gives PROT_TYP_ERROR.
                                switch (li.ProtType)
                                {
                                    case "Dongle":
                                    {
                                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_DONGLE;
                                        break;
                                    }
                                    case "Single":
                                    {
                                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_SINGLE;
                                        break;
                                    }
                                    default:
                                    {
                                        if (li.ProtType == "NetworkActive")
                                        {
                                            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE;
                                        }
                                        else if (li.ProtType == "Float-Active")
                                        {
                                            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE;
                                        }
                                        else { ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR; }
                                        break;
                                    }
                                }

                                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL = li.user_name;

                                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VIRTUAL_MACHINE = li.VirtualMachineProt;

                                // Index i pairs MOD_CODES[i] with MOD_CODE_VAL[i]. On the first
                                // module error the loop stops, so earlier modules keep their new
                                // flags and later ones keep what the reset left.
                                for (int i = 0; i < prodVal.MOD_NUM; i++)
                                {
                                    getCodes(out uc_code, out pr_code);

                                    //get module informations
                                    ModuleInfo mi = (ModuleInfo)getModInfo(wcf, NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE,
                                                                                              ProtStruct.USER_CODE_VAL,
                                                                                              prodVal.MOD_CODES[i],
                                                                                              ProtStruct.COMP_CODE_VAL,
                                                                                              uc_code,
                                                                                              getComputerCode(false),
                                                                                              pr_code);
                                    if (mi.ModuleInfoErrorsCode == 0)
                                    {
                                        // A module is enabled only when its status equals
                                        // MOD_ENABLED exactly.
                                        this.prodVal.MOD_CODE_VAL[i] = mi.status == MOD_ENABLED;

                                    }
                                    else
                                    {
                                        LogInfo.EndError(mi.ModuleInfoErrorsCode.ToString());
                                        showErrReport(mi.ModuleInfoErrorsCode, "");
                                        b = false;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                LogInfo.EndError(li.ServerErrorsCode.ToString());
                                showErrReport(li.ServerErrorsCode, "");
                                b = false;
                            }

                            ((IClientChannel)wcf).Close();

                            if (b)
                            {
                                LogInfo.EndOk();
                            }

                            // Recomputed with the dongle flag set only for dongle protection. This
                            // line also runs after a server error code, but not after an
                            // exception.
                            ProtStruct.COMP_CODE_VAL = getComputerCode((ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE));
                        }
                        catch (System.Exception ex)
                        {
                            // The exception text is logged and also passed into the error report
                            // shown to the user.
                            LogInfo.EndError(setExpt(ex));
                            showErrReport(ErrId.ERR_NoInternet, setExpt(ex), "Problem with connection to Web Service. Try again later.");
                            // With reload false a connection failure is final. ActivateProt uses
                            // false, so a failed reload there does not fall back to the file.
                            if (reload == true)
                            {
                                // online protection we need force data refresh to read data from web server
                                b = FileProt(false);
                            }
                            else
                            {
                                b = false;
                            }

                        }
                        break;
                    };
            }

            // Restores the cursor for every mode, including mode 1, which never set the wait
            // cursor.
            Cursor.Current = Cursors.Arrow;

            // mode is still 0 after a successful file fallback, so that path also gets today as
            // its last date. The first-date (_0) fields are left unchanged.
            if (b && mode == 0)
            {
                //get last date in case prot file is not correctly modified
                DateTime now = DateTime.Now;
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = now.Year.ToString();
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = now.Month.ToString();
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = now.Day.ToString();
            }

            #region fineily part

            // A failed load skips setTimeProdProt and stores false. Otherwise setTimeProdProt
            // decides the stored and returned result.
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.GLOBAL_INIT_OK = !b ? b : setTimeProdProt(FinalyOk: true);

            #endregion
            #endregion


            // Cleared only here, after GLOBAL_INIT_OK is set; an exception that escapes outside
            // the mode 0 try leaves it set.
            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;


            return FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.GLOBAL_INIT_OK;

        }

        #endregion

        #region Activate prot (activate on server and write on client)

        /// <summary>
        /// Returns 0 after a successful activation and 1 on every failure. Each exit path restores
        /// the cursor and clears the flag itself.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int ActivateProt()
        {

            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
            Cursor.Current = Cursors.WaitCursor;

            #region other part
            try
            {


                IService1 wcf = (IService1)setC();
                string uc_code, pr_code;
                getCodes(out uc_code, out pr_code);


                LogInfo.StartInfo("");
                // Queries the license type directly on the channel and sends the stored
                // COMP_CODE_VAL, not one computed for this call.
                LicenseTypInfo lic = wcf.GetLicenseType(NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, uc_code, getComputerCode(false), pr_code);

                switch (lic.LicenseInfoErrorsCode)
                {
                    case ErrorsCodes.NoErrors:

                        // An empty type string is treated as dongle protection. Otherwise
                        // PROD_PROTTYP_VAL keeps the value it already had, which then decides the
                        // argument to getComputerCode.
                        if (lic.ProtTypeTemp.ToString() == "")
                        {
                            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_DONGLE;
                        }

                        ProtStruct.COMP_CODE_VAL = getComputerCode((ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE));

                        // An empty code means no computer code could be produced, for example with
                        // no dongle present. The type is set to error and activation stops before
                        // any activation request.
                        if (ProtStruct.COMP_CODE_VAL == "")
                        {
                            ((IClientChannel)wcf).Close();
                            LogInfo.EndError(lic.LicenseInfoErrorsCode.ToString());
                            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                            showErrReport(ErrId.ERR_NoDongle, "", "Error with dongle or connection. Plugin Dongle? Try again later.");
                            Cursor.Current = Cursors.Arrow;
                            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                            return 1;
                        }

                        LogInfo.EndOk();

                        // Fresh codes are needed because the second service request carries its
                        // own pair.
                        getCodes(out uc_code, out pr_code);

                        LogInfo.StartInfo("");
                        // Sends the computer code just computed, so the server activates for this
                        // machine or dongle.
                        ErrorsCodes lr1 = wcf.GetActivateLicense(NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE,
                                                                                ProtStruct.USER_CODE_VAL,
                                                                                 ProtStruct.COMP_CODE_VAL,
                                                                                 uc_code,
                                                                                 getComputerCode(false),
                                                                                 pr_code);

                        ((IClientChannel)wcf).Close();

                        switch (lr1)
                        {
                            case ErrorsCodes.NoErrors:
                                LogInfo.EndOk();
                                // Reloads the license data from the server without file fallback;
                                // its return value is ignored. Initialize already clears the flag
                                // at its end, before FileProt(true) runs.
                                Initialize(0, false);
                                FileProt(true);
                                Cursor.Current = Cursors.Arrow;
                                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                                return 0;

                            default:
                                LogInfo.EndError(lr1.ToString());
                                showErrReport(lr1, "");
                                Cursor.Current = Cursors.Arrow;
                                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                                return 1;
                        }

                    // Any license-type error other than NoErrors closes the channel and reports
                    // the server's code.
                    default:

                        ((IClientChannel)wcf).Close();
                        LogInfo.EndError(lic.LicenseInfoErrorsCode.ToString());
                        showErrReport(lic.LicenseInfoErrorsCode, "");
                        Cursor.Current = Cursors.Arrow;
                        HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                        return 1;

                }

            }
            catch (System.Exception ex)
            {
                // Catches any exception from the service calls. This includes one that escapes the
                // re-initialization or FileProt, and reports it as a connection problem.
                LogInfo.EndError(setExpt(ex));
                Cursor.Current = Cursors.Arrow;
                showErrReport(ErrId.ERR_NoInternet, setExpt(ex), "Problem with connection to Web Service. Try again later.");
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                return 1;

            }
            #endregion
        }

        #endregion
    }

    #endregion

    #endregion
}
