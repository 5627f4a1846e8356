/*
 * Holds the inputs and results for sizing shear reinforcement as DataCell, selector and flag
 * properties. Each setter stores the value and then raises OnPropertyChanged with the property's
 * name, so bound listeners refresh. CtgTheta is the only value the class constrains. Its setter
 * clamps it between 1.0 and an upper limit that depends on the national annex, and
 * OnNationalAnnexChanged applies that limit again when the annex changes, using the incoming
 * annex's name. The constructor gives every cell a default, so no reference property starts out
 * null.
 */
using System;
using BraveRex;
using BraveRex.Data;

namespace EC2.Data
{
    /// <summary>
    /// Основные данные назначения поперечного армирования.
    /// </summary>
    public class ShearData : BaseData
    {
        private DataCell mShearSpacing;
        private DataCell mMaxShearSpacing;
        /// <summary>
        /// The constructor sets this to 2; as a uint it cannot go negative, and the setter accepts
        /// zero unchanged.
        /// </summary>
        private uint mNumberOfArms;
        private DataCellSelector mInclination;
        private DataCell mCtgTheta;        
        private DataCell mCrd;
        private DataCell mVrdc;
        private DataCell mRomin;
        private DataCell mTrdc;

        /// <summary>
        /// Шаг поперечного армирования.
        /// </summary>
        public DataCell Spacing
        {
            get { return mShearSpacing; }
            set
            {
                mShearSpacing = value;
                OnPropertyChanged(nameof(Spacing));
            }
        }

        /// <summary>
        /// Максимальный шаг поперечного армирования.
        /// </summary>
        public DataCell MaxSpacing
        {
            get { return mMaxShearSpacing; }
            set
            {
                mMaxShearSpacing = value;
                OnPropertyChanged(nameof(MaxSpacing));
            }
        }
        
        /// <summary>
        /// Количество воспринимающих скальвание ветвей.
        /// </summary>
        public uint NumberOfArms
        {
            get { return mNumberOfArms; }
            set
            {
                mNumberOfArms = value;
                OnPropertyChanged(nameof(NumberOfArms));
            }
        }

        /// <summary>
        /// Наклон ветвей.
        /// </summary>
        public DataCellSelector Inclination
        {
            get { return mInclination; }
            set
            {
                // The new selector is attached to the one it replaces before the field is
                // overwritten, while the old reference is still held; a null value skips the
                // attach but is still stored.
                if (value != null)
                    value.AttachTo(mInclination, false);
                mInclination = value;
                OnPropertyChanged(nameof(Inclination));
            }
        }

        /// <summary>
        /// Котангенс угла наклона сжатых подкосов.
        /// </summary>
        public DataCell CtgTheta
        {
            get { return mCtgTheta; }
            set
            {
                // The upper bound is 2.5 unless the current national annex is the None entry,
                // where it drops to 2.0; the lower bound is 1.0 in both cases. For example, 3.0
                // becomes 2.5 (or 2.0 under None) and 0.5 becomes 1.0.
                double maxValue = 2.5;
                if (Culture.CurrentNationalAnnexName == EC2.NationalAnnex.Strings.None)
                    maxValue = 2.0;
                if (value < 1.0)
                    value = 1.0;
                else if (value > maxValue)
                    value = maxValue;
                mCtgTheta = value;
                OnPropertyChanged(nameof(CtgTheta));
            }
        }

        /// <summary>
        /// Коэффициент C_Rd,c для прочности бетона на срез.
        /// </summary>
        public DataCell Crd
        {
            get { return mCrd; }
            set
            {
                mCrd = value;
                OnPropertyChanged(nameof(Crd));
            }
        }

        /// <summary>
        /// Прочность наклонного сечения со сжатыми подкосами на действие поперечной силы
        /// </summary>
        public DataCell Vrdc
        {
            get { return mVrdc; }
            set
            {
                mVrdc = value;
                OnPropertyChanged(nameof(Vrdc));
            }
        }

        /// <summary>
        /// Минимальный коэффициент поперечного армирования.
        /// </summary>
        public DataCell Romin
        {
            get { return mRomin; }
            set
            {
                mRomin = value;
                OnPropertyChanged(nameof(Romin));
            }
        }

        /// <summary>
        /// Напряжения слишком велики.
        /// </summary>
        public bool IsStressTooBig
        {
            get { return mIsStressTooBig; }
            set
            {
                mIsStressTooBig = value;
                OnPropertyChanged(nameof(IsStressTooBig));
            }
        }
        bool mIsStressTooBig = false;

        /// <summary>
        /// Армирование не требуется.
        /// </summary>
        public bool IsNotRequired
        {
            get { return mIsNotRequired; }
            set
            {
                mIsNotRequired = value;
                OnPropertyChanged(nameof(IsNotRequired));
            }
        }
        bool mIsNotRequired = false;
        /// <summary>
        /// Обновить зависимые данные при изменении нац.приложения.
        /// </summary>
        public void OnNationalAnnexChanged(object sender, BraveRex.CultureChangingEventArgs e)
        {
            // Null arguments, and changes of any culture type other than the national annex, leave
            // CtgTheta untouched.
            if (e == null)
                return;
            if (e.CultureType != CultureType.NationalAnnex)
                return;
            double maxValue = 2.5;
            // The limit comes from the incoming culture's name, not from
            // Culture.CurrentNationalAnnexName, which the CtgTheta setter reads.
            var langName = e.NextCulture.Name;
            if (langName == EC2.NationalAnnex.Strings.None)
                maxValue = 2.0;
            // This step can only lower the value: with a switch to None, 2.5 becomes 2.0 while 1.8
            // stays. Assigning through the property clamps again against the current annex and
            // raises the change notification, so the stored result meets both limits.
            CtgTheta = System.Math.Min(mCtgTheta, maxValue);
        }

        /// <summary>
        /// Значение T_Rd,c.
        /// </summary>
        public DataCell Trdc
        {
            get { return mTrdc; }
            set
            {
                mTrdc = value;
                OnPropertyChanged(nameof(Trdc));
            }
        }

        /// <summary>
        /// Инициализирует данные поперечного армирования.
        /// </summary>
        public ShearData()
        {
            mShearSpacing = new DataCell();
            mNumberOfArms = 2;
            mInclination = new DataCellSelector();
            // This is set through the field, so the setter's clamp is skipped; 2.0 lies within the
            // range for both limits the setter uses.
            mCtgTheta = new DataCell(2.0);
            mCrd = new DataCell(0.18);
            mVrdc = new DataCell();
            mRomin = new DataCell();
            mTrdc = new DataCell(0.0);
            mMaxShearSpacing = new DataCell();
            OnNationalAnnexChanged(null, null);
        }
    }
}
