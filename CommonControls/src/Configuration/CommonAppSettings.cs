using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml.Linq;

namespace CommonControls.Configuration
{
    /// <summary>
    /// Base of the application settings. Every public property is a setting: the constructor gives
    /// it its DefaultValue, then the settings file in GetConfPath() is read over it. Save writes
    /// the properties that carry no DoNotSave; properties that carry SkipThis are neither read nor
    /// written. A DoNotSave value that is edited in the file is read, and Save keeps it there.
    /// </summary>
    public abstract class CommonAppSettings : ICommonAppSettings
    {
        protected CommonAppSettings()
        {
            this.WorkingFolderName = String.Empty;
            this.ThisReference = this;
            this.ApplyDefaults();
            this.Load();
        }

        /// <summary>
        /// Each application hands out its own settings through a static Instance() of its own.
        /// </summary>
        public static CommonAppSettings Instance()
        {
            throw new ConfigurationNotImplementedException();
        }

        /// <summary>
        /// Returns the version number that a version text holds, e.g. "4.1.0.12" from
        /// "Version 4.1.0.12"; an empty string when it holds none.
        /// </summary>
        public static string ParsedVersionString(string versionInfo)
        {
            if (versionInfo == null)
            {
                return String.Empty;
            }
            Match match = Regex.Match(versionInfo, @"\d+(\.\d+)*");
            return match.Success ? match.Value : String.Empty;
        }

        /// <summary>
        /// The folder of the settings file.
        /// </summary>
        public virtual string GetConfPath()
        {
            throw new ConfigurationNotImplementedException();
        }

        /// <summary>
        /// The settings file: the class name with ".xml" in the configuration folder.
        /// </summary>
        private string ConfFileName
        {
            get { return Path.Combine(this.GetConfPath(), this.GetType().Name + ".xml"); }
        }

        [SkipThis]
        public string WorkingFolderName { get; set; }

        [SkipThis]
        public virtual string VersionInfo { get; set; }

        [SkipThis]
        public ICommonAppSettings ThisReference { get; set; }

        public void Load()
        {
            this.LoadMembers(null);
        }

        /// <summary>
        /// Returns every setting to its default value, then reads the file again.
        /// </summary>
        public void ReLoad()
        {
            this.ApplyDefaults();
            this.LoadMembers(null);
        }

        public void LoadMemberOnly(Expression<Func<object>> propertyNameLambda)
        {
            this.LoadMembers(MemberName(propertyNameLambda));
        }

        public void Save()
        {
            this.SaveMembers(null);
        }

        public void SaveMemberOnly(Expression<Func<object>> propertyNameLambda)
        {
            this.SaveMembers(MemberName(propertyNameLambda));
        }

        private static string MemberName(Expression<Func<object>> propertyNameLambda)
        {
            Expression body = propertyNameLambda.Body;
            if (body is UnaryExpression)
            {
                body = ((UnaryExpression)body).Operand;
            }
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>
        /// The settings of this class, the most derived property first where a name is declared
        /// twice.
        /// </summary>
        private IEnumerable<PropertyInfo> SettingProperties(string only)
        {
            List<string> names = new List<string>();
            for (Type type = this.GetType(); type != null; type = type.BaseType)
            {
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (names.Contains(property.Name))
                    {
                        continue;
                    }
                    names.Add(property.Name);
                    if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0
                        && !property.IsDefined(typeof(SkipThisAttribute), true)
                        && (only == null || only == property.Name))
                    {
                        yield return property;
                    }
                }
            }
        }

        private void ApplyDefaults()
        {
            foreach (PropertyInfo property in this.SettingProperties(null))
            {
                DefaultValueAttribute defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(property, typeof(DefaultValueAttribute), true);
                if (defaultValue != null)
                {
                    property.SetValue(this, defaultValue.Value, null);
                }
            }
        }

        private XDocument ReadFile()
        {
            string path = this.ConfFileName;
            if (!File.Exists(path))
            {
                return null;
            }
            try
            {
                return XDocument.Load(path);
            }
            catch (System.Xml.XmlException)
            {
                // A damaged file leaves the values as they are; the next Save writes a new one.
                return null;
            }
        }

        private void LoadMembers(string only)
        {
            lock (this)
            {
                XDocument document = this.ReadFile();
                if (document == null)
                {
                    return;
                }
                foreach (PropertyInfo property in this.SettingProperties(only))
                {
                    XElement element = document.Root.Element(property.Name);
                    if (element != null)
                    {
                        try
                        {
                            TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                            property.SetValue(this, converter.ConvertFromInvariantString(element.Value), null);
                        }
                        catch (Exception)
                        {
                            // A value that does not convert keeps the current one.
                        }
                    }
                }
            }
        }

        private void SaveMembers(string only)
        {
            lock (this)
            {
                XDocument document = this.ReadFile() ?? new XDocument(new XElement(this.GetType().Name));
                foreach (PropertyInfo property in this.SettingProperties(only))
                {
                    if (property.IsDefined(typeof(DoNotSaveAttribute), true))
                    {
                        continue;
                    }
                    TypeConverter converter = TypeDescriptor.GetConverter(property.PropertyType);
                    document.Root.SetElementValue(property.Name, converter.ConvertToInvariantString(property.GetValue(this, null)) ?? String.Empty);
                }
                Directory.CreateDirectory(this.GetConfPath());
                document.Save(this.ConfFileName);
            }
        }
    }
}
