using System;
using System.Xml.Serialization;

namespace  EC2.Data
{

 
    /// <summary>
    /// Данные о приложенных нагрузках.
    /// </summary>
    public class LoadData : BraveRex.Data.BaseData, IUnitUpDate
    {

        #region Свойства

        /// <summary>
        /// Тип сил и моментов.
        /// </summary>
        public LoadsType Type
        {
            // Changing the type changes which fields IsEmpty and IsEqualTo look at.
            set
            {
                type = value; OnPropertyChanged(nameof(Type));
            }
            get { return type; }
        }

        /// <summary>
        /// Момент с осью параллельной Z, действующий в сечении.
        /// </summary>
        public BraveRex.Data.DataCell M
        {
            set
            {
                m = value; OnPropertyChanged(nameof(Type));
            }
            get { return m; }
        }

        /// <summary>
        /// Минимальный момент.
        /// </summary>
        public BraveRex.Data.DataCell Mmin
        {
            set
            {
                // MMinMaxPresenter is derived from Mmin and Mmax, so it must be refreshed whenever
                // either of them changes.
                mMin = value;  OnPropertyChanged(nameof(Type)); OnPropertyChanged(nameof(MMinMaxPresenter));
            }
            get { return mMin; }
        }

        /// <summary>
        /// Максимальный момент.
        /// </summary>
        public BraveRex.Data.DataCell Mmax
        {
            set
            {
                // The same refresh applies here, so the combined table cell stays in step with
                // Mmax.
                mMax = value; OnPropertyChanged(nameof(Type)); OnPropertyChanged(nameof(MMinMaxPresenter));
            }
            get { return mMax; }
        }

        /// <summary>
        /// Представление свойств Mmin и Mmax в одном поле, для отображения в одном поле в таблице.
        /// </summary>
        [XmlIgnore]
        public double MMinMaxPresenter
        {
            set
            {
                // An input of zero changes neither Mmin nor Mmax. The notification below still
                // fires, so the cell shows the previous value again.
                if (value != 0)
                {
                    // The sign of the value chooses the field. A negative value goes to Mmin and a
                    // positive one goes to Mmax, and the other field is cleared. Only one of the
                    // two stays nonzero when set through this property.
                    if (value < 0)
                    {
                        // Mmin is assigned before Mmax is cleared. Each setter raises its own
                        // notifications, so the presenter is refreshed after each step.
                        Mmin = (BraveRex.Data.DataCell)value;
                        Mmax = (BraveRex.Data.DataCell)0d;
                    }
                    else
                    {
                        Mmax = (BraveRex.Data.DataCell)value;
                        Mmin = (BraveRex.Data.DataCell)0d;
                    }
                }
                OnPropertyChanged(nameof(MMinMaxPresenter));
            }
            get
            {
                // A nonzero Mmin takes priority. If both are nonzero, for example when they were
                // set directly, the getter shows Mmin and hides Mmax.
                if ((double)Mmin != 0) return (double)Mmin;
                return (double)Mmax;
            }
        }

        /// <summary>
        /// Момент с осью параллельной X, действующий в сечении.
        /// </summary>
        public BraveRex.Data.DataCell Mx
        {
            set
            {
                mx = value; OnPropertyChanged(nameof(Type));
            }
            get { return mx; }
        }

        /// <summary>
        /// Момент с осью параллельной Y, действующий в сечении.
        /// </summary>
        public BraveRex.Data.DataCell My
        {
            set
            {
                my = value; OnPropertyChanged(nameof(Type));
            }
            get { return my; }
        }

        /// <summary>
        /// Момент с осью параллельной Z, действующий в сечении
        /// </summary>
        public BraveRex.Data.DataCell Mz
        {
            set
            {
                mz = value; OnPropertyChanged(nameof(Type));
            }
            get { return mz; }
        }

        /// <summary>
        /// Осевая сила.
        /// </summary>
        public BraveRex.Data.DataCell N
        {
            set
            {
                n = value; OnPropertyChanged(nameof(Type));
            }
            get { return n; }
        }

        /// <summary>
        /// Крутящий момент. Сохраняется только положительное значение.
        /// </summary>
        public BraveRex.Data.DataCell T
        {
            set
            {
                // Only a strictly positive value is stored. Zero or a negative value leaves the
                // previous torsion unchanged, but a notification is still raised.
                if ((double)value > 0)
                {
                    t = value;
                }

                OnPropertyChanged(nameof(Type));
            }
            get { return t; }
        }

        /// <summary>
        /// Минимальная осевая сила.
        /// </summary>
        public BraveRex.Data.DataCell Nmin
        {
            set
            {
                nMin = value; OnPropertyChanged(nameof(Type));
            }
            get { return nMin; }
        }

        /// <summary>
        /// Максимальная осевая сила.
        /// </summary>
        public BraveRex.Data.DataCell Nmax
        {
            set
            {
                nMax = value; OnPropertyChanged(nameof(Type));
            }
            get { return nMax; }
        }

        /// <summary>
        /// Перерезывающая сила.
        /// </summary>
        public BraveRex.Data.DataCell V
        {
            set
            {
                v = value; OnPropertyChanged(nameof(V));
            }
            get { return v; }
        }

        /// <summary>
        /// Признак отсутствия изменяемых данных.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // Which fields count depends on the product mode. Without external forces, each
                // known load type checks only its own fields, and any fields outside that set are
                // ignored.
                if (!(EC2.ProductSpecific.IsExternalForces))
                {
                    switch (Type)
                    {
                        case LoadsType.AxialForce:
                            {
                                return (double)N == 0;
                            }
                        case LoadsType.SimpleBending:
                            {
                                return (double)Mmin == 0 & (double)Mmax == 0;
                            }
                        case LoadsType.ShearAndTorsion:
                            {
                                return (double)N == 0 & (double)V == 0;
                            }
                        case LoadsType.AxialForceWithBending:
                            {
                                return (double)M == 0 & (double)N == 0;
                            }
                        case LoadsType.AxialForceWithBiaxialBending:
                            {
                                return (double)My == 0 & (double)Mz == 0 & (double)N == 0;
                            }
                    }
                    // Only a load type not listed above reaches this point. A nonzero M or Mmin
                    // makes the set non-empty before the shared check runs.
                    if (((double)M != 0) | ((double)Mmin != 0))
                    {
                        return false;
                    }
                }
                // In external-forces mode this is the only check. M, Mmin and T are not part of
                // it, so a value in them alone still reports empty.
                return (((double)Mmax == 0) & ((double)Mx == 0) & ((double)My == 0) & ((double)Mz == 0) & ((double)N == 0) & ((double)Nmin == 0) & ((double)Nmax == 0) & ((double)V == 0));
            }
        }

        #endregion Свойства

        #region Конструктор

        /// <summary>
        /// Конструктор.
        /// </summary>
        public LoadData()
        {
        }
        #endregion Конструктор

        #region Методы

        /// <summary>
        /// Сравнение с другими данными о нагрузках с допуском в единицу.
        /// </summary>
        public bool IsEqualTo(LoadData other)
        {
            // The comparison follows the same split as IsEmpty. For a known load type, only that
            // type's fields decide the result. For other types, M must match before the shared
            // comparison runs.
            if (other == null)
            {
                return false;
            }
            if (!(EC2.ProductSpecific.IsExternalForces))
            {
                // Two sets with different load types are never equal, even if every value is the
                // same.
                if (Type != other.Type)
                {
                    return false;
                }
                switch (Type)
                {
                    case LoadsType.AxialForce:
                        {
                            return AreClose(N, other.N);
                        }
                    case LoadsType.SimpleBending:
                        {
                            return AreClose(Mmin, other.Mmin) && AreClose(Mmax, other.Mmax);
                        }
                    case LoadsType.ShearAndTorsion:
                        {
                            return AreClose(N, other.N) && AreClose(V, other.V);
                        }
                    case LoadsType.AxialForceWithBending:
                        {
                            return AreClose(M, other.M) && AreClose(N, other.N);
                        }
                    case LoadsType.AxialForceWithBiaxialBending:
                        {
                            return AreClose(My, other.My) && AreClose(Mz, other.Mz) && AreClose(N, other.N);
                        }
                }
                // M is compared only on this path. The external-forces path below does not compare
                // M.
                if (!AreClose(M, other.M))
                {
                    return false;
                }
            }
            // T is not compared here, so two sets that differ only in torsion compare as equal.
            return AreClose(N, other.N)
                && AreClose(Mmin, other.Mmin)
                && AreClose(Mmax, other.Mmax)
                && AreClose(Nmin, other.Nmin)
                && AreClose(Nmax, other.Nmax)
                && AreClose(My, other.My)
                && AreClose(Mz, other.Mz)
                && AreClose(Mx, other.Mx)
                && AreClose(V, other.V);
        }

        /// <summary>
        /// Обновление отображения при смене единиц измерения.
        /// </summary>
        public void UnitUpDate()
        {
            // DataCell values are shown in the current units, so every displayed load property is
            // raised again to make bound cells reformat. Type and MMinMaxPresenter are not
            // included in this list.
            OnPropertyChanged(nameof(M));
            OnPropertyChanged(nameof(N));
            OnPropertyChanged(nameof(T));
            OnPropertyChanged(nameof(Mmin));
            OnPropertyChanged(nameof(Mmax));
            OnPropertyChanged(nameof(V));
            OnPropertyChanged(nameof(Nmin));
            OnPropertyChanged(nameof(Nmax));
            OnPropertyChanged(nameof(Mx));
            OnPropertyChanged(nameof(My));
            OnPropertyChanged(nameof(Mz));
        }

        /// <summary>
        /// Значения отличаются меньше чем на единицу.
        /// </summary>
        private static bool AreClose(BraveRex.Data.DataCell first, BraveRex.Data.DataCell second)
        {
            // The tolerance is absolute, so it depends on the unit the stored value uses. For
            // example, 100.4 and 101.2 are close (difference 0.8), while 100.0 and 101.0 are not,
            // because the difference is not strictly less than 1.
            return System.Math.Abs((double)first - (double)second) < 1d;
        }

        #endregion Методы

        #region Члены

        /// <summary>
        /// Тип сил и моментов.
        /// </summary>
        private LoadsType type = LoadsType.SimpleBending;

        /// <summary>
        /// Момент с осью параллельной Z, действующий в сечении.
        /// </summary>
        private BraveRex.Data.DataCell m = new BraveRex.Data.DataCell();

        /// <summary>
        /// Минимальный момент.
        /// </summary>
        private BraveRex.Data.DataCell mMin = new BraveRex.Data.DataCell();

        /// <summary>
        /// Максимальный момент.
        /// </summary>
        private BraveRex.Data.DataCell mMax = new BraveRex.Data.DataCell();

        /// <summary>
        /// Момент с осью параллельной X, действующий в сечении.
        /// </summary>
        private BraveRex.Data.DataCell mx = new BraveRex.Data.DataCell();

        /// <summary>
        /// Момент с осью параллельной Y, действующий в сечении.
        /// </summary>
        private BraveRex.Data.DataCell my = new BraveRex.Data.DataCell();

        /// <summary>
        /// Момент с осью параллельной Z, действующий в сечении
        /// </summary>
        private BraveRex.Data.DataCell mz = new BraveRex.Data.DataCell();

        /// <summary>
        /// Осевая сила.
        /// </summary>
        private BraveRex.Data.DataCell n = new BraveRex.Data.DataCell();

        /// <summary>
        /// Крутящий момент.
        /// </summary>
        private BraveRex.Data.DataCell t = new BraveRex.Data.DataCell();

        /// <summary>
        /// Минимальная осевая сила.
        /// </summary>
        private BraveRex.Data.DataCell nMin = new BraveRex.Data.DataCell();

        /// <summary>
        /// Максимальная осевая сила.
        /// </summary>
        private BraveRex.Data.DataCell nMax = new BraveRex.Data.DataCell();

        /// <summary>
        /// Перерезывающая сила.
        /// </summary>
        private BraveRex.Data.DataCell v = new BraveRex.Data.DataCell();
        #endregion Члены
    }
}
