/*
 * Keeps a project's issues and the elements they point to, and edits one issue at a time through
 * detached copies. Choosing an issue by IssueIndex XML-clones the stored issue and its element
 * into the Issue and Element slots, and edits go to those copies. UpdateIssue clones the copies
 * back into the lists, either at the selected position or appended, reselects the stored issue and
 * rebuilds its report block. Issues refer to elements by ElementIndex and carry their own Index,
 * so RemoveIssue renumbers both and drops an element once no issue uses it. A handler on the issue
 * list sets or clears the Project of issues as they enter or leave it.
 */
namespace BraveRex.Data
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Xml.Serialization;
    using BraveRex.Common;
    using BraveRex.Reporting;
    using BraveRex.Support;

    public abstract partial class ProjectBase<TProject, TGeneral, TElement, TIssue> : CommonData
        where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
        where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
        where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
        where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new()
    {
        #region Fields

        /// <summary>
        /// Editing slot for the general data; it is owned by this project through its Project
        /// back-reference.
        /// </summary>
        private TGeneral general;

        /// <summary>
        /// Editing copy of the element; it is not an item of the elements list, so changing it
        /// leaves the stored element untouched until UpdateIssue.
        /// </summary>
        private TElement element;

        /// <summary>
        /// Editing copy of the issue. Its ElementIndex decides new-element mode: any value outside
        /// the elements list means a new element.
        /// </summary>
        private TIssue issue;

        /// <summary>
        /// Stored issues; the constructor subscribes to its changes so that each stored issue gets
        /// this project as its Project.
        /// </summary>
        private IssueList issues;

        /// <summary>
        /// Stored elements, addressed by the ElementIndex of the issues; no change handler is
        /// attached to this list.
        /// </summary>
        private ElementList elements;

        /// <summary>
        /// Position of the stored issue chosen for update; -1, or any value outside the issue list,
        /// means none is chosen.
        /// </summary>
        private int issueIndex = -1;

        #endregion

        #region Protected members

        /// <summary>
        /// Notification name built from the IssueIndex expression, sent whenever IssueIndex is set.
        /// </summary>
        protected static readonly string ElementIndexPropertyName;

        /// <summary>
        /// Notification name built from the Issues.Count expression, sent together with the one
        /// above.
        /// </summary>
        protected static readonly string IndexPropertyName;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs once per closed generic type, so each project type computes these names a single
        /// time.
        /// </summary>
        static ProjectBase()
        {
            ElementIndexPropertyName = FuncCaller.GetFullPropertyName<TProject, int>(_ => _.IssueIndex);
            IndexPropertyName = FuncCaller.GetFullPropertyName<TProject, int>(_ => _.Issues.Count);
        }

        /// <summary>
        /// The casts to TProject require that the concrete class is the TProject it names, or they
        /// throw InvalidCastException.
        /// </summary>
        protected ProjectBase()
        {
            issues = new IssueList();
            elements = new ElementList();
            // Subscribed before anything is added, so every issue that later enters the list gets
            // its Project set.
            issues.CollectionChanged += CALLBACK_OnIssue_CollectionChanged;
            general = new TGeneral();
            general.Project = (TProject)this;
            element = new TElement();
            element.Project = (TProject)this;
            issue = new TIssue();
            issue.Project = (TProject)this;
        }

        #endregion

        #region Properties

        public ElementList Elements
        {
            get { return elements; }
        }

        public IssueList Issues
        {
            get { return issues; }
        }

        public int IssueIndex
        {
            get { return issueIndex; }
            set
            {
                // Any out-of-range value becomes -1 and deselects; for example, with 3 issues,
                // both 3 and -5 are stored as -1.
                if ((value < 0) || (value >= issues.Count))
                {
                    value = -1;
                }
                // Called before the index is stored. With -1 it returns false and leaves the
                // editing copies as they were, and its result is not checked here.
                EditIssue(value);
                issueIndex = value;
                OnPropertyChanged(ElementIndexPropertyName);
                OnPropertyChanged(IndexPropertyName);
            }
        }

        public TElement this[int index]
        {
            // Out-of-range indexes give null, so callers can pass stale or -1 element indexes
            // without a check.
            get
            {
                return
                    ((index < 0) || (index >= elements.Count))
                        ? null
                        : elements[index];
            }
        }

        public TElement this[TIssue issue]
        {
            get
            {
                // Resolves through the issue's ElementIndex, so it gives null for an issue in
                // new-element mode.
                return issue == null ? null : this[issue.ElementIndex];
            }
        }

        public TElement this[string issueName]
        {
            get
            {
                // Matches on Name, not FullName, and the first matching issue in list order wins;
                // it gives null when none matches.
                foreach (TIssue u in issues)
                {
                    if (u.Name == issueName)
                    {
                        return this[u];
                    }
                }

                return null;
            }
        }

        public virtual TGeneral General
        {
            get { return general; }
            // The old object is detached before the swap, and the new value must not be null,
            // because its Project is set right away.
            set
            {
                general.Project = null;
                general = value;
                general.Project = (TProject)this;
                OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, TGeneral>(_ => _.General));
            }
        }

        public TElement Element
        {
            get { return element; }
            set
            {
                element.Project = null;
                element = value;
                element.Project = (TProject)this;
                OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, TElement>(_ => _.Element));
            }
        }

        public virtual TIssue Issue
        {
            get { return issue; }
            set
            {
                issue.Project = null;
                issue = value;
                issue.Project = (TProject)this;
                OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, TIssue>(_ => _.Issue));
            }
        }

        /// <summary>
        /// Reports the name of the editing copy, not of the stored element.
        /// </summary>
        public override string ElementName
        {
            get
            {
                return Element.Name;
            }
        }

        public override string IssueName
        {
            get
            {
                return Issue.Name;
            }
        }

        [XmlIgnore()]
        public bool IsNewElement
        {
            get
            {
                // True while the edited issue points at no stored element, for example
                // ElementIndex -1, or 2 when there are 2 elements.
                return issue.ElementIndex < 0 || issue.ElementIndex >= elements.Count;
            }

            set
            {
                // Setting false does nothing; leaving new-element mode happens only by giving the
                // edited issue a valid ElementIndex, as EditIssue and UpdateIssue do.
                if (value)
                {
                    issue.ElementIndex = -1;
                    OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, bool>(_ => _.IsNewElement));
                    // A new element cannot overwrite a stored issue, so the update choice is
                    // dropped as well.
                    IsUpdatable = false;
                    element.ClearUserNames(string.Empty);
                    // If the kept name collides with a stored element, the copy gets a default
                    // name so that saving it adds a distinct element.
                    if (IsElementExist(element.Name))
                    {
                        element.SetDefaultName();
                    }
                }
            }
        }

        [XmlIgnore()]
        public bool IsUpdatable
        {
            get
            {
                // True only while issueIndex points into the issue list.
                return (issueIndex >= 0) && (issueIndex < issues.Count);
            }

            set
            {
                // Setting true does nothing. Setting false only forgets the position without
                // calling EditIssue, so the current editing copies stay and a later UpdateIssue
                // appends them as a new issue.
                if (!value)
                {
                    issueIndex = -1;
                    OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, int>(_ => _.IssueIndex));
                    OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, bool>(_ => _.IsUpdatable));
                }
            }
        }

        [XmlIgnore()]
        public TIssue SelectedIssue
        {
            get
            {
                return ((issueIndex >= 0) && (issueIndex < issues.Count))
                    ? issues[issueIndex]
                    : null;
            }

            set
            {
                // Null is ignored, and a value not in the list leaves the selection unchanged.
                if (value == null)
                    return;
                // The search runs from the end, so if the same object is listed twice the later
                // position is chosen.
                for (int i = issues.Count - 1; i >= 0; i--)
                {
                    if (issues[i] == value)
                    {
                        // Goes through IssueIndex, so selecting also loads the clones for editing.
                        IssueIndex = i;
                        OnPropertyChanged(FuncCaller.GetFullPropertyName<TProject, TIssue>(_ => _.SelectedIssue));
                        return;
                    }
                }
            }
        }

        [XmlIgnore()]
        public override UnitBase CurrentIssue
        {
            get { return SelectedIssue; }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Пытается перевести проект в режим редактирования замечания с индексом /index/.
        /// </summary>
        /// <param name="index">Номер замечания.</param>
        /// <returns>Фактический режим редактирования замечания.</returns>
        /// <remarks>Для устранения нереальных индексов замечание и отвечающий ему элемент клонируются.</remarks>
        public bool EditIssue(int index)
        {
            bool res = true;

            // True is returned only when the index is in range, the stored issue is non-null, its
            // element exists and both clones succeed. Every other path returns false and leaves
            // Issue and Element unchanged.
            bool exist = (index >= 0) && (index < issues.Count);
            if (exist)
            {
                TIssue editingIssue = issues[index];
                exist = editingIssue != null;
                if (exist)
                {
                    TElement editingElement = this[editingIssue.ElementIndex];
                    exist = editingElement != null;
                    if (exist)
                    {
                        // замечание, нацеленное на существующий элемент

                        // клонируем замечание и его элемент
                        TIssue freshIssue =
                            DeepCloner.XMLClone<TIssue>(editingIssue);

                        TElement freshElement =
                            DeepCloner.XMLClone<TElement>(editingElement);

                        // Both slots are replaced together or not at all, so the editing issue and
                        // element never come from different stored issues.
                        if ((freshElement != null) && (freshIssue != null))
                        {
                            // Passes the element's own name, unlike the empty string used when
                            // switching to a new element.
                            freshElement.ClearUserNames(freshElement.Name);
                            // Assigned through the properties, so the old copies are detached and
                            // change notifications are raised.
                            Issue = freshIssue;
                            Element = freshElement;
                        }
                        else
                        {
                            res = false;
                        }
                    }
                    else
                    {
                        // замечание без элемента
                        res = false;
                    }
                }
                else
                {
                    // не существует редактируемого замечания
                    res = false;
                }
            }
            else
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Добавляет в проект замечание с учетом основного режима добавления замечания.
        /// </summary>
        /// <param name="issueName">Имя добавляемого замечания.</param>
        /// <returns>Признак корректно добавленного в проект замечания.</returns>
        /// <remarks>Верно добавленным считается замечание, непустое и без конфликта имен(добавление замечания в имеющийся элемент - не конфликт имен!).</remarks>
        public override bool AddIssue(string issueName)
        {
            bool res = false;
            // Null or empty names are rejected without touching any state.
            bool correctAdd = (issueName != null) && (issueName.Length > 0);
            if (correctAdd)
            {
                // Drops the update choice so that UpdateIssue appends rather than overwrites the
                // selected issue.
                IsUpdatable = false;
                issue.Name = issueName;
                res =
                    UpdateIssue(issueName);
            }

            return res;
        }

        /// <summary>
        /// Stores the edited issue and its element under the given name: over the selected issue
        /// when one is selected for update, else as a new issue (with a new element in new-element
        /// mode). The stored issue is then selected for editing.
        /// </summary>
        /// <param name="newName">Имя замечания.</param>
        /// <returns>Признак сохраненного замечания.</returns>
        public override bool UpdateIssue(string newName)
        {
            // Nothing is changed for an empty name.
            if (string.IsNullOrEmpty(newName))
            {
                return false;
            }

            // The block of the issue being updated is found by its title before the update.
            string oldTitle = IsUpdatable ? issues[issueIndex].FullName : null;
            issue.Name = newName;
            // Target positions are chosen before cloning. For example, with 3 issues, 2 elements,
            // no update choice and new-element mode, index is 3 and elementPosition is 2, so both
            // clones are appended.
            int index = IsUpdatable ? issueIndex : issues.Count;
            int elementPosition = IsNewElement ? elements.Count : issue.ElementIndex;
            // Set on the editing copy before it is cloned, so the stored clone carries its final
            // Index and ElementIndex.
            issue.ElementIndex = elementPosition;
            issue.Index = index;

            TIssue freshIssue = DeepCloner.XMLClone<TIssue>(issue);
            TElement freshElement = DeepCloner.XMLClone<TElement>(element);
            // A failed clone returns false before either list is changed.
            if ((freshIssue == null) || (freshElement == null))
            {
                return false;
            }

            if (elementPosition < elements.Count)
            {
                // In existing-element mode the stored element is overwritten, so every issue
                // sharing that ElementIndex sees the edited element.
                elements[elementPosition] = freshElement;
            }
            else
            {
                elements.Add(freshElement);
            }

            if (index < issues.Count)
            {
                // Replacing fires the collection handler, which detaches the old stored issue and
                // attaches the new one.
                issues[index] = freshIssue;
            }
            else
            {
                issues.Add(freshIssue);
            }

            // Reselects the stored issue, which runs EditIssue and puts fresh clones of the stored
            // pair into Issue and Element, so the lines below use those clones.
            IssueIndex = index;
            // The note's block is made from the edited issue, which carries the pictures, and
            // replaces the old block in place (renamed with the issue).
            StringReplacer replacer = issue.CreateReplacer();
            // By this point both lists are already updated, so false here means only that no
            // report block was made.
            if (replacer == null)
            {
                return false;
            }
            replacer.OldName = oldTitle;
            return ReportFactory.GenerateBlock(replacer);
        }

        /// <summary>
        /// Удаляет заданное замечание.
        /// </summary>
        /// <param name="issueBase">Удаляемое замечание.</param>
        /// <returns>Признак корректного удаления замечания.</returns>
        public override bool RemoveIssue(UnitBase issueBase)
        {
            // Anything that is not a TIssue, including null, gives false.
            TIssue testedIssue = issueBase as TIssue;
            bool res = false;
            if (testedIssue != null)
            {
                // The search runs from the end, so the last listed occurrence of the object is the
                // one removed.
                for (int i = issues.Count - 1; i >= 0; i--)
                {
                    if (issues[i] == testedIssue)
                    {
                        res = RemoveIssue(i);
                        break;
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Удаляет замечание по индексу.
        /// </summary>
        /// <param name="index">Индекс удаляемого замечания.</param>
        /// <returns>Признак корректного удаления замечания.</returns>
        public bool RemoveIssue(int index)
        {
            TIssue issueBase = default(TIssue);
            string title = default(string);
            bool res = false;

            if ((index >= 0) && (index < issues.Count))
            {
                issueBase = issues[index];
                // The title is read before removal, because the report block is removed by this
                // name at the end.
                title = issueBase.FullName;

                issues.RemoveAt(index);
                // The selection is dropped with its issue, and follows its issue when that moves
                // down by one.
                if (issueIndex == index)
                {
                    IsUpdatable = false;
                }
                else if (issueIndex > index)
                {
                    // Changed directly, so no IssueIndex change notification is raised for the
                    // shift.
                    issueIndex--;
                }

                // The element is dropped only if no remaining issue still refers to it.
                bool elementUnused = true;
                foreach (TIssue u in issues)
                {
                    if (u.ElementIndex == issueBase.ElementIndex)
                    {
                        elementUnused = false;
                        break;
                    }
                }

                if (elementUnused)
                {
                    // The range check keeps a stale ElementIndex from causing an out-of-range
                    // RemoveAt.
                    if (this[issueBase.ElementIndex] != null)
                    {
                        elements.RemoveAt(issueBase.ElementIndex);
                    }
                    if (issue.ElementIndex == issueBase.ElementIndex)
                    {
                        // The edited issue lost its element, so it switches to new-element mode,
                        // which also drops the update choice.
                        IsNewElement = true;
                    }
                    else if (issue.ElementIndex > issueBase.ElementIndex)
                    {
                        // The edited clone is not in the list, so it is shifted here as well.
                        issue.ElementIndex--;
                    }
                }

                // Closes the gaps in both numberings. For example, with issues A(el 0), B(el 1),
                // C(el 1), D(el 2), removing A drops element 0, Index values 1..3 become 0..2, and
                // ElementIndex values 1, 1, 2 become 0, 0, 1. Removing B instead keeps element 1,
                // because C still uses it.
                foreach (TIssue u in issues)
                {
                    if (u.Index > index)
                    {
                        u.Index--;
                    }
                    if (elementUnused && (u.ElementIndex > issueBase.ElementIndex))
                    {
                        u.ElementIndex--;
                    }
                }

                ReportFactory.RemoveBlock(title);
                res = true;
            }

            return res;
        }

        /// <summary>
        /// Определяет наличие замечания с заданным именем.
        /// </summary>
        /// <param name="issueName">Имя замечания.</param>
        /// <returns>Признак наличия замечания.</returns>
        public override bool IsIssueExist(string issueName)
        {
            return SearchIssue(issueName, false);
        }

        /// <summary>
        /// Определяет наличие в проекте замечания с заданным именем и расположенным не в текущем элементе.
        /// </summary>
        /// <param name="issueName">Имя замечания.</param>
        /// <returns>Признак наличия замечания.</returns>
        public override bool IsIssueExistExceptCurrent(string issueName)
        {
            return SearchIssue(issueName, true);
        }

        /// <summary>
        /// Builds the full name from the given issue name and the current element name, then
        /// compares it with each stored FullName; null names give false.
        /// </summary>
        private bool SearchIssue(string issueName, bool exceptCurrent)
        {
            string elementName = default(string);
            string fullIssueName = default(string);
            bool exist = false;

            if (issueName != null)
            {
                TElement currentElement;

                // The current element is the editing copy in new-element mode; otherwise it is the
                // stored element that the edited issue points at.
                if (IsNewElement)
                {
                    currentElement = Element;
                }
                else
                {
                    TIssue currentIssue = Issue;
                    currentElement = this[currentIssue.ElementIndex];
                }
                elementName = currentElement.Name;

                fullIssueName = issue.CreateFullName(elementName, issueName);
                foreach (TIssue u in issues)
                {
                    bool namesEqual =
                        (u.FullName == fullIssueName);

                    if (namesEqual)
                    {
                        if (exceptCurrent)
                        {
                            // Excludes a match equal to the edited issue's full name, so renaming
                            // an issue to its own name does not count as a conflict.
                            namesEqual = (u.FullName != Issue.FullName);
                        }
                        if (namesEqual)
                        {
                            exist = true;
                            break;
                        }
                    }
                }
            }

            return exist;
        }

        /// <summary>
        /// Определяет наличие в проекте элемента с заданным именем.
        /// </summary>
        /// <param name="elementName">Имя элемента.</param>
        /// <returns>Признак наличия элемента.</returns>
        public bool IsElementExist(string elementName)
        {
            return SearchElement(elementName, false);
        }

        /// <summary>
        /// Определяет наличие в проекте элемента с заданным именем, не считая(!) текущего элемента.
        /// </summary>
        /// <param name="elementName">Имя элемента.</param>
        /// <returns>Признак наличия элемента.</returns>
        public bool IsElementExistExceptCurrent(string elementName)
        {
            return SearchElement(elementName, true);
        }

        /// <summary>
        /// Compares only element names, exactly and case-sensitively. Null gives false.
        /// </summary>
        public bool SearchElement(string elementName, bool exceptCurrent)
        {
            bool exist = false;

            if (elementName != null)
            {
                foreach (TElement u in elements)
                {
                    bool equals = (elementName == u.Name);
                    if (equals)
                    {
                        bool differsFromCurrent = true;
                        // The exclusion does not depend on the matched item, so with exceptCurrent
                        // the current stored element's name always gives false. In new-element
                        // mode nothing is excluded.
                        if (exceptCurrent && !IsNewElement)
                        {
                            TIssue currentIssue = Issue;
                            TElement currentElement = this[currentIssue.ElementIndex];
                            differsFromCurrent = (elementName != currentElement.Name);
                        }
                        if (differsFromCurrent)
                        {
                            exist = true;
                            break;
                        }
                    }
                }
            }

            return exist;
        }

        #endregion Public methods

        #region CommonData members

        [XmlIgnore()]
        public override bool IsCalculated
        {
            get
            {
                // Calculation state belongs to the editing issue copy, not to the project.
                return issue.IsCalculated;
            }

            set
            {
                issue.IsCalculated = value;
            }
        }

        #endregion CommonData members

        #region Event handlers

        private void CALLBACK_OnIssue_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            int i;
            UnitBase unit;
            switch (e.Action)
            {
                // These actions are handled alike: old items are detached and new items are given
                // this project as their Project, so a Replace does both.
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Reset:
                    if (e.OldItems != null)
                    {
                        for (i = e.OldItems.Count - 1; i >= 0; i--)
                        {
                            unit = e.OldItems[i] as UnitBase;
                            if (unit != null)
                            {
                                unit.Project = null;
                            }
                        }
                    }
                    if (e.NewItems != null)
                    {
                        for (i = e.NewItems.Count - 1; i >= 0; i--)
                        {
                            unit = e.NewItems[i] as UnitBase;
                            if (unit != null)
                            {
                                unit.Project = (TProject)this;
                            }
                        }
                    }
                    break;
                // A move keeps the same items in the list, so no Project changes are needed.
                case NotifyCollectionChangedAction.Move:
                    break;
            }
        }

        #endregion

        #region Classes

        /// <summary>
        /// Used for the issue list, whose change events the project handles.
        /// </summary>
        public class IssueList : ObservableCollection<TIssue>
        {
        }

        /// <summary>
        /// Used for the element list, which is indexed by each issue's ElementIndex.
        /// </summary>
        public class ElementList : ObservableCollection<TElement>
        {
        }

        #endregion
    }
}
