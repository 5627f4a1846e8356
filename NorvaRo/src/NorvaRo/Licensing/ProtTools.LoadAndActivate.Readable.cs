/*
 * Checks and reserves product licenses through a WCF license service, and stores the answers in
 * the shared protection state (protData, ProtStruct, prodVal) that later local validation reads.
 * CheckLicense either loads license and per-module data from the server (mode 0) or relies on
 * ValidateLicense (mode 1), then lets ValidateLicense(true) set GLOBAL_INIT_OK. AcquireLicense
 * asks the server for the license type, works out the computer code, starts a license on the
 * server and, on success, calls CheckLicense(0, false) to reload the data. Both methods raise
 * LicenseVerified and show the wait cursor while working, and restore them on their return paths.
 */
using System;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.Windows.Forms;
using WCFServiceWebRole1;

namespace NorvaRo.Licensing {
    public partial class ProtTools {

        // Checks the license on the server (mode 0) or through the local check (mode 1)
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal bool CheckLicense(int mode, bool useFallback) {
            // Every failed step sets ok to false. A mode other than 0 or 1 matches no case, so ok
            // stays true and only the final ValidateLicense(true) decides the result.
            bool ok = true;
            // Stays raised for the whole check and is cleared just before returning.
            LicenseVerified = true;
            ValidateProtection();
            switch (mode) {
                case 0:
                    // The wait cursor is reset after the switch, whichever mode ran.
                    Cursor.Current = Cursors.WaitCursor;
                    try {
                        IService1 service = GetService();
                        string typSrv, lic;
                        // The typSrv and lic values go with each server call, and they are fetched
                        // again before every module request.
                        GetSystemInfo(out typSrv, out lic);
                        LogInfo.Start(StringTable.StringHelper.GetString(1186));
                        LicenseInfo licInfo = service.GetLicenseInfo(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, typSrv, GetMacAddress(false), lic);
                        // On a server error the returned data is not stored, but the channel is
                        // still closed below.
                        if (licInfo.LicenseInfoErrorsCode != ErrorsCodes.OK) {
                            LogInfo.EndError(licInfo.LicenseInfoErrorsCode.ToString());
                            ShowError(licInfo.LicenseInfoErrorsCode, StringTable.StringHelper.GetString(1256));
                            ok = false;
                        }
                        else {
                            // Keeps the server's expiry date and highest allowed version.
                            protData.PROD_DATE_VAL = licInfo.expDate;
                            protData.PROD_VER_MAX_VAL = licInfo.prod_version;
                            // A null last-check year marks the first successful check, so today's
                            // date seeds both the _0 and _L fields. Later checks leave the _0
                            // fields alone, and only the block after the switch moves the _L
                            // fields forward.
                            if (protData.PROD_DAT_YEAR_L == null) {
                                DateTime now = DateTime.Now;
                                protData.PROD_DAT_YEAR_0 = protData.PROD_DAT_YEAR_L = now.Year.ToString();
                                protData.PROD_DAT_MONTH_0 = protData.PROD_DAT_MONTH_L = now.Month.ToString();
                                protData.PROD_DAT_DAY_0 = protData.PROD_DAT_DAY_L = now.Day.ToString();
                            }
                            // The type string is compared with four string table entries. A null
                            // or unmatched value gives PROT_TYP_ERROR and ok false, but the user
                            // name and module data are still fetched.
                            string licenseType = licInfo.LicenseType;
                            if (licenseType == null) {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                                ok = false;
                            }
                            else if (licenseType == StringTable.StringHelper.GetString(1218)) {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_SINGLE;
                            }
                            else if (licenseType == StringTable.StringHelper.GetString(1224)) {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE;
                            }
                            else if (licenseType == StringTable.StringHelper.GetString(1230)) {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_DONGLE;
                            }
                            else if (licenseType == StringTable.StringHelper.GetString(1236)) {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE;
                            }
                            else {
                                ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                                ok = false;
                            }
                            protData.USER_NAME_VAL = licInfo.user;
                            protData.PROD_VIRTUAL_MACHINE = licInfo.virtual_machine;
                            // Modules are queried in index order up to MOD_NUM. The first error
                            // stops the loop and leaves the later MOD_CODE_VAL entries as they
                            // were.
                            for (int i = 0; i < prodVal.MOD_NUM; i++) {
                                GetSystemInfo(out typSrv, out lic);
                                ModuleInfo modInfo = service.GetModuleInfo(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, prodVal.MOD_CODES[i], ProtStruct.COMP_CODE_VAL, typSrv, GetMacAddress(false), lic);
                                if (modInfo.LicenseInfoErrorsCode != ErrorsCodes.OK) {
                                    LogInfo.EndError(licInfo.LicenseInfoErrorsCode.ToString());
                                    ShowError(modInfo.LicenseInfoErrorsCode, StringTable.StringHelper.GetString(1248));
                                    ok = false;
                                    break;
                                }
                                // A module counts as enabled only when its status equals string
                                // table entry 1242.
                                prodVal.MOD_CODE_VAL[i] = modInfo.status == StringTable.StringHelper.GetString(1242);
                            }
                        }
                        ((IClientChannel)service).Close();
                        if (ok)
                            LogInfo.EndOK();
                        // Runs even when ok is false, refreshing the computer code. When the type
                        // resolved to dongle it passes true.
                        ProtStruct.COMP_CODE_VAL = GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
                    }
                    catch (Exception ex) {
                        LogInfo.EndError(ex.Message);
                        ShowError(ErrId.ERR_NoInternet, ex.Message, StringTable.StringHelper.GetString(1264));
                        // Any exception from creating the service or from a call lands here. With
                        // useFallback the local check ValidateLicense(0, 0) decides, as in mode 1;
                        // otherwise the check fails.
                        ok = useFallback ? ValidateLicense(0, 0) : false;
                    }
                    break;
                case 1:
                    ok = ValidateLicense(0, 0);
                    break;
            }
            Cursor.Current = Cursors.Default;
            // The last-check date moves forward only after a successful server check; mode 1 never
            // changes it.
            if (ok && mode == 0) {
                DateTime now = DateTime.Now;
                protData.PROD_DAT_YEAR_L = now.Year.ToString();
                protData.PROD_DAT_MONTH_L = now.Month.ToString();
                protData.PROD_DAT_DAY_L = now.Day.ToString();
            }
            // When ok is already false, ValidateLicense(true) is skipped. The stored flag is also
            // the return value.
            protData.GLOBAL_INIT_OK = ok ? ValidateLicense(true) : false;
            LicenseVerified = false;
            return protData.GLOBAL_INIT_OK;
        }

        // Reserves a license on the server; returns 0 on success and 1 on failure
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal int AcquireLicense() {
            // 1 means failure and 0 means success. Each branch resets the cursor and
            // LicenseVerified on its own before leaving.
            int result;
            LicenseVerified = true;
            Cursor.Current = Cursors.WaitCursor;
            try {
                IService1 service = GetService();
                string typSrv, lic;
                GetSystemInfo(out typSrv, out lic);
                LogInfo.Start(StringTable.StringHelper.GetString(1272));
                // The first request leaves out the computer code because it is not yet known.
                LicenseTypInfo typInfo = service.GetLicenseTypInfo(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, typSrv, GetMacAddress(false), lic);
                // If the type lookup fails, the method closes the channel, reports the error and
                // returns 1 without starting a license.
                if (typInfo.LicenseInfoErrorsCode != ErrorsCodes.OK) {
                    ((IClientChannel)service).Close();
                    LogInfo.EndError(typInfo.LicenseInfoErrorsCode.ToString());
                    ShowError(typInfo.LicenseInfoErrorsCode, StringTable.StringHelper.GetString(1304));
                    Cursor.Current = Cursors.Default;
                    LicenseVerified = false;
                    result = 1;
                }
                else {
                    int capacity = typInfo.LicenseCapasityFree;
                    // The free capacity is compared as text with string table entry 1312. A match
                    // forces the dongle type, so the next line calls GetMacAddress(true).
                    if (capacity.ToString() == StringTable.StringHelper.GetString(1312)) {
                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_DONGLE;
                    }
                    ProtStruct.COMP_CODE_VAL = GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
                    // A computer code equal to entry 1318 counts as no dongle. The type becomes
                    // PROT_TYP_ERROR and the method returns 1 before the server is asked to start
                    // a license.
                    if (ProtStruct.COMP_CODE_VAL == StringTable.StringHelper.GetString(1318)) {
                        ((IClientChannel)service).Close();
                        LogInfo.EndError(typInfo.LicenseInfoErrorsCode.ToString());
                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                        ShowError(ErrId.ERR_NoDongle, "", StringTable.StringHelper.GetString(1328));
                        Cursor.Current = Cursors.Default;
                        LicenseVerified = false;
                        result = 1;
                    }
                    else {
                        LogInfo.EndOK();
                        GetSystemInfo(out typSrv, out lic);
                        LogInfo.Start(StringTable.StringHelper.GetString(1336));
                        // Reserves the license on the server under the computer code resolved
                        // above.
                        ErrorsCodes errLic = service.StartLicense(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, typSrv, GetMacAddress(false), lic);
                        if (errLic != ErrorsCodes.OK) {
                            ((IClientChannel)service).Close();
                            LogInfo.EndError(errLic.ToString());
                            ShowError(errLic, StringTable.StringHelper.GetString(1356));
                            Cursor.Current = Cursors.Default;
                            LicenseVerified = false;
                            result = 1;
                        }
                        else {
                            ((IClientChannel)service).Close();
                            LogInfo.EndOK();
                            // After a successful start, the method reloads license and module data
                            // from the server with no local fallback. The results of CheckLicense
                            // and ValidateLicense(1, 0) are ignored, so result 0 reflects only
                            // StartLicense.
                            CheckLicense(0, false);
                            ValidateLicense(1, 0);
                            Cursor.Current = Cursors.Default;
                            LicenseVerified = false;
                            result = 0;
                        }
                    }
                }
            }
            catch (Exception ex) {
                // Any exception, including a failure to reach the service, is reported as
                // ERR_NoInternet and returns 1.
                LogInfo.EndError(ex.Message);
                Cursor.Current = Cursors.Default;
                ShowError(ErrId.ERR_NoInternet, ex.Message, StringTable.StringHelper.GetString(1364));
                LicenseVerified = false;
                result = 1;
            }
            return result;
        }
    }
}
