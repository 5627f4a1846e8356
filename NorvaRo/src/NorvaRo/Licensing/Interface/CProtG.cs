using System.Windows.Forms;
using NorvaRo.Licensing.ProdValues;

namespace NorvaRo.Licensing.Interface
{
    public class CProtG
    {
        private ProtStruct ps;
        private ProtTools pt;

        /// <summary>
        /// "Constructor" of the class. Language of the GUI
        /// can be passed: "en" -> English
        /// 	     "de" -> German
        /// </summary>
        /// <param name="lang">language of the GUI</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public CProtG(string lang, ProtStructVProd vP)
        {
            // This sets the UI culture of the calling thread only, so the dialog in CProtGManage
            // shows this language only when opened on the same thread. An unknown culture name
            // makes CultureInfo throw.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(lang);
            ps = new ProtStruct();
            // The same ps is later given to the dialog, so settings changed there are seen by pt
            // and by CProtGCheck.
            pt = new ProtTools(ps, vP);
        }

        /// <summary>
        /// maintains the Protection functionality as usable or
        /// unusable functionality of the application
        /// </summary>
        /// <returns>this functionality has to be reinitialized?</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CProtGManage()
        {
            ProtF mng = new ProtF(ps, pt);
            mng.ShowDialog();

            // FileProt runs only after a successful global init with a hard dongle present.
            if (ps.GLOBAL_INIT_OK)
            {
                if (pt.IsHardDongle(true))
                    pt.FileProt(1);
            }

            // Returned whatever the dialog result or the outcome of the steps above.
            return mng.mustReInit;
        }

        /// <summary>
        /// initializes the Protection kernel (driver)
        /// </summary>
        /// <returns>success or error status</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CProtGInit()
        {
            return pt.Initialize(1, false);
        }

        /// <summary>
        /// finalizes the Protection kernel (driver) but app has to
        /// be aborted because this is the cleanup at the application
        /// exit. After this the app can not communicate with the dongle
        /// so please make sure no other thread is using the dongle
        /// after this point -> kill other threads before calling
        /// </summary>
        /// <returns>success or error status</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CProtGFinish()
        {
            return pt.Finalize();
        }

        /// <summary>
        /// tells the application if the dongle inside is a Net or
        /// a local dongle. (Application execution side)
        /// </summary>
        /// <returns>is a dongle inside?</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CProtGDongle()
        {
            return pt.IsDongle(true);
        }

        /// <summary>
        /// tells the application which protection type is activated for
        /// communication, local dongle or net dongle
        ///-> different Keys in initialization
        /// </summary>
        /// <returns>Protection type for communication channel reservation</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ProtStruct.PROT_TYP CProtGType()
        {
            // A static value, the same for every instance.
            return ProtStruct.PROD_PROTTYP_VAL;
        }

        /// <summary>
        /// supervision function for the communication channels if Protection
        /// system detected intrusion this function is also set
        /// </summary>
        /// <param name="mod">name of the channel to supervise</param>
        /// <returns>is the channel usable or not</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CProtGCheck(string mod)
        {
            int i;

            // The checks run in this order and any failure refuses every module, so a module's own
            // flag is read only when init, hard dongle and network all pass.
            if (!(ps.GLOBAL_INIT_OK))
                return false;

            if (!pt.IsHardDongle(false))
                return false;

            if (!pt.IsNetworkOK())
                return false;

            // Only the first MOD_NUM entries are searched, by exact case-sensitive match, and the
            // first match decides. A module name not in the list is refused.
            for (i = 0; i < pt.prodVal.MOD_NUM; i++)
            {
                if (pt.prodVal.MOD_CODES[i] == mod)
                {
                    return pt.prodVal.MOD_CODE_VAL[i];
                }
            }

            return false;
        }
    }
}
