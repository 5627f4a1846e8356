using System;
using System.Collections.Generic;
using System.Linq;
using EC2.Data;
using BraveRex.Converters;
using System.Collections.ObjectModel;
using System.Collections;
using System.Runtime.CompilerServices;

namespace EC2.Math
{
	/// <summary> Статический класс - реализует все вычисления моделью данный. </summary>
	public static partial class Calculator
	{
		/************************************************************************************
		 * Calculation Column
		 ************************************************************************************/
		/// <summary> Вычислить Min/Max значения нормальной силы колонны в указанной точке. </summary>
        /// <param name="bundle"> данные колонны. </param>
		/// <param name="position"> координаты точки в которой вычисляются значения. </param>
		/// <returns> возвращает структуру, содержащую Min/Max значения нормальной силы колонны. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static MinMaxPoint CalculateMinMaxVerticalForceForColumn(ColumnBundle bundle, double position)
		{
			Interval1d res = new Interval1d();
			Interval1d l = new Interval1d(0, bundle.GeomLength, fixUpperBound: true);
			// Columns shorter than 10 mm, or a position outside [0, L], give the empty result
			// interval.
			if (Units.ValueToMilli(l.Length) < 10 ||
				position.IsLess(l.Lower) ||
				position.IsGreater(l.Upper))
				return new MinMaxPoint(position, res.Upper, res.Lower);

			// Значения изгибающего момента.
			ColumnBendingMomentData bmd = bundle.ColumnBendingMoment;
			// A missing moment factor counts as 1.
			double fa = (double)(bmd.MomentFactorA ?? 1d);
			double fc = (double)(bmd.MomentFactorC ?? 1d);

			// Вычисляем суммарные нагрузки
			foreach (ColumnCase c in bundle.ColumnCases.Cases.Items)
			{
				// Первого типа нагрузка.
				if (c.LoadType == LoadCaseType.ULS)
				{
					ColumnCurve t1 = new ColumnCurve(c, fa, fc);
					ColumnCurve_Z t2 = new ColumnCurve_Z(c, fa, fc);
					// Both curves are differentiated before the extended min/max is taken.
					t1.Differentiate();
					t2.Differentiate();
					Interval1d r1 = t1.CalculateExtendedMinMax(position, l, 0);
					Interval1d r2 = t2.CalculateExtendedMinMax(position, l, 0);
					// Adding intervals accumulates the contribution of every Type1 load case.
					res = res + r1;
					res = res + r2;
				}
			}

            return new MinMaxPoint(position, res.Upper, res.Lower);
	    }

        /// <summary> Вычислить Min/Max значения нормальной силы колонны в указанном интервале.</summary>
        /// <param name="bundle"> данные колонны. </param>
        /// <param name="range"> интервал в котором вычисляются значения. </param>
        /// <returns> возвращает структуру, содержащую Min/Max значения нормальной силы колонны. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static MinMaxPoint CalculateMinMaxVerticalForceForColumn(ColumnBundle bundle, Interval1d range)
        {
			Interval1d res = new Interval1d();
			Interval1d l = new Interval1d(0, bundle.GeomLength, fixUpperBound: true);
			if (Units.ValueToMilli(l.Length) < 10)
				return new MinMaxPoint(range.Mid, res.Upper, res.Lower);

			// Ограничиваем интервал длиной колонны.
			range = range * l;
			if (Units.ValueToMilli(range.Length) < 1)
				return new MinMaxPoint(range.Mid, res.Upper, res.Lower);

			// Значения изгибающего момента.
			ColumnBendingMomentData bmd = bundle.ColumnBendingMoment;
			double fa = (double)(bmd.MomentFactorA ?? 1d);
			double fc = (double)(bmd.MomentFactorC ?? 1d);

			// Вычисляем суммарные нагрузки
			foreach (ColumnCase c in bundle.ColumnCases.Cases.Items)
			{
				// Первого типа нагрузка.
				if (c.LoadType == LoadCaseType.ULS)
				{
					ColumnCurve t = new ColumnCurve(c, fa, fc);
					ColumnCurve_Z tz = new ColumnCurve_Z(c, fa, fc);
					// Both curves are differentiated before taking min/max over the
					// range.
					t.Differentiate();
					tz.Differentiate();
					Interval1d r = t.CalculateMinMax(range);
					Interval1d rz = tz.CalculateMinMax(range);
					res = res + r;
					res = res + rz;
				}
			}

            return new MinMaxPoint(range.Mid, res.Upper, res.Lower);
        }

        /// <summary> Вычислить Min/Max значения вертикальных сил колонны (в заданном шаге). </summary>
		/// <param name="bundle"> данные колонны. </param>
		/// <param name="step"> шаг вычислений значений. </param>
		/// <param name="points"> возвращает заполненную коллекцию структур Min/Max значения
		/// вертикальных сил колонны. </param>
		/// <returns> Возвращает True - если вычисление прошло успешно. </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Boolean ColumnCalculateMinMaxVerticalForces(ColumnBundle bundle, Double step, ObservableCollection<MinMaxPoint> points)
        {
			// Fails when the column is shorter than 10 mm, the step is below 1 mm, or the step
			// exceeds the column length.
			if (Units.ValueToMilli(bundle.GeomLength) < 10 ||
				Units.ValueToMilli(step) < 1 ||
				step > (bundle.GeomLength + zeroAccuracy))
				return false;

	        Interval1d l = new Interval1d(0, bundle.GeomLength, fixUpperBound: true);

            ColumnBendingMomentData bmd = bundle.ColumnBendingMoment;
            Double fa = (Double)(bmd.MomentFactorA ?? 1d);
            Double fc = (Double)(bmd.MomentFactorC ?? 1d);

			// Вычисляем минимальный и максимальный Mz момент
			ObservableCollection<ColumnCase> dataSource = bundle.ColumnCases.Cases.Items;
	        Collection<ColumnCurve> columnCurves = new Collection<ColumnCurve>();
			Collection<ColumnCurve_Z> columnCurvesZ = new Collection<ColumnCurve_Z>();
			// Заполняем сортировочный словарь.
			SortedList<double, bool> sorted = new SortedList<double, bool>(dataSource.Count, new _CmparerDiscontinuitySide());
			foreach (ColumnCase cs in dataSource)
			{
				// Первого типа нагрузка.
				if (cs.LoadType == LoadCaseType.ULS)
				{
					ColumnCurve t = new ColumnCurve(cs, fa, fc);
					ColumnCurve_Z z = new ColumnCurve_Z(cs, fa, fc);

					t.Differentiate();
					columnCurves.Add(t);
					z.Differentiate();
					columnCurvesZ.Add(z);

					try
					{
						// Keys are unique in the sorted list, so a second curve with the same X
						// throws here; the exception is swallowed so a shared breakpoint is kept
						// only once.
						sorted.Add(t.X, false);
						sorted.Add(z.X, false);
					}
					catch (Exception) { }

				}
			}

            // The small margin lets the last step land on the upper end despite rounding, e.g. L =
            // 3.0 with step 0.1 still yields a point at 3.0.
            double accuracy2 = l.Upper + 1E-5;
            // Формирование данных для результирующего интервала [0 <= x <= L)
            for (Double position = l.Lower; position < accuracy2; position += step)
			{
				// Защита для последнего интервала.
				Double position1 = (position > l.Upper) ? l.Upper : position;
				Boolean flg = false;
                foreach (KeyValuePair<Double, Boolean> pair in sorted.ToList())
				{
					Double key = pair.Key;
                    // A breakpoint is taken once the step position has reached or passed it
                    // (within zeroAccuracy); the false flag keeps each breakpoint from being
                    // emitted twice.
                    if (!pair.Value && !(position1 <= key - zeroAccuracy))
                    {
                        Interval1d r = new Interval1d(0);
						Interval1d r1 = new Interval1d(0);

						Interval1d rz = new Interval1d(0);
						Interval1d rz1 = new Interval1d(0);

                        foreach (ColumnCurve cc in columnCurves)
                        {
                            r += cc.CalculateValue(key, DiscontinuitySide.Left);
                            r1 += cc.CalculateValue(key, DiscontinuitySide.Right);
                        }

						foreach (ColumnCurve_Z cc in columnCurvesZ)
						{
							rz += cc.CalculateValue(key, DiscontinuitySide.Left);
							rz1 += cc.CalculateValue(key, DiscontinuitySide.Right);
						}

                        points.Add(new MinMaxPoint(key, r.Upper, r.Lower));
						points.Add(new MinMaxPoint(key, rz.Upper, rz.Lower));

                        // At a jump the left and right limits differ, so both are kept; for a
                        // continuous point only one value is added.
                        if (!r.IsEqualTo(r1))
                            points.Add(new MinMaxPoint(key, r1.Upper, r1.Lower));

						if (!rz.IsEqualTo(rz1))
							points.Add(new MinMaxPoint(key, rz1.Upper, rz1.Lower));

                        // Marking the key as done lets later step positions skip it and reach the
                        // next unprocessed breakpoint.
                        sorted[key] = true; // указыаем что значения были добавлены.
                        // If the step position lies on the breakpoint itself, the plain step value
                        // is not added again; if the position has passed it, the step value below
                        // is still added.
                        flg = position1 < key + zeroAccuracy;
                    }
                }

                // Если нет точек разрыва.
				if (!flg)
                {
	                Interval1d r = new Interval1d(0);

	                foreach (ColumnCurve cc in columnCurves)
						r += cc.CalculateValue(position1, DiscontinuitySide.Left);
					Interval1d rz = new Interval1d(0);
					foreach (ColumnCurve_Z cc in columnCurvesZ)
						rz += cc.CalculateValue(position1, DiscontinuitySide.Left);
							
                    points.Add(new MinMaxPoint(position1, r.Upper, r.Lower));
					points.Add(new MinMaxPoint(position1, rz.Upper, rz.Lower));
                }
            }
			
            return true;
        }

		/// <summary> Вычислить решения вертикальной силы колонны (в заданном шаге). </summary>
		/// <param name="bundle"> данные колонны. </param>
		/// <param name="V"> искомое значенеи вертикальной силы. </param>
		/// <param name="curveType"> тип кривой - максимальная или минимальная. </param>
		/// <returns> в случае успешного вычисления интервала, возвращает интервал вертикальных сил. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static Interval1d CalculateColumnVerticalForceSolution(ColumnBundle bundle, Double V, MinMaxPoint.CurveType curveType)
		{
            Interval1d lv = new Interval1d();
			Interval1d l = new Interval1d(0, bundle.GeomLength, fixUpperBound: true);
            if (Units.ValueToMilli(l.Length) < 10)
                return lv;

            switch (curveType)
            {
                case MinMaxPoint.CurveType.Max:
                    // A positive maximum or a negative minimum is required; otherwise an empty
                    // interval is returned.
                    if (V.IsLess(0))
                        return lv;
                    break;
                case MinMaxPoint.CurveType.Min:
                    if (V.IsGreater(0))
                        return lv;
                    break;
            }

			ColumnBendingMomentData bmd = bundle.ColumnBendingMoment;
			Double fa = (Double)(bmd.MomentFactorA ?? 1d);
			Double fc = (Double)(bmd.MomentFactorC ?? 1d);

			// Вычисляем минимальный и максимальный Mz момент
			ObservableCollection<ColumnCase> dataSource = bundle.ColumnCases.Cases.Items;
			Collection<ColumnCurve> resCurves = new Collection<ColumnCurve>();
            // Вычисляем суммарные нагрузки.
            foreach (ColumnCase c in dataSource)
            {
                // Интересуют горизонтальные нагрузки только первого типа.
                if (c.LoadType == LoadCaseType.ULS)
                {
                    ColumnCurve t = new ColumnCurve(c, fa, fc);
                    t.Differentiate();
                    resCurves.Add(t);
                }
            }

			Collection<Double> solutions = new Collection<double>();
			
			// Получаем все решения.
            foreach (ColumnCurve c in resCurves)
            {
                Collection<Double> res = c.CalculateSolutions(V, l);
				foreach (Double s in res)
				{
					bool flg = true;
					foreach (ColumnCurve cit in resCurves)
					{
						if (cit == c)
							continue;

						// A root of one curve is only accepted if every other curve stays within V
						// at that point, so the result is where the envelope reaches V.
						Interval1d mmValue = cit.CalculateMinMax(s);
						// Для Maximum
						if (curveType == MinMaxPoint.CurveType.Max)
						{
							if (mmValue.Upper > V + MinMaxPoint.tol)
							{
								flg = false;
								break;
							}
						}
						// Для Minimum
						else if (mmValue.Lower < V - MinMaxPoint.tol)
						{
							flg = false;
							break;
						}
					}

					if (flg)
						solutions.Add(s); 
				}
            }

			// Сортируем список, и концы интервала.
            Int32 index = CollectionOperations.QSort(solutions);
            switch (index)
            {
                case 1:
                    lv.Set(solutions[0]);
                    break;
                case 2:
                    lv.Set(solutions[0], solutions[1], sortValues: true);
                    break;
            }

            return lv;
		}

		/// <summary> Вычислить прилеганий вертикальной силы в колонне.</summary>
		/// <param name="bundle"> данные колонны. </param>
		/// <param name="V"> действительное значенеи вертикальной силы. </param>
		/// <returns> в случае успешного вычисления, возвращает коллекцию интервалов вертикальных сил. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ObservableCollection<Interval1d> CalculateVerticalForceGreaterThenIntervals(ColumnBundle bundle, Double V)
		{
			ObservableCollection<Interval1d> resIntervals = new ObservableCollection<Interval1d>();
			Interval1d l = new Interval1d(0, bundle.GeomLength, fixUpperBound: true);
			if (Units.ValueToMilli(l.Length) < 10)
				return resIntervals;

			// The sign of V is dropped; both +V and -V thresholds are checked below.
			V = System.Math.Abs(V);
			
			ColumnBendingMomentData bmd = bundle.ColumnBendingMoment;
			Double fa = (Double)(bmd.MomentFactorA ?? 1d);
			Double fc = (Double)(bmd.MomentFactorC ?? 1d);

			// Вычисляем минимальный и максимальный Mz момент
			ObservableCollection<ColumnCase> dataSource = bundle.ColumnCases.Cases.Items;
			Collection<ColumnCurve> columnCurves = new Collection<ColumnCurve>();
			// Вычисляем суммарные нагрузки.
			foreach (ColumnCase c in dataSource)
			{
				// Интересуют горизонтальные нагрузки только первого типа.
				if (c.LoadType == LoadCaseType.ULS)
				{
					ColumnCurve t = new ColumnCurve(c, fa, fc);
					t.Differentiate();
					columnCurves.Add(t);
				}
			}

			Collection<Double> solutions = new Collection<double>();
			// Формирование данных.
			foreach (ColumnCurve cc in columnCurves)
			{
				Collection<Double> res = cc.CalculateSolutions(V, l);
				// The column ends are added so the roots split the whole length into
				// sub-intervals; each is tested at its middle, where the curve sign does not
				// change.
				res.Insert(0, l.Lower);
				res.Add(l.Upper);

				for (Int32 i = 1; i < res.Count; ++i)
				{
					Interval1d ri = new Interval1d(res[i - 1], res[i], fixUpperBound: true);
					if(ri.IsEmpty) continue;
					Double val = cc.CalculateValue(ri.Mid, DiscontinuitySide.Left);
					// Sub-intervals where the force is at least V (within tolerance) are kept.
					if (!(val < V - MinMaxPoint.tol))
					{
						// положительная добавка.
						resIntervals.Add(ri);
					}
				}

				solutions = cc.CalculateSolutions(-V, l);
				solutions.Insert(0, l.Lower);
				solutions.Add(l.Upper);
				for (Int32 i = 1; i < solutions.Count; ++i)
				{
					Interval1d ri = new Interval1d(solutions[i - 1], solutions[i], fixUpperBound:true);
					if (ri.IsEmpty) continue;
					Double val = cc.CalculateValue(ri.Mid, DiscontinuitySide.Left);
					// Sub-intervals where the force is at most -V (within tolerance) are kept.
					if (!(val > -V + MinMaxPoint.tol))
					{
						// отрицательная добавка.
						resIntervals.Add(ri);
					}
				}
			}

			// Объединяем пересечения.
			Int32 count;
			// Merging is repeated until a pass removes nothing, because one merge can make a
			// joined interval overlap another that was already passed.
			do
			{
				count = resIntervals.Count;
				for (Int32 i = count - 1; i > 0; i--)
				{
					for (Int32 j = i - 1; j >= 0; j--)
					{
						if (resIntervals[j].IsOverlap(resIntervals[i]))
						{
							// Overlapping intervals are combined into the earlier entry and the
							// later one is removed; the inner loop stops because index i no longer
							// exists.
							resIntervals[j] += resIntervals[i];
							resIntervals.RemoveAt(i);
							break;
						}
					}
				}
			} while (count > resIntervals.Count);

			return resIntervals;
		}

		/************************************************************************************
		 * Operations
		 ************************************************************************************/
		/// <summary> Клонировать данные проекта. </summary>
		/// <param name="data"> данные проекта. </param>
		/// <returns> возвращает клонированный объект. </returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static ProjectData CloneColumnProjectData(ProjectData data)
		{
            ProjectData newData = new ProjectData();

			// Each part is deep-copied through XML; a null result means the copy failed, and the
			// cloner's last error becomes the exception text.
			newData.General = BraveRex.Data.DeepCloner.XMLClone<GeneralData>(data.General);
			if (newData.General == null)
				throw new Exception(BraveRex.Data.DeepCloner.LastError);

			newData.Element = BraveRex.Data.DeepCloner.XMLClone<ElementData>(data.Element);
			if (newData.Element == null)
				throw new Exception(BraveRex.Data.DeepCloner.LastError);

			newData.Issue = BraveRex.Data.DeepCloner.XMLClone<IssueData>(data.Issue);
			if (newData.Issue == null)
				throw new Exception(BraveRex.Data.DeepCloner.LastError);

			return newData;
		}

		/// <summary> Полный расчет колонны. </summary>
		/// <param name="data"> данные проекта. </param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void CalcColumnBendingMoment(ProjectData data)
		{
			CalcReinforcementBendingMoment(data);
		}

	}
}
