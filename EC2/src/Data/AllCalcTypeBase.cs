/*
 * Stores a calculation's load type and deflection scheme, raising change notifications when either
 * is set. Each setter also notifies Current, a virtual property that derived classes can override
 * to return data for the chosen pair; here it returns null.
 */
using BraveRex.Data;
using System.Xml.Serialization;
using System.Windows;

namespace EC2.Data
{
    public abstract class AllCalcTypeBase : BraveRex.Data.BaseData
    {
        private LoadsType _LoadType = LoadsType.SimpleBending;
        public LoadsType LoadType
        {
            get { return this._LoadType; }
            set
            {
                this._LoadType = value;
                this.OnPropertyChanged(nameof(LoadType));
                // Current is derived from LoadType, so listeners bound to Current must re-read it.
                this.OnPropertyChanged(nameof(Current));
            }
        }
        private DeflectionType _SchemeType;
        public DeflectionType SchemeType
        {
            get { return this._SchemeType; }
            set
            {
                this._SchemeType = value;
                this.OnPropertyChanged(nameof(SchemeType));
                this.OnPropertyChanged(nameof(Current));
            }
        }
        protected AllCalcTypeBase()
        {
        }
        public virtual AllCalcTypeData Current
        {
            // Without an override there is no matching data, so callers must handle null.
            get { return null; }
        }
    }
}
