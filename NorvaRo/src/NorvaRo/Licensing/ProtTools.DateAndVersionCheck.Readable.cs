/*
 * Checks at run time whether the product may be used, and keeps the date fields that check relies
 * on. ValidateLicense runs a fixed chain of tests on the shared protData and ProtStruct values:
 * protection type, maximum version through CompareVersions, a last-start date that must not lie in
 * the future, an optional expiry, a dongle, the user code length and, for network licences, a
 * service call. It stops at the first failing test. SetCurrentDateParts seeds the first-start and
 * last-start date parts that the date tests read. EncodeXor and DecodeXor are a matched pair that
 * XOR bytes with the product key.
 */
using System;
using System.Text;
using System.ServiceModel;
using System.Globalization;

using NorvaRo.Licensing.ProdValues;
using WCFServiceWebRole1;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int CompareVersions(string verCur, string verMax)
        {
            int ver1 = 0;
            int ver2 = 0;
            int diff = 0;

            if (string.IsNullOrEmpty(verMax))
            {
                // Empty string is same as 0.0.0.0
                if (!string.IsNullOrEmpty(verCur))
                {
                    return 1;
                }
                return 0;
            }

            if (string.IsNullOrEmpty(verCur))
            {
                return -1;
            }

            string[] arrVer1 = verCur.Split('.');
            string[] arrVer2 = verMax.Split('.');

            // Only the parts both versions share are compared, so "1.2" against "1.2.5" returns 0.
            for (Int32 i = 0; i < Math.Min(arrVer1.Length, arrVer2.Length); i++)
            {
                if (int.TryParse(arrVer1[i], out ver1) && int.TryParse(arrVer2[i], out ver2)) // convert both parts to numbers
                {
                    diff = ver1 - ver2;
                }
                else
                {
                    // A part that is not a number on either side is compared as text with the
                    // current culture.
                    diff = string.Compare(arrVer1[i], arrVer2[i]);
                }

                if (diff != 0)
                {
                    return diff;
                }
            }
            return 0;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool ValidateLicense(bool dolog = true)
        {
            // Each failing check below returns false, and most of them also clear LicenseVerified.
            LicenseVerified = true;

            // A protection type left at its default, or one of the two inactive types, fails at
            // once before any data is touched.
            if (ProtStruct.PROD_PROTTYP_VAL == default(ProtStruct.PROT_TYP))
            {
                return false;
            }
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE)
            {
                return false;
            }
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE)
            {
                return false;
            }

            // No maximum version means any version passes, and a current version equal to the
            // maximum is allowed.
            if (string.IsNullOrEmpty(protData.PROD_VER_MAX_VAL) || CompareVersions(prodVal.PROD_VER_CUR_VAL, protData.PROD_VER_MAX_VAL) <= 0)
            {
                protData.VERSION_IS_OK = true;
            }
            else
            {
                protData.VERSION_IS_OK = false;
                // WRITE_INCORRECT marks protData as holding a failed state.
                protData.WRITE_INCORRECT = true;
                LicenseVerified = false;
                return false;
            }

            DateTime curDate = DateTime.Now;

            // the date of the last start must not lie in the future
            DateTime lastDate = new DateTime(Int32.Parse(protData.PROD_DAT_YEAR_L), Convert.ToInt32(protData.PROD_DAT_MONTH_L), Convert.ToInt32(protData.PROD_DAT_DAY_L));
            // Int32.Parse and Convert.ToInt32 throw on non-numeric stored parts, and nothing here
            // catches that, so the exception leaves the method.
            if (lastDate > curDate)
            {
                protData.DATE_IS_OK = false;
                protData.DATE_REV = true;
                protData.WRITE_INCORRECT = true;
                LicenseVerified = false;
                return false;
            }

            // Today becomes the stored last start only after the future-date test has passed, so
            // the next run compares against this one.
            protData.PROD_DAT_YEAR_L = curDate.Year.ToString();
            protData.PROD_DAT_MONTH_L = curDate.Month.ToString();
            protData.PROD_DAT_DAY_L = curDate.Day.ToString();
            protData.DATE_IS_OK = true;

            // chech if protect data is ok
            protData.DATE_REV = false;

            if (protData.PROD_DATE_VAL != "")
            {
                bool dateNotParsed = true;
                DateTime endDate = curDate;
                // First-start date, built from the _0 parts written by SetCurrentDateParts. It is
                // the base for an expiry given as a day count.
                DateTime checkOk = new DateTime(Convert.ToInt32(protData.PROD_DAT_YEAR_0), Int32.Parse(protData.PROD_DAT_MONTH_0), Convert.ToInt32(protData.PROD_DAT_DAY_0));

                CultureInfo culture = CultureInfo.GetCultureInfo("") ?? CultureInfo.CurrentCulture;
                if (culture != null)
                {
                    string[] valToCheck = new string[4];
                    valToCheck[0] = culture.DateTimeFormat.ShortDatePattern;
                    valToCheck[1] = "";
                    valToCheck[2] = "";
                    valToCheck[3] = "";

                    // Each candidate pattern is tried in turn, and the first one that parses the
                    // expiry value ends the loop. Parse failures are swallowed so that the next
                    // pattern is tried.
                    foreach (string pattern in valToCheck)
                    {
                        if (protData.PROD_DATE_VAL != pattern)
                        {
                            try
                            {
                                if (culture.DateTimeFormat.ShortDatePattern != pattern)
                                {
                                    // A new culture object is built because the pattern is changed
                                    // on its date format.
                                    culture = new CultureInfo(culture.Name, false);
                                    culture.DateTimeFormat.ShortDatePattern = pattern;
                                }
                                endDate = DateTime.Parse(protData.PROD_DATE_VAL, culture);
                                dateNotParsed = false;
                                break;
                            }
                            catch
                            {
                            }
                        }
                    }
                }

                // If no pattern parsed the value, it is read as a day count. With 30, the end is
                // 30 days after the first start. If it is not an integer either, endDate stays at
                // the current time, and the strict test below then fails.
                if (dateNotParsed)
                {
                    // the value is a number of days since the first start
                    int days;
                    if (int.TryParse(protData.PROD_DATE_VAL, out days))
                    {
                        endDate = checkOk.AddDays(days);
                    }
                }

                // The end must be strictly later than now, so the licence is already invalid at
                // the end moment itself.
                if (endDate > curDate)
                {
                    protData.DATE_IS_OK = true;
                    protData.DATE_REV = false;
                }
                else
                {
                    protData.DATE_IS_OK = false;
                    protData.DATE_REV = false;
                    protData.WRITE_INCORRECT = true;
                    LicenseVerified = false;
                    return false;
                }
            }

            // The dongle test is skipped when protData marks a virtual machine.
            if (!protData.PROD_VIRTUAL_MACHINE && HasNoDongle())
            {
                LicenseVerified = false;
                return false;
            }

            // check user_code
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_TRIAL && ProtStruct.USER_CODE_VAL.Length < 7)
            {
                LicenseVerified = false;
                return false;
            }

            // network activation
            if (dolog && ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
            {
                try
                {
                    IService1 client = new Service1Client();
                    string machineId = "";
                    string osname = "";
                    GetSystemInfo(out machineId, out osname);

                    // The request sends the product code, user code, company code, machine id, MAC
                    // address and OS name.
                    ErrorsCodes errId = client.GetNetworkLicense(ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, machineId, GetMacAddress(false), osname);
                    if (errId == ErrorsCodes.OK)
                    {
                        ((ICommunicationObject)client).Close();
                    }
                    else
                    {
                        ((ICommunicationObject)client).Close();
                        LogInfo.EndError(errId.ToString());
                        // Lowering the type to network-inactive makes any later call of this
                        // method fail at the type check near its start.
                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE;
                        return false;
                    }
                }
                catch (System.Exception e)
                {
                    LogInfo.Append(e.ToString());
                    // Any failure during the call, including a missing connection, is logged and
                    // reported, and it downgrades the type just as a refused licence does.
                    ErrorMessage(ErrId.ERR_NoInternet, e.ToString(), ProtStruct.UTILITY_NAME);

                    LicenseVerified = false;
                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE;
                    return false;
                }
            }

            LicenseVerified = false;
            return true;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int SetCurrentDateParts()
        {
            DateTime curDate = DateTime.Now;

            protData.PROD_DAT_YEAR_L = curDate.Year.ToString();
            protData.PROD_DAT_MONTH_L = curDate.Month.ToString();
            protData.PROD_DAT_DAY_L = curDate.Day.ToString();

            protData.PROD_DAT_YEAR_0 = curDate.Year.ToString();
            protData.PROD_DAT_MONTH_0 = curDate.Month.ToString();
            protData.PROD_DAT_DAY_0 = curDate.Day.ToString();
            return 0;
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EncodeXor(string src, out byte[] res)
        {
            res = Encoding.UTF8.GetBytes(src);

            byte[] keyBytes = Encoding.UTF8.GetBytes(ProdValues.ProtStructVProd.PROD_KEY);

            for (int i = 0; i < res.Length; ++i)
            {
                res[i] = (byte)(res[i] ^ keyBytes[i % keyBytes.Length]);
            }
        }


        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DecodeXor(byte[] src, out string res)
        {
            byte[] keyBytes = Encoding.UTF8.GetBytes(ProdValues.ProtStructVProd.PROD_KEY);

            // The XOR is done in place, so the caller's src array holds the decoded bytes
            // afterwards.
            for (int i = 0; i < src.Length; ++i)
            {
                src[i] = (byte)(src[i] ^ keyBytes[i % keyBytes.Length]);
            }

            res = new System.Text.UTF8Encoding().GetString(src, 0, src.Length);
        }
    }
}
