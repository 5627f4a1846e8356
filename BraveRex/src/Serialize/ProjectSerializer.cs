/*
 * Loads and saves a project as a package of three parts: a version XML, the project XML and an RTF
 * report. It also tracks whether the data in memory has changed since the last load or save.
 * CreateNew, the Open overloads and OpenPlatform first call AbortClosing, which may prompt the
 * user and save, then call Read; Save, SaveAs and SaveAsPlatform call Write. Read and Write share
 * the current project and the stored hash: each successful call replaces that hash, and IsModified
 * compares it with a fresh one. A successful Read also installs the new project and rebinds
 * BoundedElement to it. The reactor receives the read version, checks compatibility and handles
 * XML content the serializer does not recognise.
 */
using System;
using System.Collections.ObjectModel;
using System.IO;
using System.IO.Packaging;
using System.Text;
using System.Windows;
using System.Xml.Serialization;

using Microsoft.Win32;

using BraveRex.Data;
using BraveRex.Platform;
using BraveRex.Reporting;

namespace BraveRex.Serialize
{
    /// <summary>
    /// Sets of standard methods for proceeding project data.
    /// </summary>
    public class ProjectSerializer<TProject, TGeneral, TElement, TIssue>
        where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
        where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
        where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
        where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new()
    {
        #region Fields

        /// <summary>
        /// Part names inside the package; the three Part constants are read and written with a
        /// leading slash prepended, so each becomes a root-level part URI.
        /// </summary>
        static readonly string projectPartName = "project.xml";
        string projectExtension;
        string extensionDescription;
        DeserializationReactor reactor;
        static readonly string reportPartName = "report.rtf";
        TProject project;
        static readonly string projectVersionPartName = "version.xml";
        string fullName;
        /// <summary>
        /// Action strings passed to MD5Calculator: the init one when IsModified is set to false,
        /// the save one after writing, and the read one both after reading and when IsModified is
        /// queried.
        /// </summary>
        static readonly string MD5InitString = "0c1399b4-e05f-4877-b40d-30fea04f0cd2";
        static readonly string MD5SaveString = "bdf4be5f-eb1e-4b9d-bea5-ca1addf5b6e5";
        static readonly string MD5ReadString = "7e4f40fc-bedb-4cdf-9b0a-ecc251fe1c3a";
        public event EventHandler<EventArgs> FileNameChanged;
        FrameworkElement bindedElement;
        /// <summary>
        /// Hash of the state at the last successful load, save or reset to unmodified; it starts
        /// empty and is what IsModified compares against.
        /// </summary>
        string lastMD5Hash;
        /// <summary>
        /// When true, Save goes to SaveAs, because CreateNew leaves only a bare file name in
        /// fullName rather than a full path.
        /// </summary>
        bool isNewlyCreated;

        #endregion Fields

        /// <summary>
        /// Starts with an empty project, which a later CreateNew or Open replaces.
        /// </summary>
        public ProjectSerializer(string extension, string description, DeserializationReactor reactor)
        {
            projectExtension = extension;
            extensionDescription = description;
            this.reactor = reactor;
            project = new TProject();
            lastMD5Hash = string.Empty;
        }

        public string ProjectExtension
        {
            get
            {
                return projectExtension;
            }
        } 

        public string ExtensionDescription
        {
            get
            {
                return extensionDescription;
            }
        } 

        public VersionInfo CurrentVersion
        {
            get
            {
                // Both version properties return null when the serializer was built without a
                // reactor.
                return reactor == null ? null : reactor.CurrentVersion;
            }
        } 

        public VersionInfo ReadedVersion
        {
            get
            {
                return reactor == null ? null : reactor.ReadedVersion;
            }
        } 

        public string VersionXMLName
        {
            get
            {
                return projectVersionPartName;
            }
        } 

        public string ProjectXMLName
        {
            get
            {
                return projectPartName;
            }
        } 

        public string ReportXMLName
        {
            get
            {
                return reportPartName;
            }
        } 

        public FrameworkElement BoundedElement
        {
            get { return bindedElement; }
            // The old element's DataContext is cleared before switching, so only one element stays
            // bound to the project; Read later rebinds this element to each newly loaded project.
            set
            {
                if (bindedElement != null)
                {
                    bindedElement.DataContext = null;
                }
                bindedElement = value;
                if (bindedElement != null)
                {
                    bindedElement.DataContext = project;
                }
            }
        } 

        public TProject Data
        {
            get { return project; }
        } 

        public string FullName
        {
            get { return fullName; }
        } 

        public string FileName
        {
            // Drops the folder and extension, so "C:\work\a.xyz" gives "a"; SaveAsPlatform uses
            // this as the platform element name.
            get { return Path.GetFileNameWithoutExtension(fullName); }
        } 

        void SetFullName(string name)
        {
            // Handlers are raised after the field is updated, so they can read FullName and
            // FileName.
            fullName = name;
            if (FileNameChanged != null)
            {
                FileNameChanged(this, new EventArgs());
            }
        }

        public string LastMD5Hash
        {
            get { return lastMD5Hash; }
        } 

        /// <summary>
        /// The result joins two MD5Calculator outputs: the hash of the project, then the hash of
        /// the report's block name list. When there is no ReportFactory, an empty list is hashed in
        /// its place. The result is empty only when the project is null.
        /// </summary>
        public string GetMD5Hash(string action)
        {
            string result;
            StringBuilder st;
            ObservableCollection<string> names;
            if (project != null)
            {
                st = new StringBuilder(MD5Calculator.CalculateMD5Hash(project, null, action), 64);
                names = project.ReportFactory == null
                    ? new ObservableCollection<string>()
                    : project.ReportFactory.GetBlocksNameList();
                st.Append(MD5Calculator.CalculateMD5Hash(names, null, action));
                result = st.ToString();
            }
            else
            {
                result = string.Empty;
            }
            return result;
        }

        public bool IsNewlyCreated
        {
            get { return isNewlyCreated; }
        } 

        public bool IsModified
        {
            get
            {
                // Pending edits in the focused control are pushed into the bound data before
                // hashing; without this, a value still being typed would not count as a change.
                FocusedControl.UpdateBindingSource();
                return LastMD5Hash != GetMD5Hash(MD5ReadString);
            }
            set
            {
                // Setting true clears the stored hash, so the project reads as modified unless the
                // fresh hash is also empty; setting false stores a hash made with the init action.
                lastMD5Hash = value ? string.Empty : GetMD5Hash(MD5InitString);
            }
        } 

        /// <summary>
        /// Returns true when the user cancels, meaning the caller must stop. It returns false when
        /// nothing is modified, when the user declines to save, and after Yes when the save
        /// succeeded.
        /// </summary>
        public bool AbortClosing()
        {
            MessageBoxResult result;
            StringBuilder message;
            bool ready;
            // An unmodified project closes without any prompt.
            if (IsModified == false) ready = false;
            else
            {
                message = new StringBuilder(Properties.Resources.WantToSaveChanges);
                message.Append(" ");
                message.Append(System.IO.Path.GetFileName(FullName));
                message.Append("? ");
                result = MessageBox.Show(message.ToString(), Properties.Resources.ProjectWasModified, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        // A Save that fails, or a SaveAs dialog the user cancels, turns Yes into
                        // an abort, so unsaved data is not dropped.
                        ready = !Save();
                        break;
                    case MessageBoxResult.No:
                        ready = false;
                        break;
                    // Cancel, and a box closed without a choice, both abort.
                    default:
                        ready = true;
                        break;
                }
            }
            return ready;
        }

        /// <summary>
        /// Returns null when the user aborts closing the current project, false when no template
        /// exists or it cannot be read, and true when the template was loaded as a new unsaved
        /// project.
        /// </summary>
        public bool? CreateNew(string projectType)
        {
            bool? result;
            if ((AbortClosing()) == false)
            {
                var projectName = Path.ChangeExtension(projectType, projectExtension);
                // The template is named after projectType with the project extension and looked up
                // in the data folder's Projects subfolder, localised for the UI culture.
                var FileNameStr = Culture.GetLocalizedFileName(Workspace.GetDataFolder(Workspace.SubFolderType.Projects), projectName, CultureType.UICulture);
                if (File.Exists(FileNameStr) == false) result = false;
                else
                {
                    result = Read(FileNameStr);
                    if (result == true)
                    {
                        // The template is read like a normal file but marked new, so the first
                        // Save asks for a location instead of writing back to the template.
                        isNewlyCreated = true;
                        SetFullName(Path.GetFileName(FileNameStr));
                        // Settings are loaded before the reset to unmodified, so whatever
                        // LoadSettings changes is not reported as a user edit.
                        Data.LoadSettings();
                        IsModified = false;
                    }
                }
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Returns null only when the user aborts closing; a cancelled dialog or a failed read
        /// gives false.
        /// </summary>
        public bool? Open()
        {
            OpenFileDialog dialog;
            bool? result;
            if ((AbortClosing() == false))
            {
                dialog = new OpenFileDialog()
                {
                    Filter = FilterName,
                    FileName = fullName
                };
                // The dialog starts at the current full name and lists only project files unless
                // the user picks all files.
                result = dialog.ShowDialog();
                if ((result != null) && (result.Value == true))
                {
                    result = Read(dialog.FileName);
                    if (result.Value == true)
                    {
                        isNewlyCreated = false;
                        SetFullName(dialog.FileName);
                    }
                }
            }
            else
            {
                return null;
            }
            return result != null && result.Value;
        }

        /// <summary>
        /// Unlike Open(), this skips the dialog and returns Read's result directly. Read returns a
        /// plain bool, so the result is null only when closing is aborted.
        /// </summary>
        public bool? Open(string fileName)
        {
            if (!AbortClosing())
            {
                bool? result = Read(fileName);
                if (result == true)
                {
                    isNewlyCreated = false;
                    SetFullName(fileName);
                }
                return result;
            }
            else
            {
                return null;
            }
        }

        public bool? OpenPlatform(PlatformElement _element)
        {
            bool? result;
            if (AbortClosing() == false)
            {
                // With no element chosen the result is false and the current project stays in
                // place.
                result = _element != null;
                if (_element != null)
                {
                    // The element's name is used only for the error message; the package is read
                    // from its content stream.
                    result = Read(_element.ContentStream, _element.Name);
                    if (result.Value == true)
                    {
                        isNewlyCreated = false;
                        SetFullName(_element.Name);
                    }
                }
            }
            else
            {
                return null;
            }
            return result != null && result.Value;
        }

        public bool Save()
        {
            // A project created from a template goes through SaveAs; any other project is
            // rewritten at its current full name.
            return (isNewlyCreated) ? SaveAs() : Write(fullName);
        }

        public bool SaveAs()
        {
            SaveFileDialog dialog;
            bool? result;
            dialog = new SaveFileDialog()
            {
                Filter = FilterName,
                FileName = fullName
            };
            // Cancelling the dialog returns false and leaves the file name and the newly-created
            // flag unchanged.
            result = dialog.ShowDialog();
            if ((result != null) && (result.Value == true))
            {
                result = Write(dialog.FileName);
                if (result.Value == true)
                {
                    isNewlyCreated = false;
                    SetFullName(dialog.FileName);
                }
            }
            return result != null && result.Value;
        }

        public bool SaveAsPlatform(string calcUnitId)
        {
            PlatformElement element = new PlatformElement();
            element.CalculationUnitId = calcUnitId;
            // The element is named after the file name without its extension, and after a
            // successful upload FullName becomes that name too.
            element.Name = FileName;
            if (element.Metadata == null)
            {
                element.InitMetadata(new Metadata());
            }
            // The package is first written into the element's content stream; the upload is
            // attempted only if that write succeeded.
            bool? result = Write(element.ContentStream, Path.GetFileName(FullName));
            if (result == true)
            {
                result = PlatformEntry.SaveToPlatform(element);
                if (result == true)
                {
                    isNewlyCreated = false;
                    SetFullName(element.Name);
                }
            }
            // A null result from the platform save counts as failure.
            return result == null ? false : result.Value;
        }

        /// <summary>
        /// Opens the calculation chosen in the platform browser; false when none is chosen.
        /// </summary>
        public bool BrowsePlatform()
        {
            PlatformElement element = PlatformEntry.BrowsePlatform();
            // A null element from the browser makes OpenPlatform return false, as does an abort
            // (null) or a failed read.
            return OpenPlatform(element) == true;
        }

        public string FilterName
        {
            // Builds a two-entry dialog filter. For example, description "Projects" and extension
            // ".xyz" give "Projects|*.xyz|<all files>|*.*", where the last label comes from
            // resources.
            get
            {
                var result = new StringBuilder(this.ExtensionDescription);
                result.Append("|*");
                result.Append(this.ProjectExtension);
                result.Append("|");
                result.Append(Properties.Resources.AllFilesTypeName);
                result.Append("|*.*");
                return result.ToString();
            }
        } 

        /// <summary>
        /// Any failure to open the file is reported to the user with the full path and turns into
        /// false; the current project is untouched.
        /// </summary>
        protected bool Read(string fileName)
        {
            try
            {
                using (FileStream stream = File.Open(fileName, FileMode.Open, FileAccess.Read))
                {
                    // Only the file name, not the folder, goes into messages shown by the stream
                    // overload.
                    return Read(stream, Path.GetFileName(fileName));
                }
            }
            catch (Exception ex)
            {
                ShowReadError(ex, fileName);
                return false;
            }
        }

        protected bool Read(Stream stream, string comment)
        {
            string md5 = string.Empty;
            XmlSerializer dataSerializer;
            XmlSerializer versionSerializer;
            TProject reading;
            bool result;
            VersionInfo originalVersion;
            // Pending edits are committed first, before anything is read.
            FocusedControl.UpdateBindingSource();
            versionSerializer = new XmlSerializer(typeof(VersionInfo));
            dataSerializer = new XmlSerializer(typeof(TProject));
            // Saved so the reactor's read version can be put back if loading fails after the
            // version part has been read.
            originalVersion = reactor.ReadedVersion;
            result = true;
            try
            {
                using (Package package = Package.Open(stream))
                {
                    string partName;
                    Uri uriPart;
                    PackagePart part;

                    partName = MandatoryConstants.SlashSymbolString + projectVersionPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    part = null;
                    try
                    {
                        // The version part is optional. A missing part, or one GetPart cannot
                        // return, leads to a default VersionInfo.
                        part = package.GetPart(uriPart);
                    }
                    catch (Exception exc)
                    {
                        exc.GetBaseException();
                        part = null;
                    }
                    if (part == null)
                    {
                        reactor.ReadedVersion = new VersionInfo();
                    }
                    else
                    {
                        using (Stream selectedStream = part.GetStream())
                        {
                            VersionInfo versionReading = new VersionInfo();
                            try
                            {
                                // Unparseable version XML is ignored, and the default VersionInfo
                                // created above is kept.
                                versionReading = (VersionInfo)versionSerializer.Deserialize(selectedStream);
                            }
                            catch
                            {
                            }
                            reactor.ReadedVersion = versionReading;
                        }
                    }

                    // Both checks run before the project part is touched, and their exceptions go
                    // to the outer catch, which shows the message and restores the previous read
                    // version.
                    if (!reactor.IsSameApplicationType)
                    {
                        throw new Exception(string.Format(Properties.Resources.CantLoadAnotherApp, reactor.CurrentVersion.ApplicationType.ToString(), reactor.ReadedVersion.ApplicationType.ToString()));
                    }

                    if (reactor.IsFutureVersion)
                    {
                        throw new Exception(Properties.Resources.CantLoadFutureVersion);
                    }

                    // The reactor can adjust the serializer before use, for example for the
                    // version just read.
                    reactor.BeforeDeserialization(dataSerializer);
                    partName = MandatoryConstants.SlashSymbolString + projectPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    // Unlike the version part, the project part is required: GetPart throws if it
                    // is absent, and the load fails.
                    part = package.GetPart(uriPart);
                    using (Stream selectedStream = part.GetStream())
                    {
                        // These events are wired only for this Deserialize call and are removed
                        // straight after; the catch below removes them again if deserialisation
                        // throws.
                        dataSerializer.UnknownNode += new XmlNodeEventHandler(UnknownNode);
                        dataSerializer.UnknownElement += new XmlElementEventHandler(UnknownElement);
                        dataSerializer.UnknownAttribute += new XmlAttributeEventHandler(UnknownAttribute);
                        dataSerializer.UnreferencedObject += new UnreferencedObjectEventHandler(UnreferencedObject);
                        reading = (TProject)dataSerializer.Deserialize(selectedStream);
                        dataSerializer.UnknownNode -= new XmlNodeEventHandler(UnknownNode);
                        dataSerializer.UnknownElement -= new XmlElementEventHandler(UnknownElement);
                        dataSerializer.UnknownAttribute -= new XmlAttributeEventHandler(UnknownAttribute);
                        dataSerializer.UnreferencedObject -= new UnreferencedObjectEventHandler(UnreferencedObject);
                        md5 = MD5Calculator.CalculateMD5Hash(selectedStream);
                        // Application settings and the report factory are not taken from the file;
                        // the loaded project takes them over from the project currently in memory.
                        reading.ApplicationSettings = project.ApplicationSettings;
                        reading.ReportFactory = project.ReportFactory;
                        reading.Personalization.IsChanged = true;
                        reading.Element.ClearUserNames(reading.Element.Name);
                        // The reactor gets the loaded object before it is installed, while the old
                        // project is still current.
                        reactor.AfterDeserialization(dataSerializer, reading);
                    }

                    partName = MandatoryConstants.SlashSymbolString + reportPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    part = package.GetPart(uriPart);
                    using (Stream selectedStream = part.GetStream())
                    {
                        ObservableCollection<StringReplacer> notes = new ObservableCollection<StringReplacer>();
                        // Each issue adds one replacer, in Issues order, and the report notes are
                        // loaded with this list.
                        foreach (TIssue issue in reading.Issues)
                        {
                            StringReplacer replacer;
                            replacer = issue.CreateReplacer();
                            notes.Add(replacer);
                        }
                        reading.ReportFactory.LoadNotes(selectedStream, notes);
                        ObservableCollection<string> names = reading.ReportFactory.GetBlocksNameList();
                        // The stored hash is built like GetMD5Hash: the project-part hash, then
                        // the block-names hash under the read action.
                        md5 = md5 + MD5Calculator.CalculateMD5Hash(names, null, MD5ReadString);
                    }
                    // The current project is replaced only here, after all three parts have been
                    // read, so a failure at any earlier step leaves the previous project and
                    // binding in place.
                    project = reading;

                    if (bindedElement != null)
                    {
                        bindedElement.DataContext = project;
                    }
                    // The new project is installed only after every part has been read, so the
                    // version is not rolled back once the data in memory belongs to this file.
                    originalVersion = reactor.ReadedVersion;
                }
                // The stored hash changes only on success; a failed load keeps the previous
                // project's baseline.
                lastMD5Hash = md5;
            }
            catch (Exception ex)
            {
                dataSerializer.UnknownNode -= new XmlNodeEventHandler(UnknownNode);
                dataSerializer.UnknownElement -= new XmlElementEventHandler(UnknownElement);
                dataSerializer.UnknownAttribute -= new XmlAttributeEventHandler(UnknownAttribute);
                dataSerializer.UnreferencedObject -= new UnreferencedObjectEventHandler(UnreferencedObject);
                result = false;
                ShowReadError(ex, comment);
                // Puts back the read version saved earlier. After a successful read that value is
                // the new file's version, so nothing is rolled back.
                reactor.ReadedVersion = originalVersion;
            }

            return result;
        }

        /// <summary>
        /// The message reads: the CantReadFrom text, a space, the file or element name, a blank
        /// line, then the exception message.
        /// </summary>
        protected void ShowReadError(Exception ex, string comment)
        {
            StringBuilder message;
            message = new StringBuilder(Properties.Resources.CantReadFrom);
            message.Append(" ");
            message.Append(comment);
            message.Append(Environment.NewLine);
            message.Append(Environment.NewLine);
            message.Append(ex.Message);
            MessageBox.Show(message.ToString(), Properties.Resources.ProjectOpening, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// FileMode.Create truncates an existing file before writing, so a failed write can leave
        /// it incomplete; the error is shown with the full path.
        /// </summary>
        protected bool Write(string fileName)
        {
            try
            {
                using (FileStream stream = File.Open(fileName, FileMode.Create, FileAccess.ReadWrite))
                {
                    return Write(stream, Path.GetFileName(fileName));
                }
            }
            catch (Exception ex)
            {
                ShowWriteError(ex, fileName);
                return false;
            }
        }

        protected bool Write(Stream stream, string comment)
        {
            string md5 = string.Empty;
            XmlSerializer dataSerializer;
            XmlSerializer versionSerializer;
            bool result = true;
            // Pending edits are committed so the written file includes the value being typed.
            FocusedControl.UpdateBindingSource();
            dataSerializer = new XmlSerializer(typeof(TProject));
            versionSerializer = new XmlSerializer(typeof(VersionInfo));
            try
            {
                // The package is created fresh on the stream; any part with the same name is still
                // deleted before being recreated.
                using (Package package = Package.Open(stream, FileMode.Create))
                {
                    string partName;
                    Uri uriPart;
                    PackagePart part;

                    partName = MandatoryConstants.SlashSymbolString + projectVersionPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    if (package.PartExists(uriPart))
                    {
                        package.DeletePart(uriPart);
                    }
                    part = package.CreatePart(uriPart, TextualResources.XMLTypeString, CompressionOption.Maximum);
                    using (Stream s = part.GetStream())
                    {
                        // The version written is always the running application's current version,
                        // not the version that was read.
                        versionSerializer.Serialize(s, reactor.CurrentVersion);
                    }

                    partName = MandatoryConstants.SlashSymbolString + projectPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    if (package.PartExists(uriPart))
                    {
                        package.DeletePart(uriPart);
                    }
                    part = package.CreatePart(uriPart, TextualResources.XMLTypeString, CompressionOption.Maximum);
                    using (Stream s = part.GetStream())
                    {
                        // The project part is written with maximum compression, and its hash
                        // becomes the first half of the new baseline.
                        dataSerializer.Serialize(s, project);
                        md5 = MD5Calculator.CalculateMD5Hash(s);
                    }

                    partName = MandatoryConstants.SlashSymbolString + reportPartName;
                    uriPart = PackUriHelper.CreatePartUri(new Uri(partName, UriKind.Relative));
                    if (package.PartExists(uriPart))
                    {
                        package.DeletePart(uriPart);
                    }
                    // The report part is stored uncompressed, with the RTF content type.
                    part = package.CreatePart(uriPart, TextualResources.RTFTypeString, CompressionOption.NotCompressed);
                    using (Stream selectedStream = part.GetStream())
                    {
                        project.ReportFactory.SaveNotes(selectedStream);
                        ObservableCollection<string> names = project.ReportFactory.GetBlocksNameList();
                        // The save action is used here, while IsModified compares with the read
                        // action, so whether IsModified reads false right after a save depends on
                        // how MD5Calculator uses the action.
                        md5 = md5 + MD5Calculator.CalculateMD5Hash(names, null, MD5SaveString);
                    }
                }
                // The baseline is updated only when the whole package was written; on failure the
                // project stays as modified as before.
                lastMD5Hash = md5;
            }
            catch (Exception exc)
            {
                result = false;
                ShowWriteError(exc, comment);
            }
            return result;
        }

        /// <summary>
        /// Same layout as ShowReadError, using the write-specific text and caption.
        /// </summary>
        protected void ShowWriteError(Exception ex, string comment)
        {
            StringBuilder message;
            message = new StringBuilder(Properties.Resources.CantWriteTo);
            message.Append(" ");
            message.Append(comment);
            message.Append(Environment.NewLine);
            message.Append(Environment.NewLine);
            message.Append(ex.Message);
            MessageBox.Show(message.ToString(), Properties.Resources.ProjectSaving, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// The four handlers below pass serializer events to the reactor, and only when the sender
        /// really is an XmlSerializer; other senders are ignored.
        /// </summary>
        protected void UnknownAttribute(object sender, XmlAttributeEventArgs e)
        {
            XmlSerializer serializer;
            serializer = sender as XmlSerializer;
            if (serializer != null)
            {
                reactor.UnknownAttribute(serializer, e);
            }
        }

        protected void UnknownElement(object sender, XmlElementEventArgs e)
        {
            XmlSerializer serializer;
            serializer = sender as XmlSerializer;
            if (serializer != null)
            {
                reactor.UnknownElement(serializer, e);
            }
        }

        protected void UnknownNode(object sender, XmlNodeEventArgs e)
        {
            XmlSerializer serializer;
            serializer = sender as XmlSerializer;
            if (serializer != null)
            {
                reactor.UnknownNode(serializer, e);
            }
        }

        protected void UnreferencedObject(object sender, UnreferencedObjectEventArgs e)
        {
            XmlSerializer serializer;
            serializer = sender as XmlSerializer;
            if (serializer != null)
            {
                reactor.UnreferencedObject(serializer, e);
            }
        }
    }
}
