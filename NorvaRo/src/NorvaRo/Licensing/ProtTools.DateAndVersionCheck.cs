/*
 * Validates the product's licence state and updates the stored date fields that this state depends
 * on. CheckProtection runs its checks in a fixed order: protection type, maximum version, clock
 * rollback against the last-run date, usage term, a machine check and, for an active network
 * licence, a WCF date request. It stops at the first failure and records the reason in flags on
 * FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL. InitCurrentDate seeds the last-run and start dates that
 * the rollback and day-count checks later read. CompareVersions serves the version check, and
 * EncodeString and DecodeBuffer apply the same repeating XOR with the signature bytes, so each one
 * undoes the other.
 */
#define PROT
using System;
using System.Configuration;
using System.Windows.Forms;
using System.Text;
using NorvaRo.Licensing.ProdValues;

using System.ServiceModel; // вызов веб-сервиса

using WCFServiceWebRole1;

namespace NorvaRo.Licensing
{
    /// <summary>
    /// Основной класс защиты.
    /// </summary>
    public partial class ProtTools
    {
        /// <summary>
        /// Проверка корректности работы компонента.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckProtection(bool LogTime = true)
        {
            // Set to true on entry and reset to false on the failure paths from the version check
            // onward and on success; the three type returns below and the service error-code
            // return leave it true.
            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
            // The three inactive or absent protection types fail at once, so no stored field is
            // touched. A network failure further down switches the type to NETWORK_INACTIVE, so
            // later calls stop here.
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NONE)
                return false;
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE)
                return false;
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE)
                return false;

            #region Проверить текущую версию - должна быть равна или МЕНЬШЕ максимальной
            // The check is skipped when no maximum is stored, so CompareVersions never sees an
            // empty maximum from this call. A current version of "2.1" against a maximum of "2.0"
            // gives 1 > 0 and fails.
            if (!string.IsNullOrWhiteSpace(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL) &&
                CompareVersions(prodVal.PROD_VER_CUR_VAL, FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL) > 0)
            {
                // Необходимо обновление
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.VERSION_IS_OK = false;
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT = true;
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                return false;
            }
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.VERSION_IS_OK = true;
            #endregion

            #region Сравнить текущую дату с датой последнего запуска
            DateTime dtNow = GetCurrentVBTime();
            // Convert.ToInt32 on the stored strings throws on non-numeric text, and this method
            // has no catch around it, so the exception reaches the caller.
            DateTime dtLast = new DateTime(
                Convert.ToInt32(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L),
                Convert.ToInt32(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L),
                Convert.ToInt32(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L));
            // dtLast is midnight of the stored day, so a run later on the same day or on any later
            // day passes. Only a stored day after the current time counts as a clock set back.
            if (dtLast.CompareTo(dtNow) > 0)
            {
                // Дата на компьютере переведена назад
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_IS_OK = false;
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_REV = true;
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT = true;
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                return false;
            }
            // The last-run date is written before the term check, so the fields hold today even
            // when the term check below fails.
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = dtNow.Year.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = dtNow.Month.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = dtNow.Day.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_IS_OK = true;
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_REV = false;
            #endregion

            #region Проверка срока использования
            // The stored value is either an end date in one of the formats below or a whole number
            // of days counted from the start date.
            if (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL != "")
            {
                // Значение может быть датой окончания или количеством дней от начальной даты
                bool IsDays = true;
                DateTime dtEd = dtNow;
                DateTime dtStart = new DateTime(
                    Convert.ToInt32(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0),
                    int.Parse(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0),
                    Convert.ToInt32(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0));
                // The culture comes from the configuration section or falls back to
                // Function.DefLangCulture. A section object that is not a CultureInfo makes this
                // cast throw.
                System.Globalization.CultureInfo Ci =
                    (System.Globalization.CultureInfo)(ConfigurationManager.GetSection(Function.cConfMicrProdDT_Cendles) ??
                    Function.DefLangCulture);
                if (Ci != null)
                {
                    // The culture's own short date pattern is tried first, then the three fixed
                    // display formats, in that order.
                    string[] DateTimeFormats = new string[4];
                    DateTimeFormats[0] = Ci.DateTimeFormat.ShortDatePattern;
                    DateTimeFormats[1] = Function.cDateTimeDisplayMonthFormat0;
                    DateTimeFormats[2] = Function.cDateTimeDisplayMonthFormat1;
                    DateTimeFormats[3] = Function.cDateTimeDisplayMonthFormat2;
                    foreach (string DateFormat in DateTimeFormats)
                    {
                        if (!Function.IsDateFormat(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL, DateFormat))
                            continue;
                        try
                        {
                            // A new CultureInfo built with useUserOverride false is writable,
                            // while the shared culture may be read-only. Ci stays replaced for the
                            // later iterations of the loop.
                            if (Ci.DateTimeFormat.ShortDatePattern != DateFormat)
                            {
                                Ci = new System.Globalization.CultureInfo(Ci.Name, false);
                                Ci.DateTimeFormat.ShortDatePattern = DateFormat;
                            }
                            // Any exception from parsing is swallowed, and the loop moves on to
                            // the next matching format.
                            dtEd = Function.GetDateTime(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL, Ci);
                            IsDays = false;
                            break;
                        }
                        catch
                        {
                            // Попробовать следующий формат
                        }
                    }
                }
                int Interval;
                // This branch is reached only when no format parsed. A value of 30 gives the day
                // 30 days after the stored start date. A value that is neither a date nor an
                // integer leaves dtEd equal to dtNow.
                if (IsDays && int.TryParse(FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL, out Interval))
                    dtEd = dtStart.AddDays(Interval);
                // An end date equal to now counts as expired, so a value that did not parse (dtEd
                // == dtNow) always fails here.
                if (dtEd.CompareTo(dtNow) <= 0)
                {
                    // Срок использования истек
                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_IS_OK = false;
                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_REV = false;
                    FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT = true;
                    HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                    return false;
                }
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_IS_OK = true;
                FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_REV = false;
            }
            #endregion

            // This check runs only when PROD_VIRTUAL_MACHINE is false. A true result from
            // GMHMPFOAJGOCJFOIBEGJKILDBPDLIHMCPOLO then fails the check, without setting any of
            // the date or version flags.
            if (!FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VIRTUAL_MACHINE && GMHMPFOAJGOCJFOIBEGJKILDBPDLIHMCPOLO())
            {
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                return false;
            }

            #region Вызов WCF-сервиса
            // Only an active network licence, with LogTime left true, asks the service. Callers
            // that pass false get the local checks alone.
            if (LogTime && ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
            {
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    // The object is used both as IService1 and as IClientChannel, so GetTmpStruct
                    // must return a channel proxy that implements both.
                    var d_tmp = (IService1)GetTmpStruct();
                    String Lvl;
                    String RetVer;
                    MHDMKNGPHDFIGCADBDDLHKNBBNKIFAAPCMMF(out Lvl, out RetVer);
                    LogInfo.Write(cOperCalcErrInternetTimeDate);

                    // Sends the product, user and computer codes, the level and version from the
                    // call above, and the signature. Any code other than err_NoError is a failure.
                    ErrorsCodes ecGetDate = d_tmp.NewProtInfoGetDateTime(NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, Lvl, GetSignatureArgument(false), RetVer);
                    if (ecGetDate != ErrorsCodes.err_NoError)
                    {
                        ((IClientChannel)d_tmp).Close();
                        LogInfo.WriteLog(ecGetDate.ToString());
                        ErrHnd(ecGetDate, "");
                        // Demoting the type makes every later call return false at the top type
                        // check, without contacting the service again.
                        ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE;
                        return false;
                    }
                    LogInfo.Flush();
                    ((IClientChannel)d_tmp).Close();
                    Cursor.Current = Cursors.Default;
                }
                catch (System.Exception eeeeeeeeeeeeewcf)
                {
                    LogInfo.WriteLog(eeeeeeeeeeeeewcf.Message);
                    ErrHnd(ErrId.ERR_NoInternet, eeeeeeeeeeeeewcf.Message, cGetDateErrNoInternetService);
                    HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                    ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE;
                    return false; //Что-то пошло не так.
                }
            }
            #endregion

            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
            return true;
        }

        /// <summary>
        /// Записывает текущую дату в поля последнего запуска и начальной даты.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int InitCurrentDate()
        {
            // Both the last-run date and the start date are set to today, so the rollback check
            // passes at once and a day-count term runs from today. The method always returns 0.
            DateTime Dt = GetCurrentVBTime();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = Dt.Year.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = Dt.Month.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = Dt.Day.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 = Dt.Year.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 = Dt.Month.ToString();
            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 = Dt.Day.ToString();
            return 0;
        }

        /// <summary>
        /// Сравнить версии, части которых разделены точкой.
        /// Возвращает положительное число, если VersionVal_Curr больше VersionVal_Max, отрицательное - если меньше, 0 - если равны.
        /// Если VersionVal_Max пуста - возвращает 1 (или 0, если пуста и VersionVal_Curr).
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private int CompareVersions(string VersionVal_Curr, string VersionVal_Max)
        {
            // When both are empty the result is 0; with an empty maximum it is 1; with an empty
            // current version it is -1.
            if (string.IsNullOrEmpty(VersionVal_Max))
                return string.IsNullOrEmpty(VersionVal_Curr) ? 0 : 1;
            if (string.IsNullOrEmpty(VersionVal_Curr))
                return -1;

            int Result = 0x0;
            string[] CurrParts = VersionVal_Curr.Split(new char[] { '.' });
            string[] MaxParts = VersionVal_Max.Split(new char[] { '.' });
            // Only as many parts as the shorter string has are compared, so "1.2" and "1.2.5"
            // compare equal. For "1.10.2" against "1.9", the second part gives 10 - 9 = 1 and
            // returns 1.
            for (int i = 0x0; i < Math.Min(CurrParts.Length, MaxParts.Length); i++)
            {
                int ValLeft, ValRight;
                // Numeric parts return their difference rather than ±1. A non-numeric part falls
                // back to culture-sensitive string.Compare, so "1.b" against "1.a" is positive.
                if (int.TryParse(CurrParts[i], out ValLeft) && int.TryParse(MaxParts[i], out ValRight))
                    Result = ValLeft - ValRight;
                else
                    Result = string.Compare(CurrParts[i], MaxParts[i]);
                if (Result != 0)
                    return Result;
            }
            return 0;
        }

        #region Кодирование значений
        /// <summary>
        /// Раскодировать значение из двоичного формата в строку.
        /// </summary>
        /// <param name="p_Buffer">Буфер, который содержит значение в бинарном формате</param>
        /// <param name="p_sResult">Буфер с обработанным значением в ANSI формате (может буфер и не содержать нуля в конце)</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DecodeBuffer(byte[] p_Buffer, out String p_sResult)
        {
            int i = 0x0; byte[] Sign = null;

            // Получить ключ
            // Расшифровать значение по XOR
            // Отдать строку

            Sign = System.Text.Encoding.UTF8.GetBytes(GetSignatureArgument(false));
            // Each byte is XORed with the signature byte at the same index modulo the signature
            // length. The caller's array is changed in place, and an empty signature would make
            // the modulo throw.
            for (i = 0x0; i < p_Buffer.Length; i++)
                p_Buffer[i] ^= Sign[i % Sign.Length];
            // The whole buffer is decoded, so any trailing zero bytes become '\0' characters in
            // the string.
            p_sResult = Encoding.UTF8.GetString(p_Buffer, 0x0, p_Buffer.Length);
        }

        /// <summary>
        /// Преобразовать значение из строки в двоичный формат.
        /// </summary>
        /// <param name="p_sResult">Строка с исходным значением</param>
        /// <param name="p_Buffer">Буфер, который содержит значение в бинарном формате</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void EncodeString(String p_sResult, out byte[] p_Buffer)
        {
            int i = 0x0; byte[] Sign = null;


            // Because XOR is its own inverse, DecodeBuffer on this output gives back p_sResult,
            // provided GetSignatureArgument(false) returns the same string both times.
            p_Buffer = Encoding.UTF8.GetBytes(p_sResult);
            Sign = Encoding.UTF8.GetBytes(GetSignatureArgument(false));
            for (i = 0x0; i < p_Buffer.Length; i++)
                p_Buffer[i] ^= Sign[i % Sign.Length];

        }
        #endregion
    }
}
