using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace BraveRex.Data
{
    /// <summary>
    /// The display names of the members of an enum, read from the Properties.Resources of the
    /// enum's assembly under the member name, in the culture given when the map is built; a member
    /// with no resource shows its own name.
    /// </summary>
    public class EnumToValueMap<T> where T : struct
    {
        public class EnumValuePair<TKey>
        {
            public TKey Key { get; set; }

            public string Value { get; set; }

            public override string ToString()
            {
                return Value;
            }
        }

        private static EnumToValueMap<T> names;

        /// <summary>
        /// The shared map; derived maps set their own instance here, else a plain map is built on
        /// first use.
        /// </summary>
        public static EnumToValueMap<T> Names
        {
            get { return names ?? (names = new EnumToValueMap<T>()); }
            set { names = value; }
        }

        /// <summary>
        /// The lists of names, by culture name.
        /// </summary>
        protected readonly Dictionary<string, ObservableCollection<EnumValuePair<T>>> m_Strings = new Dictionary<string, ObservableCollection<EnumValuePair<T>>>();

        private readonly CultureInfo culture;

        public EnumToValueMap()
            : this(CultureInfo.CurrentUICulture)
        {
        }

        public EnumToValueMap(CultureInfo culture)
        {
            this.culture = culture ?? CultureInfo.CurrentUICulture;
            var strings = new ObservableCollection<EnumValuePair<T>>();
            Assembly assembly = typeof(T).Assembly;
            Create(strings, new ResourceManager(assembly.GetName().Name + ".Properties.Resources", assembly), this.culture);
            m_Strings[this.culture.Name] = strings;
        }

        public virtual ObservableCollection<EnumValuePair<T>> Strings
        {
            get { return m_Strings[culture.Name]; }
        }

        public string this[T value]
        {
            get { return ToString(value); }
        }

        public virtual string ToString(T value)
        {
            return GetName(value);
        }

        public string GetName(T value)
        {
            EnumValuePair<T> pair = GetPair(value);
            return pair != null ? pair.Value : value.ToString();
        }

        public EnumValuePair<T> GetPair(T value)
        {
            return Strings.FirstOrDefault(pair => pair.Key.Equals(value));
        }

        protected virtual void Create(ObservableCollection<EnumValuePair<T>> strings, ResourceManager manager, CultureInfo culture)
        {
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                string name = value.ToString();
                string text;
                try
                {
                    text = manager.GetString(name, culture);
                }
                catch (MissingManifestResourceException)
                {
                    text = null;
                }
                strings.Add(new EnumValuePair<T> { Key = value, Value = text ?? name });
            }
        }
    }
}
