/*
 * Turns a multispan beam description into input for a linear static 2D beam solver. Node positions
 * are gathered from support points and load points, sorted along the axis and merged where they
 * lie closer than the tolerance, so element i runs from node i to node i+1. Load cases are then
 * built against those node indexes: line loads go to elements, point forces and moments go to
 * nodes, and self weight is added to selected cases. The coordinates may then be shifted so the
 * first node sits at zero. Finally the beam model is created from the nodes, Young's modulus, area
 * and Iy.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EC2.Data.MultispanBeam.Database;
using EC2.Data.MultispanBeam;
using EC2.Data.MultispanBeam.Database.Rows;
using Fem.Lab;
using BraveRex.Kombinator.Interfaces;


namespace EC2.Calculation.FEM
{
    using Math = System.Math;
    /// <summary>
    /// Holds no state besides the tolerance constant, so one instance can serve several calls.
    /// </summary>
    public class DiscretizationGenerator
    {
        /// <summary>
        /// Tolerance in the units of the X coordinates. Nodes closer than this are merged, and load
        /// positions are matched to nodes or elements within it.
        /// </summary>
        const double accuracyLevel = 0.005;
        /// <summary>
        /// The node list must be complete, sorted and merged before any load case is built, because
        /// every load is located by index into it. The later coordinate shift changes positions but
        /// not indexes, so the load cases stay valid.
        /// </summary>
        public LinearStaticCalculatorInputData GenerateInputDataToFEM( EC2.Data.MultispanBeam.BeamDesignData beamInputData, double youngModulus, SectionParameters sectionParameters, bool considerSelfWeight, double gammaG, double concreteWeight)
        {
                var linearStaticCalculatorInputData = new LinearStaticCalculatorInputData();
                List<UV> nodesCoordinates = new List<UV>();
                AddNodeFromGeometry(beamInputData, nodesCoordinates);
                AddNodeFromLoads(beamInputData, nodesCoordinates);
                ArregmentNodes(nodesCoordinates);
                RemoveNodesInTheSamePlace(nodesCoordinates);
                List<LoadCase2D> loadCases = new List<LoadCase2D>();

                // This scan picks the self weight case: the first simple case of dead load nature,
                // or else the first simple case of any nature. If no simple case exists, both stay
                // int.MaxValue. These are positions in Cases and are compared later with each
                // row's Index.
                int paccomulationLoadCaseIndex=int.MaxValue;
                int locoAccomulationLoadCaseIndex=int.MaxValue;
                int accomulationLoadCaseIndex=0;
                CaseRow caseLoad;
                while (accomulationLoadCaseIndex < beamInputData.Cases.Count)
                {
                    caseLoad = beamInputData.Cases[accomulationLoadCaseIndex];
                    if (caseLoad.CaseExType == LoadCaseExType.SimpleCase)
                    {
                        locoAccomulationLoadCaseIndex = Math.Min(locoAccomulationLoadCaseIndex, accomulationLoadCaseIndex);
                        if (caseLoad.CaseNature == LoadCaseNature.DeadLoad)
                        {
                            paccomulationLoadCaseIndex = Math.Min(paccomulationLoadCaseIndex, accomulationLoadCaseIndex);
                        }
                    }
                    accomulationLoadCaseIndex++;
                }

                int selfWeightLoadCaseIndex = paccomulationLoadCaseIndex != int.MaxValue ? paccomulationLoadCaseIndex : locoAccomulationLoadCaseIndex;

                foreach (CaseRow loadCaseRow in beamInputData.Cases)
                {
                    LoadCase2D loadCase = new LoadCase2D();
                    IEnumerable<LoadRow> loads = loadCaseRow.GetLoads();
                    if (considerSelfWeight)
                    {
                        // Design cases always get self weight. Among the other cases, only the row
                        // whose Index equals the chosen position gets it.
                        if (loadCaseRow.CaseExType == LoadCaseExType.DesignCase || loadCaseRow.Index == selfWeightLoadCaseIndex)
                        {
                            AddSelfWeight(loadCase, beamInputData, youngModulus, sectionParameters, gammaG, concreteWeight, loadCaseRow.CaseType, nodesCoordinates);
                        }
                    }

                    // Loads of the same kind on the same element or node are summed. A load whose
                    // position matches no node or element adds nothing.
                    foreach (LoadRow load in loads)
                    {
                        List<int> indexes;
                        switch (load.LoadType)
                        {
                            case LoadType.ContinuesLoad:
                                indexes = GetElementindex(nodesCoordinates, load.LeftPoint.X, load.RightPoint.X);
                                foreach (int elementIndex in indexes)
                                {
                                    if (!loadCase.ElementContinuesLoad.ContainsKey(elementIndex))
                                    {
                                        loadCase.ElementContinuesLoad.Add(elementIndex, new UV(0d, load.Q));
                                    }
                                    else
                                    {
                                        loadCase.ElementContinuesLoad[elementIndex].V += load.Q;
                                    }
                                }
                                break;
                            case LoadType.ConcentratedForce:
                                // Every node within the tolerance of the point gets the force in
                                // its V component. An existing entry is added to, not replaced.
                                indexes = GetNodeindex(nodesCoordinates, load.LeftPoint.X);
                                foreach (int nodeIndex in indexes)
                                {
                                    if (!loadCase.NodalConcentratesLoads.ContainsKey(nodeIndex))
                                    {
                                        loadCase.NodalConcentratesLoads.Add(nodeIndex, new ConcentrateLoad(0d, load.P, 0d));
                                    }
                                    else
                                    {
                                        loadCase.NodalConcentratesLoads[nodeIndex].V += load.P;
                                    }
                                }
                                break;
                            case LoadType.ConcentratedBendingMoment:
                                indexes = GetNodeindex(nodesCoordinates, load.LeftPoint.X);
                                foreach (int nodeIndex in indexes)
                                {
                                    if (!loadCase.NodalConcentratesLoads.ContainsKey(nodeIndex))
                                    {
                                        loadCase.NodalConcentratesLoads.Add(nodeIndex, new ConcentrateLoad(0d, 0d, load.M));
                                    }
                                    else
                                    {
                                        loadCase.NodalConcentratesLoads[nodeIndex].M += load.M;
                                    }
                                }
                                break;
                            case LoadType.TrapezoidalLoad:
                                indexes = GetElementindex(nodesCoordinates, load.LeftPoint.X, load.RightPoint.X);
                                // Each element takes the trapezoid ordinate at its midpoint, found
                                // from its node coordinates, so the elements need not be equal:
                                // with Q=2, Q2=6 over 4 equal elements they get 2.5, 3.5, 4.5, 5.5.
                                foreach (int elementIndex in indexes)
                                {
                                    double middle = (nodesCoordinates[elementIndex].U + nodesCoordinates[elementIndex + 1].U) / 2d;
                                    double ordinate = (load.Q2 - load.Q) * (middle - load.LeftPoint.X) / (load.RightPoint.X - load.LeftPoint.X);
                                    if (!loadCase.ElementContinuesLoad.ContainsKey(elementIndex))
                                    {
                                        UV elementLoad = new UV(0d, load.Q);
                                        elementLoad.V += ordinate;
                                        loadCase.ElementContinuesLoad.Add(elementIndex, elementLoad);
                                    }
                                    else
                                    {
                                        loadCase.ElementContinuesLoad[elementIndex].V += load.Q;
                                        loadCase.ElementContinuesLoad[elementIndex].V += ordinate;
                                    }
                                }
                                break;
                        }
                    }
                    loadCases.Add(loadCase);
                }

                linearStaticCalculatorInputData.LoadCases = loadCases;

                // Coordinates are shifted only when the first support's type is not the enum's
                // default value. This comes after load mapping, which used the unshifted
                // coordinates.
                if (beamInputData.Supports[0].Type != default(SupportType))
                {
                    AllignCoordinateToStaticSchema(nodesCoordinates);
                }

                linearStaticCalculatorInputData.DiscreateModel = new SystemBeam2D(nodesCoordinates, youngModulus, sectionParameters.A, sectionParameters.Iy);
                return linearStaticCalculatorInputData;
        }

        /// <summary>
        /// Self weight per unit length is area times concrete weight, scaled by gammaG only for ULS
        /// cases. For example, A=0.12 and weight 25 give 3, or 4.05 in ULS with gammaG 1.35. A zero
        /// gammaG skips self weight in every case type. The load is spread over the elements from
        /// the first to the last support point.
        /// </summary>
        private void AddSelfWeight(LoadCase2D loadCase, EC2.Data.MultispanBeam.BeamDesignData beamInputData, double youngModulus, SectionParameters sectionParameters, double gammaG, double concreteWeight, EC2.Data.LoadCaseType caseType, List<UV> nodes)
        {
            if (gammaG != 0d)
            {
                double selfWeight = sectionParameters.A * concreteWeight;
                if (caseType == EC2.Data.LoadCaseType.ULS)
                {
                    selfWeight *= gammaG;
                }
                List<int> indexes = GetElementindex(nodes, beamInputData.Supports[0].AxialPoint.X, beamInputData.Supports[beamInputData.Supports.Count - 1].AxialPoint.X);
                foreach (int elementIndex in indexes)
                {
                    if (loadCase.ElementContinuesLoad.ContainsKey(elementIndex))
                    {
                        loadCase.ElementContinuesLoad[elementIndex].V += selfWeight;
                    }
                    else
                    {
                        loadCase.ElementContinuesLoad.Add(elementIndex, new UV(0d, selfWeight));
                    }
                }
            }
        }

        /// <summary>
        /// Returns the index of each node whose position plus the tolerance lies in [left, right).
        /// With sorted nodes, index i names the element from node i to node i+1. For nodes
        /// 0,1,2,3,4 and a load from 2 to 4 it returns 2 and 3, since 4.005 is not below 4. A node
        /// at 1.996 would also count, because 2.001 ≥ 2.
        /// </summary>
        protected List<int> GetElementindex(List<UV> nodes, double left, double right)
        {
            List<int> indexes = new List<int>();
            int index = 0;
            foreach (UV node in nodes)
            {
                if (node.U + accuracyLevel >= left && node.U + accuracyLevel < right)
                {
                    indexes.Add(index);
                }
                index++;
            }
            return indexes;
        }

        /// <summary>
        /// Returns every node within the tolerance on either side of u, so a point load at 3.004
        /// still lands on a node at 3.0. The result can be empty.
        /// </summary>
        protected List<int> GetNodeindex(List<UV> nodes, double u)
        {
            List<int> indexes = new List<int>();
            for (int i = 0; i < nodes.Count; i++)
            {
                if (nodes[i].U + accuracyLevel >= u && nodes[i].U - accuracyLevel <= u)
                {
                    indexes.Add(i);
                }
            }
            return indexes;
        }

        /// <summary>
        /// Sorting by U makes neighbouring list entries neighbouring nodes, which both the merge
        /// and the element indexing rely on. List.Sort is not stable, so nodes at equal U may come
        /// out in any order.
        /// </summary>
        protected void ArregmentNodes(List<UV> nodes)
        {
            nodes.Sort((first, second) => first.U.CompareTo(second.U));
        }

        /// <summary>
        /// Expects sorted nodes. Each node is compared with the kept node before it, and after a
        /// removal i is stepped back so the next node is compared with that same kept node. With
        /// 1.000, 1.003 and 1.006, the 1.003 node is removed. Then 1.006 is compared with 1.000 and
        /// kept, since the gap is 0.006.
        /// </summary>
        protected void RemoveNodesInTheSamePlace(List<UV> nodes)
        {
            int count = nodes.Count;
            if (count > 1)
            {
                for (int i = 0; i < count - 1; i++)
                {
                    if (nodes[i + 1].U - nodes[i].U < accuracyLevel)
                    {
                        // A non-null displacement limitation on the removed node replaces the kept
                        // node's, so its restraints are not lost. If both nodes carry one, the
                        // later node's wins.
                        if (nodes[i + 1].Displacements != null)
                        {
                            nodes[i].Displacements = nodes[i + 1].Displacements;
                        }
                        nodes.RemoveAt(i + 1);
                        count--;
                        i--;
                    }
                }
            }
        }

        protected void AllignCoordinateToStaticSchema(List<UV> nodes)
        {
            // Relies on the sorted list, so the smallest coordinate becomes zero: nodes at 1.5, 3
            // and 6 become 0, 1.5 and 4.5.
            double offset = nodes[0].U;
            foreach (UV node in nodes)
            {
                node.U -= offset;
            }
        }

        /// <summary>
        /// Every load adds its left point. Continuous loads also add their right point so the
        /// loaded stretch ends on a node, while point forces and moments need only one node.
        /// </summary>
        protected void AddNodeFromLoads(EC2.Data.MultispanBeam.BeamDesignData beamInputData, List<UV> nodes)
        {
            foreach (LoadRow load in beamInputData.Loads)
            {
                nodes.Add(new UV(load.LeftPoint.X, 0d));
                if (load.LoadType == LoadType.ContinuesLoad)
                {
                    nodes.Add(new UV(load.RightPoint.X, 0d));
                }
                if (load.LoadType == LoadType.TrapezoidalLoad)
                {
                    // Trapezoidal loads are cut into up to 20 divisions so each element can carry
                    // its own midpoint ordinate. While a division is no longer than the tolerance,
                    // the count drops by one, stopping once it is below 6. A span of 0.05 gives
                    // 0.0025 at 20 divisions and first exceeds 0.005 at 9 divisions.
                    int divisions = 20;
                    double length = (load.RightPoint.X - load.LeftPoint.X) / divisions;
                    while (length <= accuracyLevel)
                    {
                        if (divisions < 6)
                        {
                            break;
                        }
                        divisions--;
                        length = (load.RightPoint.X - load.LeftPoint.X) / divisions;
                    }
                    for (int i = 0; i <= divisions; i++)
                    {
                        // The ends of all divisions are added, including the right end of the
                        // load, so the last loaded element ends where the load ends.
                        nodes.Add(new UV(load.LeftPoint.X + i * length, 0d));
                    }
                }
            }
        }

        protected void AddNodeFromGeometry(EC2.Data.MultispanBeam.BeamDesignData beamInputData, List<UV> nodes)
        {
            // Each support becomes a node with a displacement limitation. Pinned zeroes u1 and u2,
            // fixed also zeroes u3, and any other type gets a limitation with none of the three
            // set here. Every support node therefore carries a non-null limitation, which the
            // merge step passes on when the support node is the one removed.
            foreach (SupportRow support in beamInputData.Supports)
            {
                UV node = new UV(support.AxialPoint.X, 0d);
                switch (support.Type)
                {
                    case SupportType.Pinned:
                        UV.DisplacementLimitation pinned = new UV.DisplacementLimitation();
                        pinned.u1 = 0d;
                        pinned.u2 = 0d;
                        node.Displacements = pinned;
                        break;
                    case SupportType.Fixed:
                        UV.DisplacementLimitation fixedSupport = new UV.DisplacementLimitation();
                        fixedSupport.u1 = 0d;
                        fixedSupport.u2 = 0d;
                        fixedSupport.u3 = 0d;
                        node.Displacements = fixedSupport;
                        break;
                    default:
                        node.Displacements = new UV.DisplacementLimitation();
                        break;
                }
                nodes.Add(node);
            }
        }
    }
}
