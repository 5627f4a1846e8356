namespace BraveRex.Reporting
{
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;

    /// <summary>
    /// Enables the client to define the way that strings need to be replaced in the HTML-Templates
    /// </summary>
    public class StringReplacer : IEnumerable<Pair<string, ColoredString>>
    {
        /// <summary>
        /// Initializes a new instance.
        /// </summary>
        public StringReplacer()
        {
            // Every instance starts with no template name and no section; blocks created by
            // AddDynamicBlock rely on these defaults.
            this.OldName = null;
            this.hasSection = false;
            this.stringDictionary = new Dictionary<string, ColoredString>();

            this.removedStringDictionary = new Dictionary<string, ColoredString>();
            this.blockList = new List<StringReplacer>();
            imageDictionary = new Dictionary<string, string>();
        }

        private Dictionary<string, ColoredString> stringDictionary;
        private Dictionary<string, ColoredString> removedStringDictionary;
        private List<StringReplacer> blockList;
        private Dictionary<string, string> imageDictionary;

        #region IEnumerable Members

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An enumerator that can be used to iterate through the collection.</returns>
        public IEnumerator<Pair<string, ColoredString>> GetEnumerator()
        {
            // Only text values are enumerated; images, blocks and removed strings are not
            // included. The dictionary must not be changed while this enumeration runs.
            foreach (string name in this.stringDictionary.Keys)
            {
                yield return new Pair<string, ColoredString>(name, this.stringDictionary[name]);
            }
        }

        /// <summary>
        /// Returns an enumerator that iterates through the collection.
        /// </summary>
        /// <returns>An <see cref="T:System.Collections.IEnumerator"></see> object that can be used to iterate through the collection.</returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion

        /// <summary>
        /// Gets/Sets the replacement string by the name
        /// </summary>
        public ColoredString this[string name]
        {
            get
            {
                ColoredString value = null;

                // Missing names yield null instead of throwing, so callers cannot tell an absent
                // name from one stored with a null value.
                if (this.stringDictionary.TryGetValue(name, out value))
                {
                    return value;
                }
                return null;
            }
            // The setter overwrites silently and, unlike RemoveReplacementString, keeps no copy of
            // the previous value.
            set { this.stringDictionary[name] = value; }
        }

        /// <summary>
        /// Determines whether if replacement string presents by the name
        /// </summary>
        public bool ContainsString(string name)
        {
            return this.stringDictionary.ContainsKey(name);
        }

        /// <summary>
        /// Gets/Sets the name of the HTML-Template
        /// </summary>
        public string Name { get => htmlName; set => htmlName = value; }
        private string htmlName;

        /// <summary>
        /// Gets/Sets the old name of the HTML-Template
        /// </summary>
        public string OldName { get; set; }

        /// <summary>
        /// Gets/Sets the path to HTML-Template
        /// </summary>
        public string PathToTemplate { get => htmlPathFragment; set => htmlPathFragment = value; }

        private string htmlPathFragment;

        /// <summary>
        /// Gets/Sets the path to the INI-file assigned to HTML-Template
        /// </summary>
        public string PathToINI { get => iniPathFragment; set => iniPathFragment = value; }

        private string iniPathFragment;

        /// <summary>
        /// Gets the path to HTML-Template
        /// </summary>
        public string PathToTemplateFull
        {
            get
            {
                // Unlike PathToINIFull, an empty template path is not treated as absent here and
                // is still passed on for localization.
                if (this.PathToTemplate != null)
                {
                    return Culture.GetLocalizedFileName(Workspace.GetDataFolder(Workspace.SubFolderType.Templates), this.PathToTemplate,
                                                        CultureType.ReportCulture);
                }
                else return null;
            }
        }

        /// <summary>
        /// Gets the INI file path assigned by template html file
        /// </summary>
        public string PathToINIFull
        {
            get
            {
                // An explicit settings path takes precedence; otherwise the settings file is
                // assumed to sit beside the template with the template's extension swapped.
                if (!string.IsNullOrEmpty(PathToINI))
                {
                    return Culture.GetLocalizedFileName(Workspace.GetDataFolder(Workspace.SubFolderType.Templates),
                                                        PathToINI, CultureType.ReportCulture);
                }
                else if (!string.IsNullOrEmpty(PathToTemplate))
                {
                    // ChangeExtension replaces only the last extension of the template path, or
                    // appends one if it has none.
                    return Culture.GetLocalizedFileName(
                        Workspace.GetDataFolder(Workspace.SubFolderType.Templates),
                        Path.ChangeExtension(PathToTemplate, BraveRex.R.Strings.SimpleReportIni),
                        CultureType.ReportCulture);
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Gets/Sets the flag of simple reports
        /// </summary>
        public bool IsSimpleReport { get; set; }

        /// <summary>
        /// Gets the number of the elements in the dictionary
        /// </summary>
        public int Count
        {
            get
            {
                // Counts only the active text values, not removed ones, images or blocks.
                return this.stringDictionary.Count;
            }
        }

        /// <summary>
        /// Gets/Sets the HasSection Flag
        /// </summary>
        public bool HasSection
        {
            get
            {
                return this.hasSection;
            }
            set
            {
                this.hasSection = value;
            }
        }
        private bool hasSection;

        /// <summary>
        /// Turns a value into the unit the template shows, rounded to decimalsCount places, as
        /// UnitsConverters.m4TOcm4 does.
        /// </summary>
        public delegate double UnitsConverter(double value, int decimalsCount);

        /// <summary>
        /// Allows to add replacement string with its name and value
        /// </summary>
        public void AddReplacementString(string name, string value, UnitsConverter convert = null)
        {
            double size;
            if (convert != null)
            {
                // A value that does not parse leaves size at 0, so the converter is fed 0 rather
                // than failing; the 3 is passed through to the converter unchanged.
                double.TryParse(value, out size);

                double result = convert.Invoke(size, 3);
                // The result is formatted with the current culture, so the decimal separator
                // follows the thread culture, not the template.
                value = result.ToString();
            }

            // Setting an existing name replaces its value and drops any colour it had.
            if (this.stringDictionary.TryGetValue(name, out _))
            {
                this.stringDictionary[name] = new ColoredString(value);
            }
            else
            {
                this.stringDictionary.Add(name, new ColoredString(value));
            }
        }

        /// <summary>
        /// Allows to add replacement string with its name, value and color
        /// </summary>
        public void AddReplacementString(string name, string value, int color)
        {
            if (this.stringDictionary.TryGetValue(name, out var _))
            {
                this.stringDictionary[name] = new ColoredString(value, color);
            }
            else
            {
                this.stringDictionary.Add(name, new ColoredString(value, color));
            }
        }

        /// <summary>
        /// Allows to remove replacement string with its name
        /// </summary>
        public void RemoveReplacementString(string name)
        {
            if (this.stringDictionary.TryGetValue(name, out var removingElement))
            {
                // Add throws if the same name was already removed and not yet restored; removing a
                // name, adding it again and removing it again fails here.
                this.removedStringDictionary.Add(name, removingElement);
                this.stringDictionary.Remove(name);
            }
        }

        /// <summary>
        /// Restores the removed strings
        /// </summary>
        public void RestoreRemovedStrings()
        {
            foreach (string key in removedStringDictionary.Keys)
            {
                // Add throws if a string of the same name was added after its removal, so
                // restoring over a re-added name fails instead of overwriting it.
                this.stringDictionary.Add(key, removedStringDictionary[key]);
            }

            // Clearing only after the loop keeps the dictionary from being modified while it is
            // enumerated.
            removedStringDictionary.Clear();
        }

        /// <summary>
        /// Gets the dynamic block by the name of the block
        /// </summary>
        public StringReplacer GetDynamicBlockByName(string name)
        {
            StringReplacer reply = null;
            foreach (StringReplacer currentBlock in blockList)
            {
                // Comparison is ordinal and case-sensitive; the first match in insertion order
                // wins, and blocks added without a name match only a null name.
                if (currentBlock.Name == name)
                {
                    reply = currentBlock;
                    break;
                }
            }

            return reply;
        }

        /// <summary>
        /// Gets the dynamic block by the position of the block
        /// </summary>
        public StringReplacer GetDynamicBlockByNum(int pos)
        {
            StringReplacer reply = null;
            // Any index outside the list yields null instead of throwing.
            if (pos > -1 && pos < blockList.Count)
            {
                reply = blockList[pos];
            }

            return reply;
        }

        /// <summary>
        /// Adds the block do the block collection
        /// </summary>
        public void AddDynamicBlock(StringReplacer sr)
        {
            blockList.Add(sr);
        }

        /// <summary>
        /// Adds the block do the block collection with its name
        /// </summary>
        public void AddDynamicBlock(string blockName, StringReplacer sr)
        {
            // Blocks added by name are grouped: the first call creates a wrapper block carrying
            // the name, and later calls with the same name append to that wrapper rather than
            // creating a second one.
            var currentBlock = GetDynamicBlockByName(blockName);
            if (currentBlock == null)
            {
                currentBlock = new StringReplacer();
                currentBlock.Name = blockName;
                currentBlock.AddDynamicBlock(sr);
                blockList.Add(currentBlock);
            }
            else
            {
                currentBlock.AddDynamicBlock(sr);
            }
        }

        /// <summary>
        /// Gets the number of dynamic blocks
        /// </summary>
        public int GetDynamicBlockCount()
        {
            return blockList.Count;
        }

        /// <summary>
        /// Adds an image by its name and path
        /// </summary>
        public void AddReplacementImage(string name, string value)
        {
            if (imageDictionary.TryGetValue(name, out var _))
            {
                imageDictionary[name] = value;
            }
            else
            {
                imageDictionary.Add(name, value);
            }
        }

        /// <summary>
        /// Removes an image by its name
        /// </summary>
        public void RemoveReplacementImage(string name)
        {
            if (imageDictionary.TryGetValue(name, out var _))
            {
                imageDictionary.Remove(name);
            }
        }

        /// <summary>
        /// Gets an image by its name
        /// </summary>
        public string GetReplacementImage(string name)
        {
            string value = null;
            if (imageDictionary.TryGetValue(name, out string imagePath))
            {
                value = imagePath;
            }
            return value;
        }
    }
}
