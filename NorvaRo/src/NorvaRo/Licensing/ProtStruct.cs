/*
 * Holds licensing state. User code, company code and protection type are static and shared by
 * every instance; the name, version, date parts and flags are per instance. ProtStructVProd
 * separately holds product and module data.
 */
namespace NorvaRo.Licensing
{
    public class ProtStruct
    {
        public string USER_NAME_VAL;
        public static string USER_CODE_VAL;
        public static string COMP_CODE_VAL;
        public string PROD_VER_MAX_VAL;
        public string PROD_DATE_VAL;
        public static ProtStruct.PROT_TYP PROD_PROTTYP_VAL;
        public string PROD_DAT_YEAR_L;
        public string PROD_DAT_MONTH_L;
        public string PROD_DAT_DAY_L;
        public string PROD_DAT_YEAR_0;
        public string PROD_DAT_MONTH_0;
        public string PROD_DAT_DAY_0;
        public bool PROD_VIRTUAL_MACHINE;
        /// <summary>
        /// Not set here, so this and PROD_VIRTUAL_MACHINE start as false by field default.
        /// </summary>
        public bool GLOBAL_INIT_OK;
        public int TOKENS_NUM;
        public bool VERSION_IS_OK;
        public bool DATE_IS_OK;
        public bool DATE_REV;
        public bool WRITE_INCORRECT;

        /// <summary>
        /// Each construction resets the shared PROD_PROTTYP_VAL to PROT_TYP_ERROR, including for
        /// instances created earlier.
        /// </summary>
        public ProtStruct()
        {
            TOKENS_NUM = 14;
            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
            this.DATE_REV = false;
            this.VERSION_IS_OK = false;
            this.DATE_IS_OK = false;
            this.WRITE_INCORRECT = false;
        }

        /// <summary>
        /// PROT_TYP_ERROR is 0, so an enum value never assigned reads as the error type.
        /// </summary>
        public enum PROT_TYP
        {
            PROT_TYP_ERROR = 0,
            PROT_TYP_SINGLE = 1,
            PROT_TYP_FLOAT_ACTIVE = 2,
            PROT_TYP_FLOAT_INACTIVE = 3,
            PROT_TYP_DONGLE = 4,
            PROT_TYP_TRIAL = 5,
            PROT_TYP_NETWORK_ACTIVE = 6,
            PROT_TYP_NETWORK_INACTIVE = 7,
        }
    }
}

namespace NorvaRo.Licensing.ProdValues
{
    public class ProtStructVProd
    {
        public string PROD_NAME;
        /// <summary>
        /// Static, unlike PROD_NAME, so all instances see the same product code.
        /// </summary>
        public static string PROD_CODE;
        public int MOD_NUM;
        public string[] MOD_CODES;
        public string[] MOD_NAMES_PL;
        public string[] MOD_NAMES_FR;
        public string[] MOD_NAMES_EN;
        public string[] MOD_NAMES_RU;
        public bool[] MOD_CODE_VAL;
        public string PROD_VER_CUR_VAL;
        public int PROD_TRIAL_DAYS;
    }
}
