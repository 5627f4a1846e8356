namespace EC2.Data
{
    /// <summary>
    /// Portée de flèche.
    /// </summary>
    public class SpanDeflection
    {
        #region Fields
        /// <summary>
        /// Plain storage with no checks or derivation: Usage, MaxDeflection and Warning are never
        /// computed from the other fields here, so whoever fills one must keep them consistent.
        /// </summary>
        private double _SpanNumber;
        private double _SpanLength;
        /// <summary>
        /// Deflection and MaxDeflection share the millimetre unit of SpanLength, so a ratio such as
        /// Usage compares like with like.
        /// </summary>
        private double _Deflection;
        private double _MaxDeflection;
        /// <summary>
        /// Set by the caller only; nothing here recalculates it when Deflection or MaxDeflection
        /// change.
        /// </summary>
        private double _Usage;
        /// <summary>
        /// Stored independently of MaxDeflection; changing this factor does not update the stored
        /// limit.
        /// </summary>
        private double _AllowableDeflectionFactor;
        /// <summary>
        /// Defaults to false, so a new instance reports no follow-up message until a caller sets
        /// it.
        /// </summary>
        private bool _Warning;
        #endregion

        #region Properties
        /// <summary>
        /// Retourne le numéro de portée
        /// </summary>
        public double SpanNumber
        {
            get { return _SpanNumber; }
            set { _SpanNumber = value; }
        }
        /// <summary>
        /// Retourne la longueur de la portée [mm]
        /// </summary>
        public double SpanLength
        {
            get { return _SpanLength; }
            set { _SpanLength = value; }
        }
        /// <summary>
        /// Retourne la flèche de la portée [mm]
        /// </summary>
        public double Deflection
        {
            get { return _Deflection; }
            set { _Deflection = value; }
        }
        /// <summary>
        /// Retourne la flèche limite de la portée [mm]
        /// </summary>
        public double MaxDeflection
        {
            get { return _MaxDeflection; }
            set { _MaxDeflection = value; }
        }
        /// <summary>
        /// Retourne le pourcentage d'utilisation 
        /// </summary>
        public double Usage
        {
            get { return _Usage; }
            set { _Usage = value; }
        }
        /// <summary>
        /// Retourne le facteur de flèche admissible f/l
        /// </summary>
        public double AllowableDeflectionFactor
        {
            get { return _AllowableDeflectionFactor; }
            set { _AllowableDeflectionFactor = value; }
        }
        /// <summary>
        /// Retourne <c>true</c> s'il y a un message de suivi pour la flèche.
        /// </summary>
        public bool Warning
        {
            get { return _Warning; }
            set { _Warning = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Crée une instance de <see cref="SpanDeflection"/>.
        /// </summary>
        public SpanDeflection()
            : base()
        {
        }
        #endregion
    }

}
