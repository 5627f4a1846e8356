/*
 * Builds a readable licensing and system report, and forms a key string from a hardware token.
 * GetSystemInfo writes one text line per slot into a fixed array and passes back a count of the
 * lines filled, drawing on license fields held outside this file. GetDKey queries the token
 * library, reads a serial number and joins it with another token value into a hyphenated key,
 * which it also stores in a field.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Management;
using System.Windows.Forms;
using GardaRix;

namespace NorvaRo.Licensing {
    public partial class ProtTools {

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void GetSystemInfo(out string[] info, out int len)
        {
            // Every write uses len++, so len always equals the number of filled slots and callers
            // should read only the first len entries.
            len = 0;

            info = new string[50];

            info[len++] = "User: " + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL;
            // The invariant culture's date format keeps this line the same whatever the user's
            // regional settings are.
            info[len++] = "Date: " + DateTime.Now.ToString(System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat);
            info[len++] = "license type: " + ProtStruct.PROD_PROTTYP_VAL;
            info[len++] = "Prod: " + prodVal.PROD_NAME;
            info[len++] = "current Version: " + prodVal.PROD_VER_CUR_VAL + (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.VERSION_IS_OK ? "" : " (OLD)");

            // A trial license shows no code number; every other type shows the user code.
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_TRIAL)
                info[len++] = "Trial";
            else
                info[len++] = "Codenr: " + ProtStruct.USER_CODE_VAL;

            // A dongle license adds the server name in brackets, using the ini SRVNAME when the
            // name value is empty. A standard license adds a usage count, such as " (3 of 5)". Any
            // other type adds nothing.
            info[len++] = "license: " + (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE ? " (" + (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.SRV_NAME_VAL == "" ? ProtStruct.iniStruct.SRVNAME.ToString() : FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.SRV_NAME_VAL) + ")" : (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_STD ? " (" + ProtStruct.PROD_ON_COUNT_VAL.ToString() + " of " + ProtStruct.PROD_ON_COUNT_MAX_VAL.ToString() + ")" : ""));
            // The end date is written month-day-year with hyphens, for example 12-31-2025.
            info[len++] = "Enddate: " + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 + "-" + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 + "-" + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0;
            info[len++] = "Date: " + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL;
            // The text is O.K. when the date check passes. Otherwise DATE_REV chooses between
            // TIMELIMIT and REPLAY.
            info[len++] = "Date check: " + (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_IS_OK ? " (O.K.)" : FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.DATE_REV ? " (TIMELIMIT)" : " (REPLAY)");
            info[len++] = "until Version: " + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL;

            // The UI language picks the module name table: pl, fr and ru have their own tables,
            // and any other language uses English.
            string lang = System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

            // The name tables and MOD_CODE_VAL are read with the same index, so each must hold at
            // least MOD_NUM entries.
            for (int i = 0; i < prodVal.MOD_NUM; i++)
            {
                if (lang == "pl")
                    info[len++] = "  Modul: " + prodVal.MOD_NAMES_PL[i] + "  Codenr: " + prodVal.MOD_CODE_VAL[i];
                else if (lang == "fr")
                    info[len++] = "  Modul: " + prodVal.MOD_NAMES_FR[i] + "  Codenr: " + prodVal.MOD_CODE_VAL[i];
                else if (lang == "ru")
                    info[len++] = "  Modul: " + prodVal.MOD_NAMES_RU[i] + "  Codenr: " + prodVal.MOD_CODE_VAL[i];
                else
                    info[len++] = "  Modul: " + prodVal.MOD_NAMES_EN[i] + "  Codenr: " + prodVal.MOD_CODE_VAL[i];
            }

            // Machine and runtime details come after the module lines, so the report uses 17 fixed
            // lines plus one line per module.
            OperatingSystem os = Environment.OSVersion;
            info[len++] = "Computer: " + Environment.MachineName;
            info[len++] = "OS: " + os.ToString();
            info[len++] = "Processors: " + Environment.ProcessorCount.ToString();
            info[len++] = "Framework: " + Environment.Version;
            // OS and process bitness are reported separately because a 32-bit process can run on a
            // 64-bit OS.
            info[len++] = "OS type: " + (Environment.Is64BitOperatingSystem ? "64 bit" : "32 bit");
            info[len++] = "Process type: " + (Environment.Is64BitProcess ? "64 bit" : "32 bit");
        }
        //-----------------------------------------------------------------------------








        //--------------------------------------------------------------------------------
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string GetDKey()
        {
            uint l;
            uint res;

            GardaRix.TeleToken.TVTT_GetVersion(ref ABLADFMAOMAFCMDHAFFOFEENHMDEJILFMJHI, ref JELKPGGKMLCBDCOEOEGHOMHAELGLMJICEAAC, ref AMLIKJNEJPAADMLBNLHNBNLGKPNBIDIDEAGF);

            // l is set to 9 before it is passed by reference to the find call.
            l = 9;
            res = GardaRix.TeleToken.TVTT_FindToken(ref OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG, 10, ENOCENCBLDOHFCDKHAFKIAPCJCKEKEPEIAAH, 0xFF, DPLLJGJLCCCAPJIKGLOCJDFCHLLPFGHIKAHD, ref l, ref ADFICCOHGJKDGHABDLJAAGCABPAGAPOOGPPH[0]);
            ReleaseToken(OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG, 10);
            // A find result of 1536 ends the method with an empty string; any other result goes on
            // to read the serial number.
            if (res == 1536)
                return "";

            res = GardaRix.TeleToken.TVTT_GetSerialNr(OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG, 10, ref KDHIOMKKJFIAPILJMAALLMHMDDOFMIDIPPMN[0]);
            ReleaseToken(OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG);
            GardaRix.TeleToken.TVTT_CloseToken(OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG);

            // The key is the first four serial elements joined as text, then a hyphen, then the
            // found value. For example, 1, 2, 3, 4 and 7 give "1234-7".
            OOCBKNLLPKBNFBHDDCDFENJGMNMPJMEPOEEE =
                              KDHIOMKKJFIAPILJMAALLMHMDDOFMIDIPPMN[0].ToString()
                            + KDHIOMKKJFIAPILJMAALLMHMDDOFMIDIPPMN[1].ToString()
                            + KDHIOMKKJFIAPILJMAALLMHMDDOFMIDIPPMN[2].ToString()
                            + KDHIOMKKJFIAPILJMAALLMHMDDOFMIDIPPMN[3].ToString()
                            + "-"
                            + ADFICCOHGJKDGHABDLJAAGCABPAGAPOOGPPH[0].ToString();

            return OOCBKNLLPKBNFBHDDCDFENJGMNMPJMEPOEEE;
        }
    }
}
