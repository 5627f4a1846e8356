/*
 * Gathers license and system details into a line-by-line text report, and reads a hardware token's
 * serial number to build a license key. BuildLicenseReport reads the shared protData, prodVal and
 * ProtStruct values. Each label comes from FeatureChecker.FeatureSet.GetString by numeric id, and
 * the report adds one line per product module in the current UI language. ReadSerialNumber calls
 * TeleToken in sequence: version, find, serial read, free. It joins the serial bytes and token id
 * into licenseKey, then hands that key to ProcessKey.
 */
using System;
using System.Runtime.CompilerServices;
using GardaRix;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void BuildLicenseReport(out string[] protLines, out int lineCount)
        {
            lineCount = 0;
            // The array has a fixed size of 50, and lineCount ends as the number of filled slots,
            // so callers should read only that many. The report always writes 17 lines plus one
            // per module, so more than 33 modules would index past the end and throw
            // IndexOutOfRangeException.
            protLines = new string[50];

            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(1830), protData.USER_NAME_VAL);
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(1870),
                GetNow().ToString((IFormatProvider)GetCulture(FeatureChecker.FeatureSet.GetString(1910))));
            protLines[lineCount++] = (string)ConcatValue(FeatureChecker.FeatureSet.GetString(1924), ProtStruct.PROD_PROTTYP_VAL);
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(1964), prodVal.PROD_NAME);
            // The third part is an extra text only when VERSION_IS_OK is false; otherwise it is an
            // empty string.
            protLines[lineCount++] = (string)ConcatText3(FeatureChecker.FeatureSet.GetString(2004), prodVal.PROD_VER_CUR_VAL,
                protData.VERSION_IS_OK ? "" : FeatureChecker.FeatureSet.GetString(2044));

            // Trial licenses get a fixed text line where other protection types show
            // USER_CODE_VAL.
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_TRIAL)
            {
                protLines[lineCount++] = FeatureChecker.FeatureSet.GetString(2106);
            }
            else
            {
                protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2066), ProtStruct.USER_CODE_VAL);
            }

            // The flag is true only for the dongle protection type.
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2156),
                FormatFlag(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE));
            protLines[lineCount++] = (string)ConcatParts(new string[]
            {
                FeatureChecker.FeatureSet.GetString(2196),
                protData.PROD_DAT_MONTH_0,
                FeatureChecker.FeatureSet.GetString(2236),
                protData.PROD_DAT_DAY_0,
                FeatureChecker.FeatureSet.GetString(2242),
                protData.PROD_DAT_YEAR_0
            });
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2248), protData.PROD_DATE_VAL);
            // There are three outcomes: one text when DATE_IS_OK, otherwise DATE_REV picks between
            // two other texts.
            protLines[lineCount++] = string.Concat(FeatureChecker.FeatureSet.GetString(2288),
                protData.DATE_IS_OK
                    ? FeatureChecker.FeatureSet.GetString(2364)
                    : (protData.DATE_REV ? FeatureChecker.FeatureSet.GetString(2346) : FeatureChecker.FeatureSet.GetString(2328)));
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2372), protData.PROD_VER_MAX_VAL);

            for (int modeIdx = 0; modeIdx < prodVal.MOD_NUM; modeIdx++)
            {
                // The UI language is read again on each pass, from the current thread's UI
                // culture.
                string language = (string)GetLanguageName(GetUiCulture(GetCurrentThread()));

                // Each recognised language selects its own module-name array (PL, FR, RU) with its
                // own label ids. MOD_CODE_VAL is shared by all of them, and a null or unmatched
                // language falls through to MOD_NAMES_EN.
                if (language != null && TextEquals(language, FeatureChecker.FeatureSet.GetString(2412)))
                {
                    protLines[lineCount++] = (string)ConcatObjects(new object[]
                    {
                        FeatureChecker.FeatureSet.GetString(2454),
                        prodVal.MOD_NAMES_PL[modeIdx],
                        FeatureChecker.FeatureSet.GetString(2494),
                        prodVal.MOD_CODE_VAL[modeIdx]
                    });
                }
                else if (language != null && TextEquals(language, FeatureChecker.FeatureSet.GetString(2426)))
                {
                    protLines[lineCount++] = (string)ConcatObjects(new object[]
                    {
                        FeatureChecker.FeatureSet.GetString(2504),
                        prodVal.MOD_NAMES_FR[modeIdx],
                        FeatureChecker.FeatureSet.GetString(2544),
                        prodVal.MOD_CODE_VAL[modeIdx]
                    });
                }
                else if (language != null && TextEquals(language, FeatureChecker.FeatureSet.GetString(2440)))
                {
                    protLines[lineCount++] = (string)ConcatObjects(new object[]
                    {
                        FeatureChecker.FeatureSet.GetString(2554),
                        prodVal.MOD_NAMES_RU[modeIdx],
                        FeatureChecker.FeatureSet.GetString(2594),
                        prodVal.MOD_CODE_VAL[modeIdx]
                    });
                }
                else
                {
                    protLines[lineCount++] = (string)ConcatObjects(new object[]
                    {
                        FeatureChecker.FeatureSet.GetString(2604),
                        prodVal.MOD_NAMES_EN[modeIdx],
                        FeatureChecker.FeatureSet.GetString(2644),
                        prodVal.MOD_CODE_VAL[modeIdx]
                    });
                }
            }

            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2654), DescribeValue(GetEnvironmentValue()));

            // The cast throws InvalidCastException if GetOsVersion returns anything other than an
            // OperatingSystem.
            OperatingSystem version = (OperatingSystem)GetOsVersion();
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2694), DescribeOs(version));
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2734), GetSystemNumber().ToString());
            protLines[lineCount++] = (string)ConcatValue(FeatureChecker.FeatureSet.GetString(2774), GetSystemObject());
            // Each check is rendered as one of two fixed texts, chosen by its boolean result.
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2814),
                IsFirstCheckOk() ? FeatureChecker.FeatureSet.GetString(2868) : FeatureChecker.FeatureSet.GetString(2854));
            protLines[lineCount++] = (string)ConcatText(FeatureChecker.FeatureSet.GetString(2878),
                IsSecondCheckOk() ? FeatureChecker.FeatureSet.GetString(2932) : FeatureChecker.FeatureSet.GetString(2918));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ReadSerialNumber()
        {
            uint tokenTime;
            uint status;

            // The ref arguments are fields, so the version values stay on the instance after this
            // call.
            TeleToken.TVTT_GetVersion(ref MajorVersion, ref MinorVersion, ref BuildVersion);

            // tokenTime starts at 9 and is passed by ref, so TVTT_FindToken may change it.
            tokenTime = 9u;
            // The handle and the first token id come back through the DeviceHandle and TokenIds[0]
            // fields, which the later calls use.
            status = TeleToken.TVTT_FindToken(ref DeviceHandle, 10u, ChecksumSeed, 255, attemptCount, ref tokenTime, ref TokenIds[0]);
            FinishTokenSearch(DeviceHandle, 10u);

            // A status of 1536 ends the method with an empty string, before any serial read, so
            // licenseKey is not assigned and ProcessKey is not called.
            if (status == 1536u)
            {
                return "";
            }

            status = TeleToken.TVTT_GetSerialNr(DeviceHandle, 10u, ref SerialBuffer[0]);
            FinishSerialRead(DeviceHandle);
            TeleToken.TVTT_FreeToken(DeviceHandle);

            // The key parts are, in order: the first four serial entries in their ToString form, a
            // separator text, then the token id.
            string[] keyParts = new string[6];
            keyParts[0] = SerialBuffer[0].ToString();
            keyParts[1] = SerialBuffer[1].ToString();
            keyParts[2] = SerialBuffer[2].ToString();
            keyParts[3] = SerialBuffer[3].ToString();
            keyParts[4] = FeatureChecker.FeatureSet.GetString(2942);
            keyParts[5] = TokenIds[0].ToString();

            // licenseKey is stored on the instance before ProcessKey runs, and the same value is
            // returned.
            licenseKey = (string)ConcatParts(keyParts);
            ProcessKey(licenseKey);
            return licenseKey;
        }
    }
}
