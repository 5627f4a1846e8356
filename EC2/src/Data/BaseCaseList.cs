using System;
using System.Collections.Generic;
using System.Linq;
using BraveRex.Data;
using BraveRex.Common;
using EC2.Math;

namespace EC2.Data {
    public class BaseCaseList<TCase> : BaseData where TCase : BaseCase, new() {
        public ClassVersion<BaseCaseList<TCase>> _TCaseListVersion = new ClassVersion<BaseCaseList<TCase>>(CurrentVersion);
        protected MultiSelectableCollection<TCase> m_Cases = null;
        protected Selector<TCase> m_Selector = new Selector<TCase>();

        public static uint CurrentVersion { get { return 1; } }

        public BaseCaseList() {
            Init();
        }

        /// <summary>
        /// Gives the list its case collection (with this list's selector) when it has none yet.
        /// </summary>
        protected void Init() {
            if (m_Cases == null) Cases = new MultiSelectableCollection<TCase>();
        }

        public MultiSelectableCollection<TCase> Cases {
            get { return m_Cases; }
            set {
                // Detaches every selector from the old collection, not just this list's own one,
                // before the new collection gets m_Selector.
                if (m_Cases != null) m_Cases.Selectors.Clear();
                m_Cases = value;
                if (m_Cases != null && m_Selector != null) m_Cases.Selectors.Add(m_Selector);
                OnPropertyChanged("Cases");
            }
        }
        public Selector<TCase> Selector {
            get { return m_Selector; }
            set {
                // A null selector is ignored, so the collection always keeps one selector from
                // this list.
                if (value == null) return;

                // Assumes Cases has been set; with m_Cases still null this throws.
                m_Cases.Selectors.Remove(m_Selector);
                m_Selector = value;
                m_Cases.Selectors.Add(m_Selector);
                OnPropertyChanged("Selector");
            }
        }

        public uint GetFreeIndex(TCase loadCase) { return GetFreeIndex(loadCase, loadCase.LoadType); }
        public uint GetFreeIndex(TCase loadCase, LoadCaseType caseType) {
            // Only the reference is checked; caseType alone picks the cases counted.
            if (loadCase == null) return 0;

            uint freeIndex = 0;

            // The result is the Index of the last matching case in list order, not the largest
            // one, so this returns highest + 1 only while cases of a type are kept in ascending
            // Index order. An empty list or no case of the type gives 1.
            foreach (TCase lc in m_Cases.Items) 
                if (lc.LoadType == caseType) 
                   freeIndex = lc.Index;
            
            return freeIndex + 1;
        }
        public bool Remove(TCase loadCase) {
            if (!m_Cases.Items.Remove(loadCase)) return false;

            // Closes the gap left by the removed case: with cases 1, 2, 3 of one type, removing 2
            // turns 3 into 2. Cases of other types keep their numbers.
            foreach (TCase lc in m_Cases.Items) 
                if (lc.LoadType == loadCase.LoadType && lc.Index > loadCase.Index) 
                    lc.Index--;
            
            m_Cases.RefreshAllViews();
            return true;
        }
        public void Clear() {
            m_Cases.Items.Clear();
            m_Cases.RefreshAllViews();
        }

        public bool Contains(TCase loadCase, int exceptIndex = -1) { return Contains(loadCase, loadCase.LoadType, exceptIndex); }
        public bool Contains(TCase loadCase, LoadCaseType caseType, int exceptIndex = -1) {

            // exceptIndex is a list position, so an item can be compared against the list without
            // matching itself; the default -1 skips nothing.
            for (int i = m_Cases.Items.Count - 1; i >= 0; i--) {
                if (i == exceptIndex) continue;

                TCase lc = m_Cases.Items[i];
                if (lc.IsEqualTo(loadCase, caseType)) return true;
            }

            return false;
        }

        /// <summary>
        /// Takes or sets the case-list item with specified index.
        /// </summary>
        /// <param name="index">Index of case-list item to take or set.</param>
        /// <returns>
        /// Case-list item with specified index, or null, if list 
        /// doesn't contain such item.
        /// </returns>
        public TCase this[int index] {
            get { 
                if(index < 0 || index >= m_Cases.Items.Count) return null;
                return m_Cases.Items[index]; 
            }
            set {
                if(index < 0 || index >= m_Cases.Items.Count) return;

                m_Cases.Items[index] = value;
                m_Cases.RefreshAllViews();
            }
        }

        /// <summary>
        /// Takes or sets the case-list item with specified category and index.
        /// </summary>
        /// <param name="type">Load case category of item to take or set.</param>
        /// <param name="index">Relative index of item to take or set.</param>
        /// <returns>
        /// Case-list item with specified category and relative index,
        /// or null, if list doesn't contain such item.
        /// </returns>
        public TCase this[LoadCaseType type, int index] {
            get {
                int count = m_Cases.Items.Count;
                if(index < 0 || index >= count) return null;

                // The index here counts only cases of the given type, in list order. Checking it
                // against the whole list count is only a coarse bound; a position past the last
                // case of that type still falls through and yields null.
                for(int i = 0; i < count; i++) {
                    TCase lc = m_Cases.Items[i];
                    if(lc.LoadType != type) continue;

                    index--;
                    if(index < 0) return lc;
                }

                return null;
            }
            set {
                int count = m_Cases.Items.Count;
                if(index < 0 || index >= count) return;

                for(int i = 0; i < count; i++) {
                    TCase lc = m_Cases.Items[i];
                    if(lc.LoadType != type) continue;

                    index--;
                    if(index < 0) {
                        m_Cases.Items[i] = value;
                        m_Cases.RefreshAllViews();
                        return;
                    }
                }
            }
        }
    }
}
