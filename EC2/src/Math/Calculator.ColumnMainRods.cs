/*
 * Turns a column's sections into reinforcement areas, then into bar counts and bar runs.
 * CalculateAreaAvailable reads each section's moment row through the bundle's selectors and builds
 * a load case. From that it sets the section's face areas, then calls CalculateDimension, which
 * sizes the column-wide areas and rod counts from the largest section values. FillMainRodItems
 * walks an area set row by row and passes bottom and top bar runs to AddMainRodToCollection. The
 * ColumnReinforcement bundle of the project issue is shared state: its selectors and areas are
 * overwritten.
 */
using System;
using System.Windows;
using BraveRex.Data;
using EC2.Data;
using BraveRex.Controls.Viewers;
using System.Linq;

namespace EC2.Math
{
    /// <summary>
    /// Calculation Class.
    /// </summary>
    public static partial class Calculator
    {
        /// <summary>
        /// Calculates the available reinforcement area of every section.
        /// </summary>
        /// <param name="_ProjectData">EC2 ProjectData.</param>
        /// <param name="_Sections">The chosen ColumnReinforcementSections.</param>
        /// <param name="_Bundle">The model : ColumnBundle.</param>
        /// <param name="_Length">The value set as normal force of the load case.</param>
        private static void CalculateAreaAvailable(ProjectData _ProjectData, ColumnReinforcementSectionList _Sections, ColumnBundle _Bundle, double _Length)
        {
            // The bundle comes from the project, not from the _Bundle argument, and its buckling
            // flag is cleared before any section is computed.
            ColumnBundle _bundle = _ProjectData.Issue.ColumnReinforcement;
            _bundle.BucklingInZDirection = false;
            ColumnReinforcementSectionList _results = _bundle.ColumnBendingMoment.SectionList;

            for (int _index = 0; _index < _Sections.Items.Count; _index++)
            {
                ColumnReinforcementSection section = _Sections.Items[_index];
                // Both selectors move to this section's index before Selected is read, so each
                // section reads its own moment row; reading first would mix rows.
                _bundle.ColumnBendingMoment.BMListSelector.Index = _index;
                _bundle.ColumnBendingMoment.BMTableSelector.Index = _index;

                double _MyMoment = (double)_bundle.ColumnBendingMoment.BMTableSelector.Selected.M1;
                double _MyReinforcement = (double)_bundle.ColumnBendingMoment.BMListSelector.Selected.M1;
                double _MzReinforcement = (double)_bundle.ColumnBendingMoment.BMListSelector.Selected.M1_z;
                double _MxReinforcement = (double)_bundle.ColumnBendingMoment.BMListSelector.Selected.M2_z;

                LoadCase _load = new LoadCase();
                // Signs are dropped. My is the larger magnitude of table M1 and list M1, and Mz
                // the larger of M1_z and M2_z; for example M1 values of -12 and 8 give My 12.
                _load.Load.My = (DataCell)System.Math.Max(System.Math.Abs(_MyMoment), System.Math.Abs(_MyReinforcement));
                _load.Load.Mz = (DataCell)System.Math.Max(System.Math.Abs(_MzReinforcement), System.Math.Abs(_MxReinforcement));
                _load.Load.N.Value = _Length;

                double _NF3 = _ProjectData.Element.ShapeData.Area;
                // Height is the column length above the section, so GeomLength 3 and Position 1
                // give 2.
                double _Height = _bundle.GeomLength - (double)section.Position;
                double fyRd = _bundle.ColumnCases.Selector.Selected.SelfWeightGamma * (double)_ProjectData.Element.ConcreteMaterial.Selected.SelfWeight;

                bool _reduce = _bundle.Case.ConsiderSelfWeight;
                // With self weight considered, N is reduced by height × cross-section area × gamma
                // × material self weight. For example N 100, height 2, area 0.09 and a product of
                // 25 give 100 - 4.5 = 95.5; otherwise N is stored unchanged.
                section.N.Value = _reduce ? (double)_load.Load.N - _Height * _NF3 * fyRd : _load.Load.N.Value;

                // The test uses the load's unreduced N, not the section's reduced N.
                if (((double)_load.Load.Mz != 0 || (double)_load.Load.My != 0) && (double)_load.Load.N != 0)
                {
                    CalculateManual(_ProjectData, _load, _ProjectData.Element.ShapeData, 15);
                    // The computed As1 goes to faces 1 and 2, and As2 to faces 3 and 4.
                    section.Area.As1 = _load.Area.As1;
                    section.Area.As2 = _load.Area.As1;
                    section.Area.As3 = _load.Area.As2;
                    section.Area.As4 = _load.Area.As2;
                }
                else
                {
                    double _minArea = _ProjectData.Issue.Current.Current.MinimalReinforcementArea;
                    // Without moment or normal force, each face gets half of the larger of N and
                    // the minimal reinforcement area, the same on all four faces.
                    section.Area.As1 = (DataCell)(System.Math.Max((double)_load.Load.N, _minArea) / 2d);
                    section.Area.As2 = (DataCell)(System.Math.Max((double)_load.Load.N, _minArea) / 2d);
                    section.Area.As3 = section.Area.As1;
                    section.Area.As4 = section.Area.As1;
                }

                RodsData _rods = section.Area.Rods;
                // Each section records the currently chosen main bar thickness.
                _rods.RodThickness = (double)_ProjectData.Element.MainBarsThickness.SelectedClone;
            }

            // Runs after every section has areas, because the dimensioning takes maxima over all
            // of them.
            CalculateDimension(_Sections, _results, _ProjectData);
        }

        /// <summary>
        /// Generates the basic reinforcement areas and MainRod numbers.
        /// </summary>
        /// <param name="_Sections">EC2 Sections.</param>
        /// <param name="_Results">EC2 result Sections.</param>
        /// <param name="_ProjectData">EC2 ProjectData.</param>
        private static void CalculateDimension(ColumnReinforcementSectionList _Sections, ColumnReinforcementSectionList _Results, ProjectData _ProjectData)
        {
            double d1, d2, diameter, areaAvailableRods;
            ColumnBundle _bundle = _ProjectData.Issue.ColumnReinforcement;

            // Every face is sized from the largest areas found in any section.
            d1 = (double)_Sections.Items.Max(s => s.Area.As1);
            d2 = (double)_Sections.Items.Max(s => s.Area.As3);
            diameter = (double)_ProjectData.Element.MainBarsThickness.SelectedClone;
            // Single bar area πd²/4; a diameter of 16 gives about 201.06.
            areaAvailableRods = System.Math.PI * diameter * diameter / 4;

            // Area
            _ProjectData.Issue.ColumnReinforcement.Area.As1 = (DataCell)d1;
            _bundle.Area.As2 = (DataCell)d1;
            // Counts round up, so an area of 500 with that bar gives ceil(2.49) = 3 bars per face.
            _bundle.Area.Rods.NumRods1 = (int)System.Math.Ceiling(d1 / areaAvailableRods);
            _bundle.Area.Rods.NumRods2 = (int)System.Math.Ceiling(d1 / areaAvailableRods);
            _bundle.Area.As3 = (DataCell)d2;
            _bundle.Area.As4 = (DataCell)d2;
            // Total area is the sum of the four faces: two sized by d1 and two by d2.
            _bundle.Area.As = (DataCell)(d1 + d1 + d2 + d2);
            _bundle.Area.Rods.NumRods3 = (int)System.Math.Ceiling(d2 / areaAvailableRods);
            _bundle.Area.Rods.NumRods4 = (int)System.Math.Ceiling(d2 / areaAvailableRods);
        }

        /// <summary>
        /// Builds bar runs row by row up to the largest bar count. Each run spans consecutive area
        /// entries that have at least that many bars, from the first entry's position to the last
        /// entry's position plus _Concrete. _Area needs an entry at index 0.
        /// </summary>
        private static void FillMainRodItems(ColumnAreaSet _Area, MainRodDataCollection _Rods, string _Elong, double _Length, double _Concrete)
        {
            bool _written = false;
            double _Pos = 0.0, _pos = 0.0, _Elong1 = _Area[0].elong1, _Elong2;
            _Elong2 = _Elong1;
            // _number is the deepest row, and _nums is how many entries are walked.
            int _number = _Area.Max(a => a.numRods1), _nums = GetAreaCount(_Area);

            // MainRods bottom
            for (int _Row = 1; _Row <= _number; _Row++)
            {
                // Finds the first entry with a bar in this row; its position and elong1 open the
                // first run.
                int _start = 0;
                for (int _column = 0; _column < _nums; _column++)
                {
                    if (_Area[_column].numRods1 < _Row) continue;
                    _Pos = _Area[_column].pos;
                    _Elong1 = _Area[_column].elong1;
                    _start = _column;
                    break;
                }
                for (int _column = _start; _column < _nums; _column++)
                {
                    // Entries with enough bars extend the run, moving its end and end elongation
                    // to this entry.
                    if (_Area[_column].numRods1 >= _Row)
                    {
                        _pos = _Area[_column].pos + _Concrete;
                        _Elong2 = _Area[_column].elong1;
                        continue;
                    }
                    // A gap closes the run as a MainBottom rod, whatever the row.
                    AddMainRodToCollection(_Rods, EC2.Data.MainRodType.MainBottom, _Pos, _pos, _Elong1, _Elong2, _Concrete, _Elong, _Length);
                    _written = true;
                    int _next = _column + 1;
                    while (_next < _nums && _Area[_next].numRods1 < _Row) _next++;
                    if (_next >= _nums) break;
                    _column = _next;
                    _Pos = _Area[_column].pos;
                    _pos = _Area[_column].pos + _Concrete;
                    _Elong2 = _Elong1 = _Area[_column].elong1;
                    // Decremented so the loop increment lands back on the restart entry, which
                    // then extends the new run.
                    _column--;
                    _written = false;
                }
                // The run still open at the row's end becomes AssemblyBottom on rows 1 and 2 and
                // MainBottom deeper. For example, counts [2,1,2] give row 1 one run over entries 0
                // to 2, and row 2 a MainBottom run over entry 0 plus an AssemblyBottom run over
                // entry 2.
                MainRodType _type = _Row > 2 ? EC2.Data.MainRodType.MainBottom : EC2.Data.MainRodType.AssemblyBottom;
                if (!_written)
                    AddMainRodToCollection(_Rods, _type, _Pos, _pos, _Elong1, _Elong2, _Concrete, _Elong, _Length);
                _written = false;
            }

            // MainRods top
            _number = _Area.Max(a => a.numRods2);
            _written = false;
            // Top rows repeat the bottom walk with numRods2 and elong2, emitting MainTop at gaps
            // and AssemblyTop for the last run of rows 1 and 2.
            for (int _Row = 1; _Row <= _number; _Row++)
            {
                int _start = 0;
                for (int _column = 0; _column < _nums; _column++)
                {
                    if (_Area[_column].numRods2 < _Row) continue;
                    _Pos = _Area[_column].pos;
                    _Elong1 = _Area[_column].elong2;
                    _start = _column;
                    break;
                }
                for (int _column = _start; _column < _nums; _column++)
                {
                    if (_Area[_column].numRods2 >= _Row)
                    {
                        _pos = _Area[_column].pos + _Concrete;
                        _Elong2 = _Area[_column].elong2;
                        continue;
                    }
                    AddMainRodToCollection(_Rods, EC2.Data.MainRodType.MainTop, _Pos, _pos, _Elong1, _Elong2, _Concrete, _Elong, _Length);
                    _written = true;
                    int _next = _column + 1;
                    while (_next < _nums && _Area[_next].numRods2 < _Row) _next++;
                    if (_next >= _nums) break;
                    _column = _next;
                    _Pos = _Area[_column].pos;
                    _pos = _Area[_column].pos + _Concrete;
                    _Elong2 = _Elong1 = _Area[_column].elong2;
                    _column--;
                    _written = false;
                }
                MainRodType _type = _Row > 2 ? EC2.Data.MainRodType.MainTop : EC2.Data.MainRodType.AssemblyTop;
                if (!_written)
                    AddMainRodToCollection(_Rods, _type, _Pos, _pos, _Elong1, _Elong2, _Concrete, _Elong, _Length);
                _written = false;
            }
        }
    }
}
