/*
 * Picks the concrete and reinforcement areas from a load case's AreaData according to its load
 * type. It also offers a shorter overload of CalculateSLSPhaseIICoefficients that fills in a fixed
 * flag and drops two out results.
 */
using EC2.Data;
using EC2.Data.Core;

namespace EC2.Math
{
    public static partial class Calculator
    {
        /// <summary>
        /// Reads loadCase.Area and loadCase.Load, so a null load case or load throws before the
        /// switch.
        /// </summary>
        private static double GetConcreteArea(LoadCase loadCase)
        {
            AreaData area = loadCase.Area;
            LoadsType loadsType =  loadCase.Load.Type;
            // All three listed load types return the same concrete area Acc; any other type
            // falls through to zero.
            switch (loadsType)
            {
                case LoadsType.AxialForce: 
                    return area.Acc;
                case LoadsType.SimpleBending:
                    return area.Acc;
                case LoadsType.AxialForceWithBending:
                    return area.Acc;
            }
            return 0;
        }

        /// <summary>
        /// Unlisted load types return zero, matching GetConcreteArea.
        /// </summary>
        private static double GetReinforcementArea(LoadCase loadCase)
        {
            AreaData area = loadCase.Area;
            LoadsType loadsType = loadCase.Load.Type;
            switch (loadsType)
            {
                case LoadsType.AxialForce: return area.As;
                case LoadsType.SimpleBending:
                    // For bending load types, applyCoefficientTables chooses between
                    // As2 and As; axial force alone always uses As.
                    if (applyCoefficientTables)
                        return area.As2;
                    else
                        return area.As;
                case LoadsType.AxialForceWithBending:
                    // For example, with applyCoefficientTables true, this case returns As2 rather
                    // than As.
                    if (applyCoefficientTables)
                        return area.As2;
                    else
                        return area.As;
            }
            return 0;
        }

        public static PhaseIICoeffs CalculateSLSPhaseIICoefficients(ProjectData data, SectionType sectionType, CalculationType calcType, LoadsType loadType, LoadCase ULSCase, LoadCase SLSCase,
            double A_s_ceff, double at, double fi, double A_s_ceff2)
        {
            // Fixed to false, so this overload never enables turnAroundBoxCalcs; use the full
            // overload for that.
            bool turnAroundBoxCalcs = false;
            // ki and kr only satisfy the out parameters and are discarded.
            double ki, kr;
            return CalculateSLSPhaseIICoefficients(data, sectionType, calcType, loadType, ULSCase, SLSCase, A_s_ceff, at, turnAroundBoxCalcs, fi, A_s_ceff2, out ki, out kr);
        }
    }
}
