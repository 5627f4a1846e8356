/*
 * Holds the inputs and results of a beam deflection check as bindable properties, and most setters
 * store the value and then call OnPropertyChanged with a property name. A few setters enforce
 * rules. Lo only accepts a span greater than the current xLo, and xLo only accepts a point that
 * lies within Lo, so to lengthen both you set Lo first, and to shorten both you set xLo first.
 * Changing SchemeType replaces K. MaxDeflection is not stored: it is converted to and from either
 * a span factor or an absolute value, depending on UseAbsoluteValue.
 */
using System.Xml.Serialization;
using BraveRex.Data;

namespace EC2.Data
{
    public class DeflectionData : BaseData
    {

        #region VersionInfo

        /// <summary>
        /// A public instance field, so XmlSerializer writes it together with the public read/write
        /// properties.
        /// </summary>
        public ClassVersion<DeflectionData> _DeflectionDataVersion = new ClassVersion<DeflectionData>();

        /// <summary> 
        /// Версия формата данных
        /// </summary>
        public static uint CurrentVersion
        {
            // Static, so it is never serialized. It always reports 2 whatever the stored version
            // field holds.
            get { return 2; }
        }

        #endregion

        #region Private Field

        /// <summary>Тип балки расчетной схемы</summary>
        private DeflectionType schemeType_;
        /// <summary>Пролет балки расчетной схемы</summary>
        private DataCell lo_ = new DataCell();
        /// <summary>Расстояние до точки определения прогиба</summary>
        private DataCell xLo_ = new DataCell();
        /// <summary>
        /// Starts at 1, the same value the SchemeType setter gives every scheme type except the two
        /// cantilever cases.
        /// </summary>
        private DataCell k_ = new DataCell(1);
        /// <summary>Схема нагружения</summary>
        private LoadData schemeLoad_ = new LoadData();
        /// <summary>Вариант нагружения</summary>
        private LoadCase case_ = new LoadCase(LoadCaseType.SLS, 1);
        /// <summary>Доля постоянного нагружения от полного нагружения</summary>
        private DataCell permanentPart_ = new DataCell(1);
        /// <summary>Задавать максимальный прогиб абсолютным значением</summary>
        private bool useAbsoluteValue_;
        /// <summary>Максимальный прогиб</summary>
        private DataCell maxDeflectionFac_ = new DataCell(1);
        /// <summary>Значение, задающее максимальный прогиб</summary>
        private DataCell maxDeflectionVal_ = new DataCell();
        /// <summary>Возраст бетона</summary>
        private DataCell concreteAge_ = new DataCell();
        /// <summary>Возраст бетона на момент первого нагружения</summary>
        private DataCell firstLoadAge_ = new DataCell();
        /// <summary>Относительная влажность воздуха окружающей среды в %</summary>
        private DataCell relativeHumidity_ = new DataCell(0.2);
        private bool isVerificationNotRequired_;
        /// <summary>Не производить проверку(если значения констант отличаются от таблициных)</summary>
        private bool noCheck_;
        /// <summary>
        /// These result and intermediate cells have plain setters with no range checks.
        /// </summary>
        private DataCell deflection_ = new DataCell();
        private DataCell ro_ = new DataCell();
        private AreaData AreaData_ = new AreaData();
        private DataCell alphaE_ = new DataCell();
        /// <summary>Коэффициент ползучести при действии постоянных нагрузок</summary>
        private DataCell fi_ = new DataCell();
        private DataCell ecs_ = new DataCell();
        private DataCell b1_ = new DataCell();
        private DataCell b2_ = new DataCell();

        #endregion

        #region Public Properties

        /// <summary>Тип балки расчетной схемы</summary>
        public DeflectionType SchemeType
        {
            get { return schemeType_; }
            set
            {
                // K is replaced only when the type actually changes, so assigning the current type
                // again keeps an edited K. For example, switching to CanUnidist or CanFdist gives
                // K = 0.4, and any other type gives K = 1. The notification below is raised either
                // way.
                if (schemeType_ != value)
                {
                    switch (value)
                    {
                        case DeflectionType.CanUnidist:
                        case DeflectionType.CanFdist:
                            K = new DataCell(0.4);
                            break;
                        default:
                            K = new DataCell(1);
                            break;
                    }
                }
                schemeType_ = value;
                OnPropertyChanged("SchemeType"); 
            }
        }

        /// <summary> Пролет расчетной схемы</summary>
        public DataCell Lo
        {
            get { return lo_; }
            set 
            { 
                // A new span is accepted only if it is strictly greater than the current xLo. For
                // example, with xLo = 3, a value of 3 or 2 is ignored and 4 is stored. Both
                // notifications fire even when the value is rejected, so listeners reread the
                // unchanged pair.
                if ((double)xLo_ < (double)value)
                    lo_ = value;
                OnPropertyChanged("Lo");
                OnPropertyChanged("xLo");
            }
        }

        public DataCell K
        {
            get { return k_; }
            set
            {
                k_ = value;
                OnPropertyChanged("K");
            }
        }

        /// <summary>Расстояние до точки определения прогиба</summary>
        public DataCell xLo
        {
            get { return xLo_; }
            set
            {
                // Точка определения прогиба не может лежать за пределами пролета
                if ((double)value - 0.0000001 <= (double)lo_)
                    xLo_ = value;
                OnPropertyChanged("xLo");
            }
        }

        /// <summary>Схема нагружения</summary>
        public LoadData SchemeLoad
        {
            get { return schemeLoad_; }
            set
            {
                schemeLoad_ = value;
                OnPropertyChanged("SchemeLoad"); 
            }
        }
        /// <summary>Вариант нагружения</summary>
        public LoadCase Case
        {
            get { return case_; }
            set
            {
                case_ = value;
                OnPropertyChanged("Case");
            }
        }
        /// <summary>Доля постоянного нагружения от полного нагружения</summary>
        public DataCell LongTermParticipation
        {
            get { return permanentPart_; }
            set
            {
                permanentPart_ = value;
                OnPropertyChanged("LongTermParticipation");
            }
        }
        /// <summary>Задавать максимальный прогиб абсолютным значением</summary>
        public bool UseAbsoluteValue
        {
            get { return useAbsoluteValue_; }
            set
            {
                useAbsoluteValue_ = value;
                // Switching the mode changes which of MaxDeflectionFactor and MaxDeflectionValue
                // drives MaxDeflection. This setter announces the two names given here.
                OnPropertyChanged("ShowKghGraph");
                OnPropertyChanged("DrawChart");
            }
        }
        /// <summary>Максимальный прогиб</summary>
        public DataCell MaxDeflectionFactor
        {
            get { return maxDeflectionFac_; }
            set
            {
                maxDeflectionFac_ = value;
                // MaxDeflection is derived from this factor, so its listeners and those of
                // NeedPassSecondState are told to refresh.
                OnPropertyChanged("MaxDeflection");
                OnPropertyChanged("NeedPassSecondState");
            }
        }
        /// <summary>Значение, задающее максимальный прогиб</summary>
        public DataCell MaxDeflectionValue
        {
            get { return maxDeflectionVal_; }
            set
            {
                // Used by MaxDeflection only when UseAbsoluteValue is true. Unlike the factor, it
                // does not follow later changes to Lo.
                maxDeflectionVal_ = value;
                OnPropertyChanged("MaxDeflection");
                OnPropertyChanged("NeedPassSecondState");
            }
        }
        /// <summary>
        /// Derived on every read from lo_ and one of the two stored limits, which are serialized
        /// instead, so it is excluded from XML.
        /// </summary>
        [XmlIgnore]
        public DataCell MaxDeflection
        {
            get
            {
                // In factor mode the limit is span divided by factor. For example, Lo = 6000 with
                // factor 250 gives 24. A new DataCell is built on each read, so changing Lo later
                // changes the result. With double division, a zero factor yields infinity or NaN
                // rather than an exception.
                if (!UseAbsoluteValue)
                    return new DataCell((double)lo_ / (double)MaxDeflectionFactor);
                else 
                    return MaxDeflectionValue;
            }
            set
            {
                // The conversion is inverted here: factor = Lo / value. For example, Lo = 6000 and
                // a value of 24 store a factor of 250. The assignment goes through the
                // MaxDeflectionFactor or MaxDeflectionValue property, so its notifications fire as
                // well.
                if (!UseAbsoluteValue)
                    MaxDeflectionFactor = new DataCell((double)lo_ / (double)value);
                else 
                    MaxDeflectionValue = value;
                OnPropertyChanged("UseAbsoluteValue");
            }
        }

        /// <summary>Возраст бетона</summary>
        public DataCell ConcreteAge
        {
            get { return concreteAge_; }
            set
            {
                concreteAge_ = value;
                OnPropertyChanged("ConcreteAge");
            }
        }
        /// <summary>Возраст бетона на момент первого нагружения</summary>
        public DataCell FirstLoadAge
        {
            get { return firstLoadAge_; }
            set
            {
                firstLoadAge_ = value;
                OnPropertyChanged("FirstLoadAge");
            }
        }
        /// <summary>Относительная влажность воздуха окружающей среды в %</summary>
        public DataCell RH
        {
            get { return relativeHumidity_; }
            set
            {
                relativeHumidity_ = value;
                OnPropertyChanged("RH");
            }
        }
        public bool IsVerificationNotRequired
        {
            get { return isVerificationNotRequired_; }
            set
            {
                isVerificationNotRequired_ = value;
                OnPropertyChanged("IsVerificationNotRequired");
            }
        }
        /// <summary>Не производить проверку(если значения констант отличаются от таблициных)</summary>
        public bool SkipVerificationCheck
        {
            get { return noCheck_; }
            set
            {
                noCheck_ = value;
                OnPropertyChanged("SkipVerificationCheck");
            }
        }

        /// <summary>Прогиб, мм</summary>
        public DataCell Deflection
        {
            get { return deflection_; }
            set
            {
                deflection_ = value;
                OnPropertyChanged("Deflection");
            }
        }

        /// <summary>Коэффициент ползучести при действии постоянных нагрузок</summary>
        public DataCell Fi
        {
            get { return fi_; }
            set
            {
                fi_ = value;
                OnPropertyChanged("Fi");
            }
        }

        public DataCell Ro
        {
            get { return ro_; }
            set
            {
                ro_ = value;
                OnPropertyChanged("Ro");
            }
        }

        /// <summary> Схема</summary>
        public System.Windows.Style SchemeIcon
        {
            get
            {
                try
                {
                    // Looks up a WPF Style keyed by the current scheme type. Any exception from
                    // the lookup is swallowed and null is returned, so the view simply gets no
                    // style.
                    return EC2RC.Classes.DeflectionStyles.Styles[schemeType_];
                }
                catch
                {
                    return null;
                }
            }
        }

        public DataCell AlphaE
        {
            get { return alphaE_; }
            set
            {
                alphaE_ = value;
                OnPropertyChanged("AlphaE");
            }
        }
        public DataCell B1
        {
            get { return b1_; }
            set
            {
                b1_ = value;
                OnPropertyChanged("B1");
            }
        }

        public DataCell Ecs
        {
            get { return ecs_; }
            set
            {
                ecs_ = value;
                OnPropertyChanged("Ecs");
            }
        }
        public DataCell B2
        {
            get { return b2_; }
            set
            {
                b2_ = value;
                OnPropertyChanged("B2");
            }
        }

        #endregion

        #region Constructors

        /// <summary> Конструктор класса для сериализации </summary>
        public DeflectionData()
        {
            // Used by XmlSerializer, which needs a parameterless constructor. It sets the type
            // through the property so K follows the same rule as any other type change, and the
            // serializer then assigns the stored members afterwards.
            SchemeType = DeflectionType.SsbUni;
        }

        /// <summary> Конструктор класса </summary>
        public DeflectionData(DeflectionType schemeType)
        {
            // Going through the property means K is set to 0.4 for cantilever types and to 1
            // otherwise, while the remaining fields keep their initializer values.
            SchemeType = schemeType;
        }
        #endregion

    }
}
