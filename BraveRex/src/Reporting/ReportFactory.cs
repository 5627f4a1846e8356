/*
 * Keeps an ordered list of StringReplacer blocks for a calculation note, mirrors it onto Sections
 * tagged by name in the page's full and simple FlowDocuments, and tracks one current block that is
 * highlighted and scrolled to. Replacers are found by Name through linear scans. When
 * PreviewModeIsPartial is set, renames, removals and moves are also applied to the matching
 * Sections. The first and last positions act as header and footer: BlockNames shows them with
 * localized labels, and the move and remove guards exclude them. SaveNotes writes a
 * length-prefixed binary stream and LoadPreviewSection builds Sections from RTF, while document,
 * RTF and PDF generation is left to virtual methods of derived factories.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.XPath;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Xml.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.TextFormatting;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Ink;
using System.Windows.Media.Effects;
using System.Windows.Controls.Primitives;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using BraveRex.Converters;
using BraveRex.Data;
using BraveRex.Data.Personalization;
using Microsoft.Win32;
using Section = System.Windows.Documents.Section;

namespace BraveRex.Reporting
{
    public partial class ReportFactory : BaseData, IEnumerable<StringReplacer>
    {
        /// <summary>
        /// Passed to SHGetSpecialFolderPath as the folder identifier in GetFontFolderPath.
        /// </summary>
        const int MAX_PATH_CSIDL = 20;

        /// <summary>
        /// Which report engine a factory represents; set in the constructor and tested by
        /// IsTextSharp and IsMigraDoc.
        /// </summary>
        public enum eTypeOfReport
        {
            torNone,
            torTextSharp,
            torMigraDoc
        }

        /// <summary>
        /// Win32 import that writes the requested special folder path into the given StringBuilder.
        /// </summary>
        [DllImport("shell32.dll")]
        static extern int SHGetSpecialFolderPath(IntPtr hwndOwner, StringBuilder lpszPath, int nFolder, int fCreate);

        public eTypeOfReport TypeRep { get; set; }

        public bool IsTextSharp()
        {
            return TypeRep == eTypeOfReport.torTextSharp;
        }

        public bool IsMigraDoc()
        {
            return TypeRep == eTypeOfReport.torMigraDoc;
        }

        /// <summary>
        /// Raised by SetCurrentBlock with the previous and new block names, after both documents
        /// have been restyled.
        /// </summary>
        public event EventChangeCurrentBlock CurrentBlockChanged;

        /// <summary>
        /// Page that holds the full and simple documents and richTextBox1; most block operations
        /// dereference it without a null check, so it must be set before they run.
        /// </summary>
        public CalculationNotePage CalcNotePage { get; set; }

        #region Preview definitions
        /// <summary>
        /// When true, LoadPreviewSection parses sub/superscript elements through Preview instead of
        /// CalcNotePage.
        /// </summary>
        protected bool mIsPreviewPageMode;

        protected StringReplacer mPreviewReplacer;

        public IPreview Preview { get; set; }

        /// <summary>
        /// Typed view of Preview; the getter yields null when Preview holds an object that is not a
        /// PreviewPage.
        /// </summary>
        public PreviewPage PreviewPage
        {
            get
            {
                return Preview as PreviewPage;
            }
            set
            {
                Preview = value;
            }
        }
        #endregion

        /// <summary>
        /// Tag of the header section; the localization helpers map it to and from the resource
        /// label, and LoadPreviewSection gives tables in it a grey border.
        /// </summary>
        public static readonly string HeaderSectionName;

        public static readonly string FooterSectionName;

        public static readonly string FullDocName;

        public static readonly string SimpleDocName;

        public readonly static string LogoName;

        public static ImageStore Images { get; private set; }

        /// <summary>
        /// When true, renames, removals and moves are also applied to the Sections of
        /// CalcNotePage.FullDoc and SimpleDoc; when false only the replacer list changes.
        /// </summary>
        public bool PreviewModeIsPartial { get; set; }

        public string PathToPDF { get; set; }

        public string PathToRTF { get; set; }

        /// <summary>
        /// Proxies Personalization.IsChanged; reads false and ignores writes while Personalization
        /// is null.
        /// </summary>
        public bool IsPersonalisationChanged
        {
            get
            {
                return Personalization != null ? Personalization.IsChanged : false;
            }
            set
            {
                if (Personalization != null)
                    Personalization.IsChanged = value;
            }
        }

        public PersonalizationData Personalization { get; set; }

        /// <summary>
        /// Allocates room for 255 characters and reads the buffer back whatever result code the
        /// shell call returns.
        /// </summary>
        public static string GetFontFolderPath()
        {
            StringBuilder sb = new StringBuilder(255);
            SHGetSpecialFolderPath(IntPtr.Zero, sb, MAX_PATH_CSIDL, 0);
            return sb.ToString();
        }

        /// <summary>
        /// Subscribed to mReplacers.CollectionChanged in the constructor, so each add, remove,
        /// replace or move notifies bindings that BlockNames must be read again.
        /// </summary>
        public void ReplacersChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("BlockNames");
        }
        /// <summary>
        /// Returns the MigraDoc subclass typed as the base factory, so callers work through the
        /// base API.
        /// </summary>
        public static ReportFactory CreateMigraDocReport()
        {
            ReportFactory _rep;
            _rep = new BraveRex.Reporting.rMigraDoc.ReportFactory();
            return _rep;
        }

        #region Constructor
        /// <summary>
        /// Tag of the highlighted block, or null when nothing is selected; changed through
        /// SetCurrentBlock.
        /// </summary>
        protected string mCurrentBlock;

        /// <summary>
        /// When set, LoadPreviewSection discards Paragraph blocks from multi-block RTF content and
        /// keeps only the other blocks.
        /// </summary>
        protected bool isHeaderOrFooter;

        protected bool isArialInitialized;

        /// <summary>
        /// The list is created and subscribed to before anything can be added, so no change goes
        /// unnotified.
        /// </summary>
        public ReportFactory(eTypeOfReport type)
        {
            TypeRep = type;
            mReplacers = new ObservableCollection<StringReplacer>();
            mReplacers.CollectionChanged += ReplacersChanged;
            mRemovedReplacers = new List<StringReplacer>();
        }
        #endregion

        #region List of replacers

        /// <summary>
        /// Ordered report blocks; BlockNames and the move guards treat index 0 as the header and
        /// the last index as the footer.
        /// </summary>
        protected ObservableCollection<StringReplacer> mReplacers;

        protected StringReplacer curReplacer;

        /// <summary>
        /// Replacers taken out through RemoveReplacer are appended here; RemoveAllReplacers empties
        /// it.
        /// </summary>
        protected List<StringReplacer> mRemovedReplacers;

        /// <summary>
        /// Yields from the live list, so the list must not change while a caller is enumerating it.
        /// </summary>
        public IEnumerator<StringReplacer> GetEnumerator()
        {
            foreach (StringReplacer rep in mReplacers)
            {
                yield return rep;
            }
        }

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return mReplacers.GetEnumerator();
        }

        /// <summary>
        /// Positional access without its own bounds check; an out-of-range index throws from the
        /// collection, and the setter raises a Replace change.
        /// </summary>
        public StringReplacer this[int i]
        {
            get
            {
                return mReplacers[i];
            }
            set
            {
                mReplacers[i] = value;
            }
        }

        /// <summary>
        /// Returns the first replacer whose Name equals the given name, or null when none matches.
        /// </summary>
        public StringReplacer this[string name]
        {
            get
            {
                StringReplacer sr = null;

                for (int i = 0; i < mReplacers.Count; i++)
                {
                    if (mReplacers[i].Name == name)
                    {
                        sr = mReplacers[i];
                        break;
                    }
                }

                return sr;
            }
            // Replaces the first replacer with that name, or appends when there is none, but only
            // when the assigned value carries the same name; for example this["A"] = a replacer
            // named "B" changes nothing.
            set
            {
                StringReplacer sr = null;
                int i = 0;

                while (i < mReplacers.Count)
                {
                    if (mReplacers[i].Name == name)
                    {
                        sr = mReplacers[i];
                        break;
                    }

                    i++;
                }

                if (sr == null)
                {
                    if (value.Name == name)
                        mReplacers.Add(value);
                    return;
                }

                if (value.Name == name)
                    mReplacers[i] = value;
            }
        }

        public SolidColorBrush BackgroundColor { get; set; }
        public SolidColorBrush HighlightColor { get; set; }
        #endregion

        #region Current block
        /// <summary>
        /// Returns false only when the name equals the current one. A null name clears the
        /// selection: the old section is unselected and nothing new is highlighted.
        /// </summary>
        public bool SetCurrentBlock(string name)
        {
            bool success = false;
            string oldName = CurrentBlockName;

            // Reselecting the same block returns without restyling, raising events or scrolling.
            if (oldName != null && oldName == name)
                return success;

            // Pass 0 styles FullDoc and pass 1 SimpleDoc, so the highlight stays correct whichever
            // mode is shown.
            for (int j = 0; j < 2; j++)
            {
                FlowDocument fdoc = j == 0 ? CalcNotePage.FullDoc : CalcNotePage.SimpleDoc;

                Section[] sections = FlowDocumentExtentions.Sections(fdoc.Blocks);
                for (int i = 0; i < sections.Length; ++i)
                {
                    Section section = sections[i];
                    // The new name is tested first; name and oldName differ at this point, so a
                    // section never matches both branches.
                    if (name != null && ((string)section.Tag) == name)
                    {
                        section.Style = CalcNotePage.Resources["BackgroundSelected"] as Style;
                    }
                    else if (oldName != null && ((string)section.Tag) == oldName)
                    {
                        section.Style = CalcNotePage.Resources["BackgroundUnselected"] as Style;
                    }
                }
            }

            // Stored even when name is null, which leaves no current block.
            mCurrentBlock = name;
            success = true;

            if (CurrentBlockChanged != null)
                CurrentBlockChanged(oldName, name);

            // ScrollToBlock returns at once for a null name.
            ScrollToBlock(name);

            // An empty property name tells WPF bindings that every property of this object
            // changed, which refreshes CurrentBlock, BlockNames, the IsMovable flags and
            // IsRemovable.
            OnPropertyChanged("");
            OnPropertyChanged("");
            OnPropertyChanged("");
            OnPropertyChanged("");

            return success;
        }
        public string CurrentBlockName
        {
            get
            {
                return mCurrentBlock;
            }
        }

        /// <summary>
        /// Copies the names in list order into a new collection, so callers can edit the result
        /// without affecting the replacers.
        /// </summary>
        public ObservableCollection<string> GetBlocksNameList()
        {
            ObservableCollection<string> result = new ObservableCollection<string>();

            int count = mReplacers.Count;
            for (int i = 0; i < count; ++i)
            {
                result.Add(mReplacers[i].Name);
            }

            return result;
        }

        public void ScrollToCurrentBlock()
        {
            ScrollToBlock(CurrentBlockName);
        }

        /// <summary>
        /// Searches only the document currently shown in richTextBox1, places the caret at the
        /// start of the first section tagged with the name and scrolls to it; a null or unknown
        /// name does nothing.
        /// </summary>
        public void ScrollToBlock(string name)
        {
            if (name == null)
                return;

            FlowDocument fdoc = CalcNotePage.richTextBox1.Document;

            Section[] sections = FlowDocumentExtentions.Sections(fdoc.Blocks);
            for (int i = 0; i < sections.Length; ++i)
            {
                if (((string)sections[i].Tag) == name)
                {
                    TextPointer tp = sections[i].ContentStart;
                    Rect r = tp.GetCharacterRect(LogicalDirection.Forward);
                    CalcNotePage.richTextBox1.Focus();
                    CalcNotePage.richTextBox1.CaretPosition = tp;
                    // GetCharacterRect is relative to the visible area, so VerticalOffset is added
                    // to make it absolute; a section top 300 px below the view at offset 1000
                    // scrolls to 1300.
                    CalcNotePage.richTextBox1.ScrollToVerticalOffset(r.Top + CalcNotePage.richTextBox1.VerticalOffset);
                    break;
                }
            }
        }

        /// <summary>
        /// Drops any block already named 'to', renames the 'from' replacer, retags its sections in
        /// partial mode and moves the selection with it; a null name on either side does nothing.
        /// </summary>
        public void RenameBlock(string from, string to)
        {
            StringReplacer rep, repFrom;

            if (from == null || to == null)
                return;

            // Clearing the target name first keeps names unique; otherwise two replacers would
            // share 'to' and name lookups would reach only the first.
            rep = this[to];
            if (rep != null)
                RemoveReplacer(to);

            repFrom = this[from];

            if (repFrom != null)
            {
                // OldName keeps the previous name, which GenerateBlock reads to detect a rename.
                repFrom.OldName = from;
                repFrom.Name = to;
            }

            if (PreviewModeIsPartial)
            {
                Section section;
                if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, from, out section))
                {
                    section.Tag = to;
                }

                if (FlowDocumentExtentions.ContainSection(CalcNotePage.SimpleDoc.Blocks, from, out section))
                {
                    section.Tag = to;
                }
            }

            // If the renamed block was selected, it is reselected under its new name so styles and
            // CurrentBlockChanged follow it.
            if (mCurrentBlock != null)
            {
                if (mCurrentBlock == from)
                    SetCurrentBlock(to);
            }

            OnPropertyChanged("");
        }

        /// <summary>
        /// Returns false for a null replacer or a null Name; otherwise places the replacer in the
        /// list and rebuilds the preview through the virtual GeneratePreviewDocument.
        /// </summary>
        public bool GenerateBlock(StringReplacer replacer)
        {
            bool success = false;

            if (replacer != null)
            {
                // Both documents must exist before a rename or removal touches their sections.
                if (CalcNotePage.FullDoc == null || CalcNotePage.SimpleDoc == null)
                    CalcNotePage.CheckFullSimpleMode();

                string name = replacer.Name, oldName = replacer.OldName;

                if (name != null)
                {
                    // A renamed issue's block takes the new name, so it is replaced in place.
                    if (oldName != null && oldName != name)
                        RenameBlock(oldName, name);

                    // A replacer whose name already exists takes over its old position; a new one
                    // goes just before the footer.
                    InsertReplacerBeforeFooter(replacer);

                    GeneratePreviewDocument();
                    success = true;
                }
            }

            return success;
        }

        public void RemoveBlock(string name)
        {
            RemoveReplacer(name);
        }

        /// <summary>
        /// With more than one entry, the first and last names are replaced by the localized Header
        /// and Footer labels; a single entry keeps its raw name.
        /// </summary>
        public ObservableCollection<string> BlockNames
        {
            get
            {
                ObservableCollection<string> result = GetBlocksNameList();

                if (result.Count > 1)
                {
                    // For example, names [h, A, B, f] become [Header, A, B, Footer] using the
                    // resource strings.
                    result[0] = BraveRex.Properties.Resources.Header;
                    result[result.Count - 1] = BraveRex.Properties.Resources.Footer;
                }

                return result;
            }
        }

        /// <summary>
        /// Exposes the current block for binding through its localized label; the setter maps a
        /// label back to its section name before selecting.
        /// </summary>
        public string CurrentBlock
        {
            get
            {
                return SectionNameToLocalized(CurrentBlockName);
            }
            set
            {
                SetCurrentBlock(LocalizedToSectionName(value));
            }
        }

        /// <summary>
        /// Maps the localized Header and Footer labels to their section names; any other value,
        /// including null, is returned unchanged.
        /// </summary>
        public static string LocalizedToSectionName(string sectionName)
        {
            string result;

            if (sectionName == BraveRex.Properties.Resources.Header)
                result = HeaderSectionName;
            else if (sectionName == BraveRex.Properties.Resources.Footer)
                result = FooterSectionName;
            else
                result = sectionName;

            return result;
        }

        /// <summary>
        /// Inverse of LocalizedToSectionName: section names of header and footer become labels,
        /// everything else passes through.
        /// </summary>
        public static string SectionNameToLocalized(string sectionName)
        {
            string result;

            if (sectionName == HeaderSectionName)
                result = BraveRex.Properties.Resources.Header;
            else if (sectionName == FooterSectionName)
                result = BraveRex.Properties.Resources.Footer;
            else
                result = sectionName;

            return result;
        }

        #region Move Up/Down, Remove

        /// <summary>
        /// Only blocks after the first body position and before the footer qualify: with [header,
        /// A, B, C, footer] positions 2 and 3 can move up. A missing current block gives -1 and
        /// false.
        /// </summary>
        public bool IsMovableUp
        {
            get
            {
                int pos = GetPosByName(mCurrentBlock);

                return (pos > 1 && pos < Count - 1);
            }
        }

        /// <summary>
        /// With [header, A, B, C, footer] positions 1 and 2 can move down; position 3 would pass
        /// the footer and is excluded.
        /// </summary>
        public bool IsMovableDown
        {
            get
            {
                int pos = GetPosByName(mCurrentBlock);

                return (pos < Count - 2 && pos > 0);
            }
        }

        /// <summary>
        /// The header at 0, the footer at Count - 1 and a missing block at -1 are not removable;
        /// with Count 2 nothing qualifies.
        /// </summary>
        public bool IsRemovable
        {
            get
            {
                int pos = GetPosByName(mCurrentBlock);

                return pos > 0 && pos < Count - 1;
            }
        }

        /// <summary>
        /// Replaces the first replacer with the same name in place, or appends at the end; a null
        /// argument is ignored. Unlike InsertReplacerBeforeFooter it does not keep new blocks ahead
        /// of the footer.
        /// </summary>
        public void AddReplacer(StringReplacer replacer)
        {
            if (replacer == null)
                return;

            bool found = false;
            int i = 0;

            while (!found && i < mReplacers.Count)
            {
                found = mReplacers[i].Name == replacer.Name;

                if (found)
                    mReplacers[i] = replacer;
                else
                    i++;
            }

            if (!found)
                mReplacers.Add(replacer);
        }

        public int Count
        {
            get
            {
                return mReplacers.Count;
            }
        }

        /// <summary>
        /// Finds the first replacer with the name; rep stays null and the result is false when none
        /// matches.
        /// </summary>
        public bool Contains(string name, out StringReplacer rep)
        {
            int i = 0;
            rep = null;
            bool result;

            while (rep == null && i < mReplacers.Count)
            {
                if (mReplacers[i].Name == name)
                    rep = mReplacers[i];

                i++;
            }

            result = rep != null;

            return result;
        }

        public bool Contains(string name)
        {
            bool result = false;
            int i = 0;

            while (!result && i < mReplacers.Count)
            {
                result = mReplacers[i].Name == name;

                i++;
            }

            return result;
        }

        /// <summary>
        /// Removes the first replacer with the name, records it in mRemovedReplacers and removes
        /// its sections in partial mode, then reselects. If the removed block was current, the
        /// block that slid into its index becomes current: removing A from [h, A, B, f] selects B.
        /// When it was last in the list, the stored selection is left as it was.
        /// </summary>
        public bool RemoveReplacer(string name)
        {
            int i = 0;
            string previousName = null;

            StringReplacer rep = null;

            while (i < mReplacers.Count)
            {
                if (mReplacers[i].Name == name)
                {
                    string currentName = CurrentBlockName;
                    rep = mReplacers[i];
                    mReplacers.RemoveAt(i);
                    mRemovedReplacers.Add(rep);

                    // When a block other than the current one is removed, the current name is
                    // reapplied through the CurrentBlock setter.
                    if (currentName != null && currentName == name && i < mReplacers.Count)
                        previousName = this[i].Name;
                    else
                        previousName = currentName;

                    break;
                }

                i++;
            }

            if (PreviewModeIsPartial && rep != null)
            {
                FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, name);
                FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, name);
            }

            if (previousName != null)
                CurrentBlock = previousName;

            return rep != null;
        }

        /// <summary>
        /// Index-based removal; positions outside the list return false. If the removed block was
        /// current, the selection is cleared rather than moved to a neighbour.
        /// </summary>
        public bool RemoveReplacer(int pos)
        {
            bool found = pos < mReplacers.Count && pos > -1;
            StringReplacer rep = null;

            if (found)
            {
                string currentName = CurrentBlockName;
                rep = mReplacers[pos];
                mReplacers.RemoveAt(pos);
                mRemovedReplacers.Add(rep);

                if (currentName != null && currentName == rep.Name)
                    SetCurrentBlock(null);
            }

            if (PreviewModeIsPartial && rep != null)
            {
                FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, rep.Name);
                FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, rep.Name);
            }

            return rep != null;
        }

        /// <summary>
        /// Sections are cleared only in partial mode, and Blocks.Clear removes every block of both
        /// documents, not only tagged sections.
        /// </summary>
        public void RemoveAllReplacers()
        {
            mReplacers.Clear();
            mRemovedReplacers.Clear();

            if (!PreviewModeIsPartial)
            {
                return;
            }

            CalcNotePage.FullDoc.Blocks.Clear();
            CalcNotePage.SimpleDoc.Blocks.Clear();
        }

        /// <summary>
        /// Index of the first replacer with the name, or -1 when there is none; the movability
        /// guards rely on -1 for a missing current block.
        /// </summary>
        public int GetPosByName(string name)
        {
            int i = 0, result = -1;

            while (result < 0 && i < mReplacers.Count)
            {
                if (mReplacers[i].Name == name)
                    result = i;

                i++;
            }

            return result;
        }

        /// <summary>
        /// Moves the named replacer one place up unless it is already first; in partial mode the
        /// sections are moved too, even when no replacer matched.
        /// </summary>
        public void MoveReplacerUp(string name)
        {
            string oldName = mCurrentBlock;
            int i = GetPosByName(name);
            bool found = i > 0;

            if (found)
            {
                StringReplacer rep = RemoveReplacerWithoutSection(i);
                // For example, a block at index 3 is taken out and inserted at 2, so it swaps with
                // the block above.
                InsertReplacer(i - 1, rep);
            }

            if (PreviewModeIsPartial)
            {
                FlowDocumentExtentions.MoveSectionUp(CalcNotePage.FullDoc.Blocks, name);
                FlowDocumentExtentions.MoveSectionUp(CalcNotePage.SimpleDoc.Blocks, name);
            }

            CurrentBlock = oldName;
        }

        public void MoveReplacerDown(string name)
        {
            string oldName = mCurrentBlock;
            int i = GetPosByName(name);
            // Blocks at index 0 or the last index are not moved; the stricter limit that keeps
            // blocks ahead of the footer is in IsMovableDown.
            bool found = i < Count - 1 && i > 0;

            if (found)
            {
                StringReplacer rep = RemoveReplacerWithoutSection(i);
                InsertReplacer(i + 1, rep);
            }

            if (PreviewModeIsPartial)
            {
                FlowDocumentExtentions.MoveSectionDown(CalcNotePage.FullDoc.Blocks, name);
                FlowDocumentExtentions.MoveSectionDown(CalcNotePage.SimpleDoc.Blocks, name);
            }

            CurrentBlock = oldName;
        }

        /// <summary>
        /// Takes the replacer at pos out of the list without touching sections or
        /// mRemovedReplacers; the local flag is true when pos is out of range, in which case null
        /// is returned.
        /// </summary>
        protected StringReplacer RemoveReplacerWithoutSection(int pos)
        {
            StringReplacer result = null;
            bool found = pos >= mReplacers.Count || pos <= -1;

            if (!found)
            {
                result = mReplacers[pos];
                mReplacers.RemoveAt(pos);
            }

            return result;
        }

        /// <summary>
        /// Removes the first replacer with the name in the same way, or returns null when none
        /// matches.
        /// </summary>
        protected StringReplacer RemoveReplacerWithoutSection(string name)
        {
            StringReplacer result = null;
            int i = 0;

            while (i < mReplacers.Count && !(mReplacers[i].Name == name))
            {
                i++;
            }

            if (i < mReplacers.Count)
            {
                result = mReplacers[i];
                mReplacers.RemoveAt(i);
            }


            return result;
        }

        /// <summary>
        /// Any replacer with the same name is removed first, with its sections in partial mode, so
        /// pos refers to the list after that removal; a pos outside 0..Count at that point leaves
        /// rep out of the list.
        /// </summary>
        public void InsertReplacer(int pos, StringReplacer rep)
        {
            if (Contains(rep.Name))
            {
                RemoveReplacerWithoutSection(rep.Name);

                if (PreviewModeIsPartial)
                {
                    FlowDocumentExtentions.RemoveSection(CalcNotePage.FullDoc.Blocks, rep.Name);
                    FlowDocumentExtentions.RemoveSection(CalcNotePage.SimpleDoc.Blocks, rep.Name);
                }
            }

            if (pos >= 0 && pos <= mReplacers.Count)
                mReplacers.Insert(pos, rep);
        }

        /// <summary>
        /// Keeps the footer last: an empty list just gets rep; a replacer with the same name is
        /// removed and rep takes its index; a new name goes before the last element when that is
        /// the footer, otherwise at the end. [h, A, f] plus new B gives [h, A, B, f].
        /// </summary>
        public void InsertReplacerBeforeFooter(StringReplacer rep)
        {
            if (mReplacers.Count == 0)
            {
                mReplacers.Add(rep);
            }
            else
            {
                int pos = GetPosByName(rep.Name);

                // RemoveReplacer(int) also records the old replacer, removes its sections in
                // partial mode and clears the selection if it was current.
                if (pos != -1)
                    RemoveReplacer(pos);

                // The removal may have emptied a one-element list.
                if (mReplacers.Count == 0)
                {
                    mReplacers.Add(rep);
                }
                else
                {
                    StringReplacer tmp = mReplacers[mReplacers.Count - 1];

                    if (pos != -1)
                        mReplacers.Insert(pos, rep);
                    else if (tmp.Name != FooterSectionName)
                        mReplacers.Add(rep);
                    else
                        mReplacers.Insert(mReplacers.Count - 1, rep);
                }
            }

            OnPropertyChanged("");
        }        
        #endregion

        #region Setters
        /// <summary>
        /// Pushes the simple or full flag to every replacer in the list.
        /// </summary>
        protected void SetAllReplacersMode(bool isSimple)
        {
            foreach (StringReplacer replacer in mReplacers)
            {
                replacer.IsSimpleReport = isSimple;
            }
        }
        #endregion

        #endregion

        #region Methods
        protected virtual void GeneratePreviewPartialy()
        {
        }

        /// <summary>
        /// These base hooks do nothing (ParseHTML returns an empty list, InitializeSystemFont
        /// false), so preview, RTF, PDF and loading behaviour comes from the derived factory.
        /// </summary>
        public virtual void GeneratePreviewDocument() { }
        protected virtual void GeneratePreviewPageContent() { }
        protected virtual void GeneratePreviewHeaderFooter() { }
        public virtual void LoadNotes(Stream stream, ObservableCollection<StringReplacer> replacers) { }
        public virtual void GenerateRTF(string path) { }
        public virtual void GeneratePDF(string path) { }
        protected virtual void GenerateHeaderAndFooter() { }
        protected virtual void GenerateHeaderAndFooter(bool isHeader) { }
        protected virtual void ParseHTML(string path) { }
        protected virtual void ParseHTML(string path, out List<string> imageNames) { imageNames = new List<string>(); }
        protected virtual bool InitializeSystemFont(string fontFileName) { return false; }
        public virtual void CalcNotePageOnLoad() { }
        public virtual void GeneratePreviewPage(StringReplacer replacer) { }

        public void RemoveAllSections(bool withHeaderFooter)
        {
            if (withHeaderFooter)
            {
            }
        }

        public void MouseUnderSection(object sender, MouseEventArgs e)
        {
        }

        public void MouseLeaveSection(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Attached to each Section that LoadPreviewSection builds; a click selects the block named
        /// by the section's Tag, but only in partial preview mode.
        /// </summary>
        public void MouseDownSection(object sender, MouseEventArgs e)
        {
            if (!PreviewModeIsPartial)
                return;

            Section sec = sender as Section;
            if (sec != null)
            {
                SetCurrentBlock((string)sec.Tag);
            }
        }

        public void RTB_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// Reloads the image from the URI its Source reports and converts it through
        /// BitmapImageToByteArrayConverter.ConvertBack; any exception, such as a null Source or an
        /// unparsable URI, yields null.
        /// </summary>
        public static byte[] ImageToByteArray(Image img)
        {
            byte[] result = null;

            try
            {
                ImageSource imageSource = img.Source;
                Uri uri = new Uri(imageSource.ToString());
                BitmapImage source = new BitmapImage(uri);
                result = (byte[])new BitmapImageToByteArrayConverter().ConvertBack(source, typeof(byte[]), null, null);
            }
            catch (Exception)
            { }

            return result;
        }

        /// <summary>
        /// Writes, in order, a long length plus the BinaryFormatter bytes of the SectionInfo list,
        /// then for full mode and then simple mode a long length plus a XamlPackage of the shown
        /// document. A null stream does nothing, and disposing the BinaryWriter closes the stream.
        /// </summary>
        public void SaveNotes(Stream stream)
        {
            if (stream == null)
            {
                return;
            }

            if (CalcNotePage.FullDoc == null || CalcNotePage.SimpleDoc == null)
                CalcNotePage.CheckFullSimpleMode();

            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // Only blocks with a section in FullDoc get an entry, listing the Tag of each
                // Image found in that section.
                ObservableCollection<string> names = GetBlocksNameList();
                ObservableCollection<SectionInfo> infos = new ObservableCollection<SectionInfo>();

                foreach (string name in names)
                {
                    Section section;
                    if (FlowDocumentExtentions.ContainSection(CalcNotePage.FullDoc.Blocks, name, out section))
                    {
                        Image[] images = FlowDocumentExtentions.Images(section.Blocks);
                        SectionInfo info = new SectionInfo(name);

                        foreach (Image image in images)
                        {
                            info.Images.Add((string)image.Tag);
                        }

                        infos.Add(info);
                    }
                }

                using (MemoryStream buffer = new MemoryStream())
                {
                    BinaryFormatter formatter = new BinaryFormatter();
                    formatter.Serialize(buffer, infos);

                    // GetBuffer returns the whole internal array, which can be longer than the
                    // data, so only Length bytes are written after the prefix.
                    long length = buffer.Length;
                    writer.Write((long)length);
                    writer.Write(buffer.GetBuffer(), 0, (int)length);
                }

                // Remembers whether full mode was active so it can be shown again after both
                // passes.
                bool isAdd = CalcNotePage.IsFullMode;
                // Each pass switches the page to one mode so that richTextBox1 shows that document
                // when it is saved.
                for (int j = 0; j < 2; j++)
                {
                    if (j == 0)
                    {
                        CalcNotePage.IsFullMode = true;
                        CalcNotePage.radioButton1.IsChecked = true;
                        CalcNotePage.radioButton2.IsChecked = false;
                        CalcNotePage.CheckFullSimpleMode();
                    }
                    else
                    {
                        CalcNotePage.IsFullMode = false;
                        CalcNotePage.radioButton1.IsChecked = false;
                        CalcNotePage.radioButton2.IsChecked = true;
                        CalcNotePage.CheckFullSimpleMode();
                    }

                    Section[] sections = FlowDocumentExtentions.Sections(CalcNotePage.richTextBox1.Document.Blocks);
                    // Styles are removed before saving so the selection highlight is not stored
                    // with the content; they are reapplied from the current block right after.
                    foreach (Section section in sections)
                    {
                        section.Style = null;
                    }

                    // Rich text and image and other
                    TextRange contentRange = new TextRange(CalcNotePage.richTextBox1.Document.ContentStart, CalcNotePage.richTextBox1.Document.ContentEnd);
                    using (MemoryStream clipboard = new MemoryStream())
                    {
                        contentRange.Save(clipboard, DataFormats.XamlPackage, true);

                        long length = clipboard.Length;
                        writer.Write((long)length);
                        writer.Write(clipboard.GetBuffer(), 0, (int)length);
                    }

                    string currentName = CurrentBlockName;
                    sections = FlowDocumentExtentions.Sections(CalcNotePage.richTextBox1.Document.Blocks);
                    foreach (Section section in sections)
                    {
                        string tag = (string)section.Tag;
                        if (currentName != null && tag != null && currentName == tag)
                            section.Style = (Style)CalcNotePage.Resources["BackgroundSelected"];
                        else
                            section.Style = (Style)CalcNotePage.Resources["BackgroundUnselected"];
                    }
                }

                // The second pass leaves simple mode shown; if full mode was active before, the
                // radio buttons are set back and CheckFullSimpleMode runs again.
                if (isAdd)
                {
                    CalcNotePage.radioButton1.IsChecked = true;
                    CalcNotePage.radioButton2.IsChecked = false;
                    CalcNotePage.CheckFullSimpleMode();
                }
            }
        }

        /// <summary>
        /// FileMode.OpenOrCreate creates an empty file for a missing path instead of failing to
        /// open it.
        /// </summary>
        protected void LoadPreviewSection(string filePath, string name, int position, FlowDocument mainDoc)
        {
            using (FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate))
            {
                LoadPreviewSection(stream, name, position, mainDoc);
                stream.Close();
            }
        }

        /// <summary>
        /// Loads RTF into a temporary document, converts sub/superscript elements, moves its blocks
        /// into a new Section tagged with the name and wired to the mouse handlers, and inserts
        /// that Section at position in mainDoc.
        /// </summary>
        protected void LoadPreviewSection(Stream stream, string name, int position, FlowDocument mainDoc)
        {
            FlowDocument fdoc = new FlowDocument();
            TextPointer first = fdoc.ContentStart,
                        last = fdoc.ContentEnd;

            TextRange range = new TextRange(first, last);
            range.Load(stream, DataFormats.Rtf);

            if (mIsPreviewPageMode)
                Preview.ParseSubSupElements(fdoc);
            else
                CalcNotePage.ParseSubSupElements(fdoc);

            Section section = new Section();
            section.MouseEnter += MouseUnderSection;
            section.MouseLeave += MouseLeaveSection;
            section.MouseDown += MouseDownSection;
            section.Tag = name;

            // count is captured before the loop and each pass takes the current FirstBlock, so the
            // loop runs once per original block.
            BlockCollection bc = fdoc.Blocks;
            int count = bc.Count;
            for (int i = 0; i < count; i++)
            {
                Block el = bc.FirstBlock;
                Table table = el as Table;

                if (table != null)
                {
                    // Unset or white backgrounds and borders on the table, rows, cells and cell
                    // blocks become transparent, compared by brush string, so the section
                    // background set by the selection styles stays visible.
                    string color = Brushes.White.ToString();

                    if (table.Background == null || table.Background.ToString() == color)
                        table.Background = Brushes.Transparent;

                    foreach (TableRowGroup trg in table.RowGroups)
                    {
                        foreach (TableRow row in trg.Rows)
                        {
                            if (row.Background == null || row.Background.ToString() == color)
                                row.Background = Brushes.Transparent;

                            foreach (TableCell cell in row.Cells)
                            {
                                if (cell.BorderBrush == null || cell.BorderBrush.ToString() == color)
                                    cell.BorderBrush = Brushes.Transparent;

                                if (cell.Background == null || cell.Background.ToString() == color)
                                    cell.Background = Brushes.Transparent;

                                foreach (Block block in cell.Blocks)
                                {
                                    if (block.Background == null || block.Background.ToString() == color)
                                        block.Background = Brushes.Transparent;
                                }
                            }
                        }
                    }

                    // Header and footer tables get a grey border 1 unit thick on every side.
                    if (name == HeaderSectionName || name == FooterSectionName)
                    {
                        table.BorderBrush = Brushes.Gray;

                        Thickness tt = table.BorderThickness;
                        tt.Bottom = 1;
                        tt.Top = 1;
                        tt.Left = 1;
                        tt.Right = 1;

                        table.BorderThickness = tt;
                    }
                }

                // For header or footer content with more than one block, Paragraphs are removed
                // and discarded, and only tables and other blocks go into the section.
                if (isHeaderOrFooter && count > 1)
                {
                    if (el is Paragraph)
                        bc.Remove(el);
                    else
                        section.Blocks.Add(el);
                }
                else
                    section.Blocks.Add(el);
            }

            // If mainDoc holds no sections yet, any loose blocks in it are cleared before the
            // first section is inserted.
            if (FlowDocumentExtentions.SectionCount(mainDoc.Blocks) == 0)
                mainDoc.Blocks.Clear();

            FlowDocumentExtentions.InsertSection(mainDoc.Blocks, section, position);
         }

        protected string ElementIDAutomatic { get; set; }

        /// <summary>
        /// Two random bytes are decoded as each UTF-16 character, so len 4 uses 8 bytes and gives 4
        /// characters, not limited to letters or digits; the generator is seeded from the clock
        /// ticks.
        /// </summary>
        protected string GenerateRandomString(int len)
        {
            var randomNumberGenerator = new Random((int)DateTime.Now.Ticks);
            byte[] randomBytes = new byte[len * 2];
            randomNumberGenerator.NextBytes(randomBytes);
            char[] chars = Encoding.Unicode.GetString(randomBytes).ToCharArray();

            var resultBuilder = new StringBuilder();

            for (int i = 0; i < chars.Length; i++)
            {
                char element = chars[i];
                resultBuilder.Append(element);
            }

            var result = resultBuilder.ToString();
            return result;
        }

        #endregion

        /// <summary>
        /// Sets the shared section and document names once, before the type is first used.
        /// </summary>
        static ReportFactory()
        {
            HeaderSectionName = "";
            FooterSectionName = "";
            FullDocName = "";
            SimpleDocName = "";
            LogoName = "";
        }

        [Serializable]
        public partial class SectionInfo
        {
            /// <summary>
            /// Tag of the section this entry describes; SaveNotes writes one entry per block found
            /// in FullDoc, and the class is marked Serializable so BinaryFormatter can store the
            /// list.
            /// </summary>
            private string name;

            private ObservableCollection<string> images;

            public SectionInfo(string name)
            {
                this.name = name;
                this.images = new ObservableCollection<string>();
            }

            public string Name
            {
                get
                {
                    return name;
                }
                set
                {
                    name = value;
                }
            }

            public ObservableCollection<string> Images
            {
                get
                {
                    return images;
                }
                // The setter is protected, so outside code fills the collection created in the
                // constructor rather than replacing it.
                protected set
                {
                    images = value;
                }
            }
        }
    }
}
