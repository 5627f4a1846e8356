/*
 * Talks to a remote licensing service over a WCF channel to release a floating license, release it
 * for over-use, activate it and register a trial, and also recomputes the local computer code.
 * Each service-calling method sets LicenseVerified and the wait cursor, opens a channel from
 * ProviderFloating, and collects user and MAC/IP details through GetSystemInfo. It then sends the
 * product code, the stored user and computer codes and that data, and closes the channel once the
 * call returns. On Success it rewrites the shared ProtStruct, protData and prodVal state, then
 * reruns ValidateLicense and CheckLicense so the new state takes effect. A service error code or
 * any exception is logged and reported through ErrOccured, and these methods return 0 on success
 * and 1 on failure.
 */
using System;
using System.Globalization;
using System.ServiceModel;
using System.Windows.Forms;
using WCFServiceWebRole1;
using System.Runtime.CompilerServices;
namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        /// <summary>
        /// Asks the service to deactivate the floating license held by this user code and computer;
        /// returns 0 only when the service answers Success.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int RunLicenseCheck()
        {
            ErrorsCodes errorCode;
            int rez = 0;
            IService1 service;
            string protUser, macIp;

            // LicenseVerified stays true while the call runs and is set back to false on every
            // exit path of this method.
            LicenseVerified = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                service = ProviderFloating.CreateChannel();
                GetSystemInfo(out protUser, out macIp);
                LogInfo.Start("DeactivateFloating");
                // The computer id is read with GetComputerId(false), the same form the other
                // service calls send, and is cast to string for the contract.
                errorCode = service.DeactivateLicense(ProdValues.ProtStructVProd.PROD_CODE.ToString(), ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, protUser, (string)GetComputerId(false), macIp);

                if (errorCode == ErrorsCodes.Success)
                {
                    ((IClientChannel)service).Close();
                    LogInfo.EndOK();
                    // The type is switched to inactive before validation, so ValidateLicense and
                    // CheckLicense evaluate the released state rather than the active one.
                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE;
                    // If ValidateLicense(1, 0) accepts the new state, CheckLicense refreshes it;
                    // otherwise ValidateLicense is retried with 2 as the first argument and
                    // CheckLicense is skipped.
                    if (ValidateLicense(1, 0))
                    {
                        CheckLicense(1, false);
                    }
                    else
                    {
                        ValidateLicense(2, 0);
                    }
                    Cursor.Current = Cursors.Default;
                    LicenseVerified = false;
                    rez = 0;
                }
                else
                {
                    ((IClientChannel)service).Close();
                    LogInfo.ERR(errorCode.ToString());
                    ErrOccured(errorCode, errorCode.ToString());
                    LicenseVerified = false;
                    rez = 1;
                }
            }
            catch (Exception ex)
            {
                LogInfo.ERR(ex.ToString());
                // Any exception, including a failure to create the channel or reach the service,
                // is reported as ERR_NoInternet, tagged with the operation name.
                ErrOccured(ErrId.ERR_NoInternet, ex.ToString(), "DeactivateFloating");
                LicenseVerified = false;
                rez = 1;
            }

            return rez;
        }

        /// <summary>
        /// Same flow as RunLicenseCheck but calls DeactivateLicenseForOverUse, and a Success leaves
        /// the license in the error state instead of inactive.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int RunTrialCheck()
        {
            ErrorsCodes errorCode;
            int rez = 0;
            IService1 service;
            string protUser, macIp;

            LicenseVerified = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                service = ProviderFloating.CreateChannel();
                GetSystemInfo(out protUser, out macIp);
                LogInfo.Start("DeactivateFloating_over");
                errorCode = service.DeactivateLicenseForOverUse(ProdValues.ProtStructVProd.PROD_CODE.ToString(), ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, protUser, (string)GetComputerId(false), macIp);

                if (errorCode == ErrorsCodes.Success)
                {
                    ((IClientChannel)service).Close();
                    LogInfo.EndOK();
                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                    // Clearing the user code means the following ValidateLicense(2, 0) and
                    // CheckLicense calls run with no user code, and unlike RunLicenseCheck both
                    // always run.
                    ProtStruct.USER_CODE_VAL = "";
                    ValidateLicense(2, 0);
                    CheckLicense(1, false);
                    Cursor.Current = Cursors.Default;
                    LicenseVerified = false;
                    rez = 0;
                }
                else
                {
                    ((IClientChannel)service).Close();
                    LogInfo.ERR(errorCode.ToString());
                    ErrOccured(errorCode, errorCode.ToString());
                    LicenseVerified = false;
                    rez = 1;
                }
            }
            catch (Exception ex)
            {
                LogInfo.ERR(ex.ToString());
                ErrOccured(ErrId.ERR_NoInternet, ex.ToString(), "DeactivateFloating");
                LicenseVerified = false;
                rez = 1;
            }

            return rez;
        }

        /// <summary>
        /// Requests activation of a floating license for this user code and computer; on Success
        /// the type becomes active and GLOBAL_INIT_OK is set before revalidation.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int RunActivation()
        {
            ErrorsCodes errorCode;
            int rez = 0;
            IService1 service;
            string protUser, macIp;

            LicenseVerified = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                service = ProviderFloating.CreateChannel();
                GetSystemInfo(out protUser, out macIp);
                LogInfo.Start("ActivateFloating");
                errorCode = service.ActivateLicenseFloating(ProdValues.ProtStructVProd.PROD_CODE.ToString(), ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, protUser, (string)GetComputerId(false), macIp);

                if (errorCode == ErrorsCodes.Success)
                {
                    ((IClientChannel)service).Close();
                    LogInfo.EndOK();
                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE;
                    protData.GLOBAL_INIT_OK = true;
                    ValidateLicense(1, 0);
                    CheckLicense(1, false);
                    Cursor.Current = Cursors.Default;
                    LicenseVerified = false;
                    rez = 0;
                }
                else
                {
                    ((IClientChannel)service).Close();
                    // The cursor is restored before branching, so both failure branches below
                    // leave the default cursor.
                    Cursor.Current = Cursors.Default;
                    // ActivationAfterStopped is handled without an ErrOccured message: the state
                    // is reset to the error type with an empty user code, as after an over-use
                    // release, yet the method still returns 1.
                    if (errorCode == ErrorsCodes.ActivationAfterStopped)
                    {
                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
                        ProtStruct.USER_CODE_VAL = "";
                        ValidateLicense(2, 0);
                        CheckLicense(1, false);
                    }
                    else
                    {
                        ErrOccured(errorCode, errorCode.ToString());
                    }
                    LogInfo.ERR(errorCode.ToString());
                    rez = 1;
                }
            }
            catch (Exception ex)
            {
                LogInfo.ERR(ex.ToString());
                ErrOccured(ErrId.ERR_NoInternet, ex.ToString(), "ActivateFloating");
                LicenseVerified = false;
                rez = 1;
            }

            return rez;
        }

        /// <summary>
        /// Makes no service call: it recomputes COMP_CODE_VAL, passing true to GetComputerId only
        /// when the current type is PROT_TYP_DONGLE, then runs CheckLicense(0, true) and
        /// ValidateLicense(1, 0) in that order, and always returns 0.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int ResolveProtectionType()
        {
            ProtStruct.COMP_CODE_VAL = (string)GetComputerId(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
            CheckLicense(0, true);
            ValidateLicense(1, 0);
            return 0;
        }

        /// <summary>
        /// Registers a trial with the service using the given user code; on Success it builds a
        /// full local trial license whose expiry is PROD_TRIAL_DAYS after now.
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        internal int ProcessRegistration(string userCode, string userName)
        {
            ErrorsCodes errorCode;
            int rez = 0;
            IService1 service;
            string computerId, protUser, macIp;
            DateTime startDate, expiryDate;

            LicenseVerified = true;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                service = ProviderFloating.CreateChannel();
                computerId = (string)GetComputerId(false);
                GetSystemInfo(out protUser, out macIp);
                LogInfo.Start("ProcessRegistration");
                // The computer id is sent twice, as the second and fifth arguments, while the user
                // code goes third.
                errorCode = service.RegisterTrial(ProdValues.ProtStructVProd.PROD_CODE.ToString(), computerId, userCode, protUser, computerId, macIp);

                if (errorCode == ErrorsCodes.Success)
                {
                    ((IClientChannel)service).Close();
                    LogInfo.EndOK();
                    // Every module index from 0 to MOD_NUM - 1 is enabled; a MOD_NUM of 0 enables
                    // none.
                    for (int i = 0; i < prodVal.MOD_NUM; i++)
                    {
                        prodVal.MOD_CODE_VAL[i] = true;
                    }
                    protData.USER_NAME_VAL = userName;
                    ProtStruct.USER_CODE_VAL = "";
                    protData.PROD_VER_MAX_VAL = "";

                    // Start and last-seen dates are both set to today's local date, stored as
                    // unpadded numbers, so month 3 is stored as "3", not "03".
                    startDate = DateTime.Now;
                    protData.PROD_DAT_YEAR_0 = startDate.Year.ToString();
                    protData.PROD_DAT_MONTH_0 = startDate.Month.ToString();
                    protData.PROD_DAT_DAY_0 = startDate.Day.ToString();
                    protData.PROD_DAT_YEAR_L = protData.PROD_DAT_YEAR_0;
                    protData.PROD_DAT_MONTH_L = protData.PROD_DAT_MONTH_0;
                    protData.PROD_DAT_DAY_L = protData.PROD_DAT_DAY_0;
                    // Expiry is the local start time plus PROD_TRIAL_DAYS; for 30 days it lands 30
                    // days after start at the same time of day, and it is formatted with the
                    // invariant culture, so the text does not depend on the machine's locale.
                    expiryDate = startDate.AddDays(prodVal.PROD_TRIAL_DAYS);
                    protData.PROD_DATE_VAL = expiryDate.ToString(CultureInfo.InvariantCulture);

                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
                    protData.PROD_VIRTUAL_MACHINE = false;
                    // The stored computer code is taken in the same non-dongle form that was sent
                    // to the service.
                    ProtStruct.COMP_CODE_VAL = (string)GetComputerId(false);
                    protData.GLOBAL_INIT_OK = true;
                    // The second argument here is 1, whereas every other ValidateLicense call in
                    // these methods passes 0.
                    ValidateLicense(1, 1);
                    CheckLicense(1, false);
                    Cursor.Current = Cursors.Default;
                    LicenseVerified = false;
                    rez = 0;
                }
                else
                {
                    ((IClientChannel)service).Close();
                    LogInfo.ERR(errorCode.ToString());
                    ErrOccured(errorCode, errorCode.ToString());
                    LicenseVerified = false;
                    rez = 1;
                }
            }
            catch (Exception ex)
            {
                LogInfo.ERR(ex.ToString());
                ErrOccured(ErrId.ERR_NoInternet, ex.ToString(), "ProcessRegistration");
                LicenseVerified = false;
                rez = 1;
            }

            return rez;
        }
    }
}
