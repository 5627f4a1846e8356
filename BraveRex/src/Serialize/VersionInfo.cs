/*
 * Records which application type and version produced a file, plus a file format number, and
 * renders them as one descriptive string. The nested Version class holds a major/minor pair, given
 * directly or parsed from a dotted string, and orders pairs by major first, then minor. The
 * VersionInfo constructor asks Workspace for the application type and starts the version at 0.0,
 * falling back to Unknown if that lookup throws. ToString combines the type, both version parts
 * and the format number.
 */
using System;
using System.IO;
using System.Linq;


namespace BraveRex.Serialize
{
    public class VersionInfo
    {
        #region Constants & Properites

        /// <summary>
        /// Placeholder {0} takes the type name, {1}.{2} the major and minor parts, and {3} the file
        /// format number.
        /// </summary>
        private static readonly string VersionStringFormat = "Application Type: {0}, Version: {1}.{2}, File Format: {3}";

        private AppType _appType;

        public AppType ApplicationType
        {
            get { return _appType; }
            set { _appType = value; }
        }

        public class Version : IComparable
        {
            private static readonly string VersionStringFormat = "{0}.{1}";

            private int _major;

            public int Major
            {
                get { return _major; }
                set { _major = value; }
            }

            private int _minor;

            public int Minor
            {
                get { return _minor; }
                set { _minor = value; }
            }

            public Version()
            {
                _major = 0;
                _minor = 0;
            }

            public Version(int major, int minor)
            {
                _major = major;
                _minor = minor;
            }

            public Version(string versionFromAssembly)
            {
                if (!string.IsNullOrEmpty(versionFromAssembly) && versionFromAssembly.Split('.').Length > 2)
                {
                    string[] versions = versionFromAssembly.Split('.');
                    _major = Convert.ToInt32(versions[0]);
                    _minor = Convert.ToInt32(versions[1]);
                }
                else
                {
                    _major = 0;
                    _minor = 0;
                }
            }

            /// <summary>
            /// Major decides unless equal, then minor, e.g. 2.1 vs 1.9 returns 1 and 2.1 vs 2.3
            /// returns -1; the cast throws InvalidCastException for an argument that is not a
            /// Version.
            /// </summary>
            public int CompareTo(object obj)
            {
                Version v2 = (Version)obj;

                // If the major version numbers are different
                if (Major != v2.Major)
                {
                    // Return the compare the major version numbers
                    return Major > v2.Major ? 1 : -1;
                }
                else if (Minor != v2.Minor)
                {
                    return Minor > v2.Minor ? 1 : -1;
                }

                return 0;
            }

            public override bool Equals(object other)
            {
                // Equality is defined by operator ==, so two separate instances with the same
                // major and minor are equal.
                return this == (Version)other;
            }

            public override int GetHashCode()
            {
                // Equal versions always hash alike, but distinct ones can collide, e.g. 1.2 and
                // 2.1 both hash to 3.
                return _major ^ _minor;
            }

            public static bool operator ==(Version v1, Version v2)
            {
                // If the major and minor version numbers match then the verions match
                return v1._major == v2._major && v1._minor == v2._minor;
            }

            public static bool operator !=(Version v1, Version v2)
            {
                // If the major or minor version numbers don't match then the verions don't match
                return v1._major != v2._major || v1._minor != v2._minor;
            }

            /// <summary>
            /// Uses the same major-then-minor order as CompareTo, e.g. 1.9 &lt; 2.0 is true because
            /// the major part wins.
            /// </summary>
            public static bool operator <(Version v1, Version v2) // Less than
            {
                if (v1._major < v2._major)
                {
                    return true;
                }
                else if (v1._major == v2._major && v1._minor < v2._minor)
                {
                    return true;
                }

                return false;
            }

            public static bool operator >(Version v1, Version v2) // Greater than
            {
                if (v1._major > v2._major)
                {
                    return true;
                }
                else if (v1._major == v2._major && v1._minor > v2._minor)
                {
                    return true;
                }

                return false;
            }

            public override string ToString()
            {
                return string.Format(VersionStringFormat, _major, _minor);
            }
        }

        private Version _appVersion;

        public Version ApplicationVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        private uint _fileFormatVersion;

        public uint FileVersion
        {
            get { return _fileFormatVersion; }
            set { _fileFormatVersion = value; }
        }
        #endregion
        /// <summary>
        /// On success the file format version keeps its default of 0; the catch sets all three
        /// fields so the object is usable even when the application type cannot be determined.
        /// </summary>
        public VersionInfo()
        {
            try
            {
                // Determine the application type from the application
                _appType = Workspace.GetApplicationType();

                // Initialize the application version
                _appVersion = new Version();
            }
            catch
            {
                // Init the file format version
                _fileFormatVersion = 0;

                // Init the version data to unknown
                _appType = AppType.Unknown;

                // Init the version data to zero
                _appVersion = new Version();
            }
        }

        public override string ToString()
        {
            // E.g. an Unknown type at version 2.5 with format 3 gives "Application Type: Unknown,
            // Version: 2.5, File Format: 3".
            return string.Format(VersionStringFormat, ApplicationType.ToString(), _appVersion.Major, _appVersion.Minor, _fileFormatVersion);
        }
    }
}
