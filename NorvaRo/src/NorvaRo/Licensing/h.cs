/*
 * Holds licence-check state as plain fields. These are the protection type, user and computer
 * codes, version and date limits, and result flags, with per-product module data in a second
 * namespace. Several fields are static, so their values are shared by all instances rather than
 * held per object.
 */
namespace NorvaRo.Licensing
{
    public class ProtStruct
    {
        public enum PROT_TYP
        {
            PROT_TYP_ERROR = 0, //brak typu/blad 
            PROT_TYP_SINGLE = 1, //program na 1 komputer
            PROT_TYP_FLOAT_ACTIVE = 2, // program sieciowy - serwer dziala
            PROT_TYP_FLOAT_INACTIVE = 3, //program sieciowy - serwer nie dziala
            PROT_TYP_DONGLE = 4, // program z dongle 
            PROT_TYP_TRIAL = 5, //wersja trial
            PROT_TYP_NETWORK_ACTIVE = 6,
            PROT_TYP_NETWORK_INACTIVE = 7,
        };

        public string USER_NAME_VAL = null;

        public static string USER_CODE_VAL = null;
        public static string COMP_CODE_VAL = null;

        public string PROD_VER_MAX_VAL = null;
        public string PROD_DATE_VAL = null;
        /// <summary>
        /// This field is static and defaults to PROT_TYP_ERROR, so every instance reports the error
        /// type until some code assigns a value.
        /// </summary>
        public static PROT_TYP PROD_PROTTYP_VAL = PROT_TYP.PROT_TYP_ERROR;

        public string PROD_DAT_YEAR_L = null;
        public string PROD_DAT_MONTH_L = null;
        public string PROD_DAT_DAY_L = null;
        public string PROD_DAT_YEAR_0 = null;
        public string PROD_DAT_MONTH_0 = null;
        public string PROD_DAT_DAY_0 = null;

        public bool PROD_VIRTUAL_MACHINE = false;

        public bool GLOBAL_INIT_OK = false;
        public int TOKENS_NUM = 14;

        public bool VERSION_IS_OK = false;
        public bool DATE_IS_OK = false;
        public bool DATE_REV = false;
        public bool WRITE_INCORRECT = false;

    }

}

namespace NorvaRo.Licensing.ProdValues
{
    public class ProtStructVProd
    {
        public string PROD_NAME = null;
        public static string PROD_CODE = null;
        /// <summary>
        /// This count defaults to 1 while MOD_CODES and the name arrays stay null, and nothing here
        /// keeps the count equal to their lengths.
        /// </summary>
        public int MOD_NUM = 1;
        public string[] MOD_CODES = null;

        public string[] MOD_NAMES_PL = null;
        public string[] MOD_NAMES_FR = null;
        public string[] MOD_NAMES_EN = null;
        public string[] MOD_NAMES_RU = null;

        public bool[] MOD_CODE_VAL = null;

        public string PROD_VER_CUR_VAL = null;

        public int PROD_TRIAL_DAYS = 0;
    }

}
