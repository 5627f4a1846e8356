using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Définit la classe des coefficients paramétrés
    /// </summary>
    public partial class Coefficients : BaseData
    {
        /// <summary>
        /// Hook for another part of this class; none implements it, so the call does nothing.
        /// </summary>
        partial void LoadCoefficientsLib();

        #region Attributs
        /// <summary>
        /// This starts at the enum's default value until the setter is called.
        /// </summary>
        private CurrentCoefficientsEnum _CurrentNationalAnnex;
        private ShearCoefficients _ShearCoefficients;
        private CrackCoefficients _CrackCoefficients;
        private AnchorageCoefficients _AnchorageCoefficients;
        private RedistributionCoefficients _RedistributionCoefficients;
        private StressCoefficients _StressCoefficients;
        #endregion

        #region Propriétés
        /// <summary>
        /// Obtient ou définit les coefficients de l'annexe nationale en cours
        /// </summary>
        public CurrentCoefficientsEnum CurrentNationalAnnex
        {
            get { return _CurrentNationalAnnex; }
            set
            {
                // The value is not compared first, so assigning the same annex still raises both
                // notifications.
                _CurrentNationalAnnex = value;
                OnPropertyChanged("CurrentNationalAnnex");
                // The display name is derived from the annex, so it needs its own notification.
                // Without it, anything bound to CurrentNationalAnnexName would keep showing the
                // previous country.
                OnPropertyChanged("CurrentNationalAnnexName");
            }
        }
        /// <summary>
        /// Obtient le nom de l'annexe nationale en cours
        /// </summary>
        public string CurrentNationalAnnexName
        {
            get
            {
                // This reads the field directly, so the name always follows the last value
                // assigned through CurrentNationalAnnex. Before any assignment, it reflects the
                // enum's default value.
                switch (this._CurrentNationalAnnex)
                {
                    case CurrentCoefficientsEnum.French:
                        {
                            return "France";
                        }
                    case CurrentCoefficientsEnum.Polish:
                        {
                            return "Pologne";
                        }
                    case CurrentCoefficientsEnum.Belgium:
                        {
                            return "Belgique";
                        }
                    case CurrentCoefficientsEnum.Bulgarian:
                        {
                            return "Bulgarie";
                        }
                    case CurrentCoefficientsEnum.Danish:
                        {
                            return "Danemark";
                        }
                    case CurrentCoefficientsEnum.Finish:
                        {
                            return "Finlande";
                        }
                    case CurrentCoefficientsEnum.Spanish:
                        {
                            return "Espagne";
                        }
                    case CurrentCoefficientsEnum.German:
                        {
                            return "Allemagne";
                        }
                    case CurrentCoefficientsEnum.Portugal:
                        {
                            return "Portugal";
                        }
                    case CurrentCoefficientsEnum.Romania:
                        {
                            return "Roumanie";
                        }
                    case CurrentCoefficientsEnum.GreatBritain:
                        {
                            return "Grande-Bretagne";
                        }
                    case CurrentCoefficientsEnum.Italy:
                        {
                            return "Italie";
                        }
                    case CurrentCoefficientsEnum.Swedish:
                        {
                            return "Suède";
                        }
                }
                // An annex with no case here yields an empty name rather than an exception, so the
                // UI shows blank text. A new enum member needs a case added to get a label.
                return "";
            }
        }
        /// <summary>
        ///  Obtient ou définit les coefficients continus de la vérification à l'effort tranchant (cisaillement)
        /// </summary>
        public ShearCoefficients ShearCoefficients
        {
            get { return _ShearCoefficients; }
            set
            {
                // Only replacing the whole group is announced here. Changes to individual cells
                // are announced by the group itself, which raises its own notifications.
                _ShearCoefficients = value;
                OnPropertyChanged("ShearCoefficients");
            }
        }
        /// <summary>
        /// Obtient ou définit les coefficients continus de la vérification à la fissuration
        /// </summary>
        public CrackCoefficients CrackCoefficients
        {
            get { return _CrackCoefficients; }
            set
            {
                // As with the other groups, this notification fires only when the whole instance
                // is replaced.
                _CrackCoefficients = value;
                OnPropertyChanged("CrackCoefficients");
            }
        }
        /// <summary>
        /// Obtient ou définit les coefficients continus de la vérification des ancrages
        /// </summary>
        public AnchorageCoefficients AnchorageCoefficients
        { 
            get {return _AnchorageCoefficients; }
            set 
            {   _AnchorageCoefficients = value;
            OnPropertyChanged("AnchorageCoefficients");
            }
        }
        /// <summary>
        /// Obtient ou définit les coefficients continus pour le calcul des redistributions linéaires
        /// </summary>
        public RedistributionCoefficients RedistributionCoefficients
        {
            get { return _RedistributionCoefficients; }
            set
            {
                // The notification name must match the property name exactly, or bindings to it
                // will not refresh.
                _RedistributionCoefficients = value;
                OnPropertyChanged("RedistributionCoefficients");
            }
        }
        /// <summary>
        /// Obtient ou définit les coefficients continus pour la vérification des contraintes
        /// </summary>
        public StressCoefficients StressCoefficients
        {
            get { return _StressCoefficients; }
            set
            {
                // The notification name must match the property name exactly, or bindings to it
                // will not refresh.
                _StressCoefficients = value;
                OnPropertyChanged("StressCoefficients");
            }
        }
        #endregion

        #region Constructeurs
        /// <summary>
        /// Initialise une nouvelle instance de la classe Coefficients
        /// </summary>
        public Coefficients()
        {
            // Every group is created here, so the properties are never null unless a caller
            // assigns null through a setter.
            _ShearCoefficients = new ShearCoefficients();
            _CrackCoefficients = new CrackCoefficients();
            _AnchorageCoefficients = new AnchorageCoefficients();
            _RedistributionCoefficients = new RedistributionCoefficients();
            _StressCoefficients = new StressCoefficients();
            // This runs only after all five groups exist, so anything it does to them finds
            // instances rather than null.
            LoadCoefficientsLib();
        }

        #endregion
    }
}
