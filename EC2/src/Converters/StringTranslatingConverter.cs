/*
 * Translates a bound value by using its string form as a resource key. The key is looked up in a
 * resource set for BraveRex.Culture.CurrentCulture. Resource sets are loaded from the application
 * resource manager on first use for each culture. They are then cached by culture name, so later
 * conversions in that culture skip the load.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Data;
using System.Globalization;
using System.Resources;

namespace EC2.Converters
{
    public class StringTranslatingConverter : IValueConverter
    {
        #region Public
        #endregion

        #region Private
        /// <summary>
        /// Maps each culture's string name to its loaded resource set, and entries are never
        /// removed.
        /// </summary>
        private Dictionary<string, ResourceSet> _currentCultureResourceSet;
        #endregion

        #region Constructors
        public StringTranslatingConverter()
        {
            _currentCultureResourceSet = new Dictionary<string, ResourceSet>();
        }
        #endregion

        #region Methods
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ResourceSet resources;
            // The key is BraveRex.Culture.CurrentCulture, not the culture argument passed in by the
            // binding.
            if (_currentCultureResourceSet.ContainsKey(BraveRex.Culture.CurrentCulture.ToString()))
                _currentCultureResourceSet.TryGetValue(BraveRex.Culture.CurrentCulture.ToString(), out resources);
            else
            {
                // Runs only on a cache miss, so each culture's set is loaded once per converter
                // instance.
                resources = BraveRex.Culture.GetLocalizedResourcesSet(EC2.Properties.Resources.ResourceManager, BraveRex.Culture.CurrentCulture);
                _currentCultureResourceSet.Add(BraveRex.Culture.CurrentCulture.ToString(), resources);
            }
                                          
            // A null value throws here, and a key absent from the set makes GetString return null.
            return resources.GetString(value.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Translation is one-way only.
            throw new NotImplementedException();
        }
        #endregion
    }
}
