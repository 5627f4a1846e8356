using System;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;

namespace EC2.Data.Core
{
    /// <summary>
    /// Supplies the display name, variant name, icon style and page for each design type T.
    /// </summary>
    public abstract class CalculationGroupBase<T>
    {
        public abstract String Name(T designType);
        public abstract String IssueName(T designType);
        public abstract Style Icon(T designType);
        public abstract Page Page(T designType);

        /// <summary>
        /// Constructor hook of the groups; the base has nothing to set up.
        /// </summary>
        protected void Initialize()
        {
        }
    }
}
