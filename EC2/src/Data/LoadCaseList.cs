/*
 * Adds a load case to the list as a new case placed at a free index. Only the load components that
 * belong to the given LoadsType are copied, and the new case is stamped with that type. Add
 * returns false in three situations: no free index exists, checking is on and every relevant
 * component is zero, or the loads type is not handled.
 */
using System;
using BraveRex.Data;

namespace EC2.Data
{
    public class LoadCaseList : BaseCaseList<LoadCase>
    {
        public ClassVersion<LoadCaseList> _LoadCaseListVersion = new ClassVersion<LoadCaseList>();
        public static uint CurrentVersion { get { return 1; } }

        /// <summary>
        /// Uses the source case's own LoadType as the case type.
        /// </summary>
        public bool Add(LoadCase loadCase, LoadsType loadType, bool checkLoads = true)
        {
            return Add(loadCase, loadType, loadCase.LoadType, checkLoads);
        }

        public bool Add(LoadCase loadCase, LoadsType loadType, LoadCaseType caseType, bool checkLoads = true)
        {
            uint freeIndex = GetFreeIndex(loadCase, caseType);
            // A free index of 0 is treated as no slot available.
            if (freeIndex == 0)
                return false;

            LoadCase newLoadCase;
            switch (loadType)
            {
                case LoadsType.AxialForce:
                    // Passing checkLoads as false lets an all-zero load be added.
                    if (checkLoads && (double)loadCase.Load.N == 0)
                        return false;
                    // The case is built fresh, so the source's other components and its design
                    // results are not carried over.
                    newLoadCase = new LoadCase(caseType, freeIndex);
                    newLoadCase.Load.N = loadCase.Load.N;
                    break;

                case LoadsType.SimpleBending:
                    if (checkLoads &&
                        (double)loadCase.Load.Mmax == 0 &&
                        (double)loadCase.Load.Mmin == 0 &&
                        (double)loadCase.Load.N == 0 &&
                        (double)loadCase.Load.M == 0)
                    { return false; }

                    newLoadCase = new LoadCase(caseType, freeIndex);
                    // If either bound is non-zero, both are copied. Otherwise the single moment
                    // becomes a bound by its sign: M = -12 sets Mmin to -12. M = 0 with N non-zero
                    // also lands in Mmin.
                    if ((double)loadCase.Load.Mmax != 0 || (double)loadCase.Load.Mmin != 0)
                    {
                        newLoadCase.Load.Mmax = loadCase.Load.Mmax;
                        newLoadCase.Load.Mmin = loadCase.Load.Mmin;
                    }
                    else if ((double)loadCase.Load.M > 0)
                    {
                        newLoadCase.Load.Mmax = loadCase.Load.M;
                    }
                    else
                    {
                        newLoadCase.Load.Mmin = loadCase.Load.M;
                    }
                    newLoadCase.Load.N = loadCase.Load.N;
                    break;

                case LoadsType.AxialForceWithBending:
                    if (checkLoads &&
                        (double)loadCase.Load.M == 0 &&
                        (double)loadCase.Load.N == 0)
                    { return false; }

                    newLoadCase = new LoadCase(caseType, freeIndex);
                    newLoadCase.Load.M = loadCase.Load.M;
                    newLoadCase.Load.N = loadCase.Load.N;
                    break;

                case LoadsType.AxialForceWithBiaxialBending:
                    if (checkLoads &&
                        (double)loadCase.Load.My == 0 &&
                        (double)loadCase.Load.Mz == 0 &&
                        (double)loadCase.Load.N == 0)
                    { return false; }

                    newLoadCase = new LoadCase(caseType, freeIndex);
                    newLoadCase.Load.My = loadCase.Load.My;
                    newLoadCase.Load.Mz = loadCase.Load.Mz;
                    newLoadCase.Load.N = loadCase.Load.N;
                    break;

                default:
                    return false;
            }

            // The item is added to the underlying collection, and the views are then refreshed so
            // they show the new case.
            newLoadCase.Load.Type = loadType;
            m_Cases.Items.Add(newLoadCase);
            m_Cases.RefreshAllViews();
            return true;
        }
    }
}
