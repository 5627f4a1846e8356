/*
 * Holds the editable model of a continuous beam: its bars (spans), supports, load cases and loads
 * are kept as rows of a StructureDatabase and exposed as views. The add and delete methods keep
 * the chain of bars and supports linked; each support records the Ids of the bars touching it.
 * Most edits end in CalculateGeometry, which repositions every row, refreshes the cached total
 * length and drops loads that no longer fit on their bar. Load and case edits end in
 * CalculateMaxForceValue, which refreshes the cached force envelope. Assigning the database
 * through DoNotUseMe wires the table change events that trigger these recalculations, so it must
 * be done before any other call.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

using BraveRex.Data;
using EC2.Converters;
using EC2.Data.MultispanBeam.Database;
using EC2.Data.MultispanBeam.Database.Rows;
using EC2.Data.MultispanBeam.Database.Rows.Base;
using EC2.Data.MultispanBeam.Database.Tables.Base;
using BraveRex.Kombinator.Interfaces;

namespace EC2.Data.MultispanBeam
{
	/// <summary>
	/// Klasa zawiera podstawowe informacje o obliczanym belce
	/// </summary>
	[Serializable]
	public class BeamDesignData : BaseData, IUnitUpDate
	{
		/// <summary>
		/// Lista wszystkich prętów
		/// </summary>
        [XmlIgnore]
        public View<BarRow> Spans
		{
			// Live view over the bar table; it reads whatever database is currently assigned, so
			// it reflects edits immediately.
			get { return db.BarTable.View; }
		}

		/// <summary>
		/// Lista wszystkich przypadków obciążeń
		/// </summary>
        [XmlIgnore]
        public View<CaseRow> Cases
		{
            get { return db.CaseTable.View; }
		}

		/// <summary>
		/// Lista wszystkich obciążeń
		/// </summary>
        [XmlIgnore]
        public View<LoadRow> Loads
		{
            get { return db.LoadTable.View; }
		}

		/// <summary>
		/// Lista wszystkich podpór
		/// </summary>
        [XmlIgnore]
        public View<SupportRow> Supports
		{
            get { return db.SupportTable.View; }
		}

		/// <summary>
		/// Calkowita długosć wszystkich prętów
		/// </summary>
        [XmlIgnore]
        public double Length
		{
			// Cached value, refreshed only by CalculateLength; it stays stale until the geometry
			// is recalculated.
			get { return length; }
		}
		/// <summary>
		/// Liniowa odleglość między podporami
		/// </summary>
        [XmlIgnore]
        public double AxialLength
        {
            get 
            {
                // Subtracts half the width of the first and last support from the total length;
                // with both widths 0.5 the result is Length minus 0.5, and with no supports it is
                // 0.
                if (Supports.Count > 0)
                    return length - Supports.First().Width / 2 - Supports.Last().Width / 2;
                else
                    return 0;
            }
        }

		/// <summary>
		/// Obwiednia największej siły (siła normalna, poprzeczna lub moment)
		/// </summary>
        [XmlIgnore]
		public double MaxForceValue
		{
			// Cached largest absolute MaxForce over all loads, refreshed by
			// CalculateMaxForceValue.
			get { return maxForceValue; }
		}

		/// <summary>
		/// Obwiednia najmniejszej siły (siła normalna, poprzeczna lub moment)
		/// </summary>
        [XmlIgnore]
		public double MinForceValue
		{
			// Cached smallest absolute MinForce over all loads, refreshed by
			// CalculateMaxForceValue.
			get { return minForceValue; }
		}

        /// <summary>
        /// Tabela zdefiniowana dla konkretnej konstrukcji określa, czy w danym przęśle może wystąpić reakcja o ujemnym zwrocie lub czy dane obciążenia nie przyczynią sie do znacznego wzrostu obliczeń
        /// </summary>
        public byte[][] SimultaneityTable
        {
            get
            {
                return simultaneityTable;
            }
            set
            {
                // Unlike the views above, this property has no XmlIgnore, so it takes part in XML
                // serialization; the setter stores the reference as given.
                simultaneityTable = value;
                OnPropertyChanged("SimultaneityTable");
            }
        }

		/// <summary>
		/// Dodaje nowy pręt
		/// </summary>
		/// <param name="afterBarIndex">Zero based index pręta po którym ma nastąpic wstawienie nowego pręta</param>
		/// <param name="defaultBarLength">Domyślna długosć nowego pręta</param>
        /// <param name="defaultBarWidth">Domyślna szerokosć podpór ograniczających nowy pręt</param>
        protected void AddBar(int afterBarIndex, double defaultBarLength, double defaultBarWidth, bool calculate = true)
        {
            SupportRow leftSupport, rightSupport;
			BarRow bar, newBar, nextBar;

            // A negative index is treated as "after the first bar".
            if (afterBarIndex < 0)
                afterBarIndex = 0;

            bar = db.BarTable.SelectByIndex(afterBarIndex);
            nextBar = db.BarTable.SelectByIndex(afterBarIndex + 1);

            if (bar != null)
            {
                // The new bar starts at the support that currently ends the bar it follows.
                leftSupport = bar.RightSupport;
            }
            else
            {
                // No bar exists at that index, so a starting support is created and the new bar is
                // placed at index 0; the Type set here is overwritten with Pinned further down.
                leftSupport = new SupportRow();
                leftSupport.Type = SupportType.Fixed;
                leftSupport.Width = defaultBarWidth;
                db.SupportTable.Insert(leftSupport);
                afterBarIndex = -1;
            }

			newBar = new BarRow();
            newBar.Length = defaultBarLength;
			rightSupport = new SupportRow();
            rightSupport.Type = SupportType.Pinned;
			rightSupport.Width = defaultBarWidth;

            // Supports hold one more entry than bars, with support i on the left of bar i, so the
            // new right support goes one slot after the new bar.
            db.BarTable.Insert(newBar, afterBarIndex + 1);
            db.SupportTable.Insert(rightSupport, afterBarIndex + 2);

            newBar.LeftSupport = leftSupport;
            newBar.RightSupport = rightSupport;

            // The right support takes over the left support's Id collection (the same instance,
            // not a copy), which already lists the following bar, and adds the new bar; the left
            // support then gets a fresh collection.
            rightSupport.BarsId = leftSupport.BarsId;
            rightSupport.BarsId.Add(newBar.Id);

            leftSupport.Type = SupportType.Pinned;
            leftSupport.BarsId = new System.Collections.ObjectModel.ObservableCollection<int> { newBar.Id };

            if (bar != null)
            {
                // The bar the new one follows now ends at the left support, so its Id moves from
                // the right support's list to the left one's.
                rightSupport.BarsId.Remove(bar.Id);
                leftSupport.BarsId.Add(bar.Id);
            }

            // The next bar now starts at the new right support instead of the old shared one.
            if (nextBar != null)
                nextBar.LeftSupport = rightSupport;

            if(calculate)
                CalculateGeometry();
        }

		/// <summary>
		/// Usuwa pręta
		/// </summary>
		/// <param name="bar">Referencja rekordu z tabeli prętów</param>
        protected void DeleteBar(BarRow bar, bool calculate = true)
        {
            // Expects a bar that is in the table with both supports set.
            BarRow barBeforeBar, barAfterBar;

            SupportRow leftSupport, rightSupport;

            leftSupport = bar.LeftSupport;
            rightSupport = bar.RightSupport;
            barAfterBar = db.BarTable.SelectByIndex(bar.Index + 1);
            barBeforeBar = db.BarTable.SelectByIndex(bar.Index - 1);

            if (barAfterBar != null)
            {
                // The bar after the deleted one is reattached to the deleted bar's left support,
                // closing the gap. Example: bars A, B, C with supports s0 to s3; deleting B makes
                // C start at s1.
                barAfterBar.LeftSupport = leftSupport;
            }

            // The left support inherits the right support's Id list; continuing the example, s2's
            // list {B, C} becomes {C} and then {C, A} for s1, after which s2 and B are removed.
            leftSupport.BarsId = rightSupport.BarsId;
            leftSupport.BarsId.Remove(bar.Id);

            if (barBeforeBar != null)
            {
                leftSupport.BarsId.Add(barBeforeBar.Id);
            }

            db.BarTable.DeleteByIndex(bar.Index);
            db.SupportTable.DeleteByIndex(rightSupport.Index);

            // With no bars left, the single starting support is removed as well, so an empty beam
            // has no supports.
            if (db.BarTable.Items.Count == 0)
            {
                db.SupportTable.Items.RemoveAt(0);
            }

            if (calculate)
                CalculateGeometry();
        }

		/// <summary>
		/// Wstawia nową grupę prętów
		/// </summary>
		/// <param name="afterBarIndex">Zero based index pręta po którym ma nastąpic wstawienie nowego pręta</param>
		/// <param name="numberOfBars">Liczba wstawianych prętów</param>
		/// <param name="defaultBarLength">Domyślna długosć nowego pręta</param>
        /// <param name="defaultBarWidth">Domyślna szerokosć podpór ograniczających nowy pręt</param>
        public void AddBars(int afterBarIndex, int numberOfBars, double defaultBarLength, double defaultBarWidth)
		{
			// Every bar is inserted directly after the same index, so later bars push earlier ones
			// to the right; geometry is recalculated only once, at the end.
			for (int i = 0; i < numberOfBars; i++)
			{
				AddBar(afterBarIndex, defaultBarLength, defaultBarWidth, false);
			}
			CalculateGeometry();
		}

		/// <summary>
		/// Dodaje nowy przypadek obciążeń
		/// </summary>
		/// <param name="caseType">Typ przypadku. Zobacz <see cref="LoadCaseType"/></param>
		public int AddCase(LoadCaseType caseType, string userName = null, LoadCaseExType caseExType = LoadCaseExType.DesignCase, LoadCaseNature caseNature = LoadCaseNature.LiveLoadA)
		{
			CaseRow newRow;

			object value;
			int newCaseId;

            newRow = new CaseRow();
			newRow.CaseType = caseType;
            newRow.UserName = userName;
            newRow.CaseExType = caseExType;
            newRow.CaseNature = caseNature;

            // Insert gives the row its Id, which the default name below uses.
            newCaseId = db.CaseTable.Insert(newRow);

            if (String.IsNullOrEmpty(newRow.UserName))
			{
                // Translation key for the default case name; if the converter returns null, the
                // key itself is used.
                string nameBase = "MBD2.0/BeamDesignData/tekst1";

				StringTranslatingConverter stc = new StringTranslatingConverter();
				value = stc.Convert(nameBase, nameBase.GetType(), null, null);
                if (value == null)
                    value = nameBase;

                // Produces a name of the form "<translated text>: <Id>".
                newRow.UserName = String.Format("{0}: {1}", value, newRow.Id);
			}

            return newCaseId;

		}
        /// <summary>
        /// Dodaje nowe obciążenie
        /// </summary>
        /// <param name="caseId">Id rekordu z tabeli przypadków</param>
        /// <param name="spanId">Id rekordu z tabeli prętów</param>
        /// <param name="loadType">Enum <see cref="LoadType"/></param>
        /// <param name="q1">Siła piętrowa</param>
        /// <param name="q2">Siła drugiej rzędnej</param>
        /// <param name="offsetLeft">Rzedna siły na lewym końcu pręta</param>
        /// <param name="offsetRight">Rzedna siły na prawym końcu pręta</param>
        public bool AddLoad(int caseId, int spanId, LoadType loadType, double q1, double q2, double offsetLeft, double offsetRight)
        {
            LoadRow newLoad;
            
            newLoad = new LoadRow();
            
            newLoad.OffsetFromLeft = offsetLeft;
            newLoad.CaseId = caseId;
            newLoad.LoadType = loadType;
            newLoad.Force = q1;
            newLoad.OffsetFromRight = offsetRight;
            newLoad.Force2 = q2;
            newLoad.BarId = spanId;

            // The load is inserted first; its points are computed afterwards and checked against
            // its bar.
            db.LoadTable.Insert(newLoad);

            newLoad.CalculateLeftAndRightPoint();
            // A load that does not fit on its bar is removed again and reported with false; the
            // force envelope is then left unchanged.
            if (newLoad.IsLoadOutside())
            {
                db.LoadTable.Delete(newLoad);
                return false;
            }

            CalculateMaxForceValue();
            return true;
        }

        public StructureDatabase DoNotUseMe
        {
            get { return db; }
            set
            {
                // Handlers are detached from the previous database so its changes no longer
                // trigger recalculation here.
                if (db != null)
                {
                    db.SupportTable.ItemPropertyChanged -= supports_ItemPropertyChanged;
                    db.BarTable.ItemPropertyChanged -= spans_ItemPropertyChanged;
                    db.LoadTable.ItemPropertyChanged -= loads_ItemPropertyChanged;
                    db.CaseTable.ItemPropertyChanged -= cases_ItemPropertyChanged;
                }
                db = value;

                if (db != null)
                {
                    db.SupportTable.ItemPropertyChanged += supports_ItemPropertyChanged;
                    db.BarTable.ItemPropertyChanged += spans_ItemPropertyChanged;
                    db.LoadTable.ItemPropertyChanged += loads_ItemPropertyChanged;
                    db.CaseTable.ItemPropertyChanged += cases_ItemPropertyChanged;

                    // A newly assigned database is recalculated at once, so the cached length and
                    // force values match its content.
                    CalculateGeometry();
                    CalculateMaxForceValue();
                }
            }
        }

        public void DeleteSpans(IList spanList)
        {
            // Copies the given items first so the loop walks a fixed snapshot while bars are
            // deleted.
            List<BarRow> barsToDelete = new List<BarRow>();

            foreach (BarRow bar in spanList)
            {
                barsToDelete.Add(bar);
            }
            
            foreach (BarRow bar in barsToDelete)
            {
                // Each deletion skips geometry; it is computed once after all bars are gone.
                DeleteBar(bar, false);
            }

            CalculateGeometry();
        }

        public void DeleteLoads(IList loadList)
        {
            // Loads are removed in one call, then the envelope is recomputed because a removed
            // load may have held the extreme value.
            db.LoadTable.Delete(loadList);
            CalculateMaxForceValue();
        }

        public void DeleteCases(IList caseList)
        {
            db.CaseTable.Delete(caseList);
            CalculateMaxForceValue();
        }

        public void UnitUpDate()
        {
            // Delegates the unit update entirely to the database.
            db.UnitUpDate();
        }

		/// <summary>
		/// Wykonuje obliczenia geometryczne
		/// </summary>
		protected void CalculateGeometry()
        {
			// Bars are positioned first, then supports, then loads.
			CalculatePosition(Spans);
            CalculatePosition(Supports);
			CalculatePosition(Loads);
            
            // The length is taken from the freshly computed bar points, and loads are checked only
            // after all positions are current, so a shortened bar drops loads that now fall
            // outside it.
            CalculateLength();
			RemoveLoadsOutsideSpan();
 		}

        /// <summary>
		/// Oblicza pozycje elementów
		/// </summary>
		/// <param name="collection">Lista obiektów dziedziczącychz <see cref="SpatialRow"/></param>
        protected void CalculatePosition(IEnumerable collection)
		{
			// Every element is cast to SpatialRow; an element of another type throws
			// InvalidCastException.
			foreach (SpatialRow sp in collection)
			{
				sp.CalculateLeftAndRightPoint();
			}
		}

		/// <summary>
		/// Oblicza całkowitą długosć prętów
		/// </summary>
        protected void CalculateLength()
		{
            double newLen;

            newLen = 0;
            if (Spans.Count > 0)
            {
                // Total length is the furthest right end over all bars, not a sum of bar lengths;
                // with no bars it is 0.
                newLen = Spans.Max(a => a.RightPoint.X);
            }

            // Notifications are raised only on a real change; AxialLength is notified too because
            // it is derived from length.
            if (newLen != length)
            {
                length = newLen;
                OnPropertyChanged("Length");
                OnPropertyChanged("AxialLength");
            }
		}

		/// <summary>
		/// Oblicza wartosc maksymalnej i minimalnej siły dla wszysckich prętów
		/// </summary>
		protected void CalculateMaxForceValue()
		{
			double min, max;

            if(Loads.Count > 0)
            {
                // Both values are absolute. Example: loads with (MinForce -30, MaxForce 10) and
                // (MinForce 5, MaxForce 25) give min = 5 and max = 25; with no loads both are 0.
                min = Loads.Min(a => System.Math.Abs(a.MinForce));
                max = Loads.Max(a => System.Math.Abs(a.MaxForce));
            }
            else
            {
                min = 0;
                max = 0;
            }

			if (min != minForceValue)
			{
                minForceValue = min;
                OnPropertyChanged("MinForceValue");
			}

            if(max != maxForceValue)
            {
                maxForceValue = max;
                OnPropertyChanged("MaxForceValue");
            }
		}

        /// <summary>
        /// Usuwa obciazenia które wychodza poza pręt
        /// </summary>
        protected void RemoveLoadsOutsideSpan()
        {
            // Outside loads are collected first and deleted afterwards, so the Loads view is not
            // modified while being enumerated.
            List<LoadRow> loadsToRemove = new List<LoadRow>();

            foreach (LoadRow load in Loads)
            {
                if (load.IsLoadOutside())
                {
                    loadsToRemove.Add(load);
                }
            }

            db.LoadTable.Delete(loadsToRemove);
        }

        #region Obsługa zdarzeń. Wywołanie CalculateGeometry przy zmianie jakichkolwiek właściowości prętów i podpór

        protected void supports_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a width change moves anything, so other support edits do not recalculate.
            if (e.PropertyName == "Width")
            {
                CalculateGeometry();
            }
        }

        protected void cases_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }

        protected void spans_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A length change shifts every later bar, support and load, so the full geometry is
            // recomputed.
            if (e.PropertyName == "Length")
            {
                CalculateGeometry();
            }
        }

        protected void loads_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // nie podoba mi sie to rozwiązanie, ale inne są zbyt kłopotliwe (musiałby urosnąć kod o kilka procent)
            if(e.PropertyName == "LoadType" || e.PropertyName == "BarId" || e.PropertyName == "OffsetFromLeft" || e.PropertyName == "OffsetFromRight")
            {
                ((LoadRow)sender).CalculateLeftAndRightPoint();
            }

            // Only force changes affect the envelope; moving a load repositions just that load,
            // and outside-span removal waits for the next CalculateGeometry.
            if (e.PropertyName == "Force" || e.PropertyName == "Force2")
            {
                CalculateMaxForceValue();
            }
        }

        #endregion

        #region Pola prywatne
        /// <summary>
        /// Owned through DoNotUseMe, whose setter also manages the event subscriptions; assigning
        /// this field directly would bypass them.
        /// </summary>
        protected StructureDatabase db;
		protected double length;
		protected double maxForceValue;
		protected double minForceValue;
        private byte[][] simultaneityTable;
        #endregion

        public BeamDesignData()
            : this(true)
        {
        }

        /// <summary>
        /// Konstruktor klasy
        /// </summary>
        public BeamDesignData(bool create)
		{
            int case0, case1;

            // Assigning through DoNotUseMe attaches the change handlers before any rows are added.
            DoNotUseMe = new StructureDatabase(true);

            // On the empty table this builds three bars of 3.5, then inserts a fourth bar of 2
            // after index 2, so it becomes the last one; every support is 0.5 wide.
            AddBars(0, 3, 3.5, 0.5);
            AddBars(2, 1, 2, 0.5);

            // AddBar leaves every support it touches Pinned, so the first support is set to Fixed
            // afterwards.
            Supports[0].Type = SupportType.Fixed;

            case0 = AddCase(LoadCaseType.ULS);
            case1 = AddCase(LoadCaseType.ULS, null, LoadCaseExType.DesignCase, LoadCaseNature.LiveLoadA);

            CalculateGeometry();

            // Each span gets a distributed load of 25000, alternating between the two cases; the
            // results of AddLoad are not checked.
            AddLoad(case0, 1, LoadType.ContinuesLoad,      25000, 0,    0, 0);
            AddLoad(case0, 2, LoadType.ContinuesLoad,      25000, 0,    0, 0);
            AddLoad(case1, 3, LoadType.ContinuesLoad,      25000, 0,    0, 0);
            AddLoad(case1, 4, LoadType.ContinuesLoad,      25000, 0,    0, 0);
            // Point forces of 47000 are placed at offsets 1, 2 and 3 from the left on spans 1 to
            // 3.
            AddLoad(case0, 1, LoadType.ConcentratedForce, 47000, 0,    1, 0);
            AddLoad(case0, 1, LoadType.ConcentratedForce, 47000, 0,    2, 0);
            AddLoad(case0, 1, LoadType.ConcentratedForce, 47000, 0,    3, 0);
            AddLoad(case0, 2, LoadType.ConcentratedForce, 47000, 0,    1, 0);
            AddLoad(case0, 2, LoadType.ConcentratedForce, 47000, 0,    2, 0);
            AddLoad(case0, 2, LoadType.ConcentratedForce, 47000, 0,    3, 0);
            AddLoad(case1, 3, LoadType.ConcentratedForce, 47000, 0,    1, 0);
            AddLoad(case1, 3, LoadType.ConcentratedForce, 47000, 0,    2, 0);
            AddLoad(case1, 3, LoadType.ConcentratedForce, 47000, 0,    3, 0);
        }
    }
}
