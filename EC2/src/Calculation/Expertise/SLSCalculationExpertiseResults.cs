using System;
using System.Collections.Generic;
using System.Windows;
using EC2.Data;

namespace EC2.Calculation.Expertise
{
    public class SLSCalculationExpertiseResults : ExpertiseResult
    {
        private SectionCharacteristics _forPhaseI;
        private SectionCharacteristics _forPhaseII;
        private List<ResultsForRod> _forRodsInPhaseI;
        private List<ResultsForRod> _forRodsInPhaseII;
        private Double _maximumStressInConcretePHII;
        /// <summary>
        /// Each entry carries its own flag for exceeding the allowable stress, so callers check
        /// every vertex rather than one summary value.
        /// </summary>
        private List<ResultForVertices> _resultsForVerticesInPhaseI;
        /// <summary>
        /// No index is stored with these values, so the list order is the only link to the edges
        /// they describe.
        /// </summary>
        private List<Double> _stressInEdgePhaseI;
        /// <summary>
        /// Being a list of point lists, the phase II compression area can be made up of several
        /// separate outlines.
        /// </summary>
        private List<List<Point>> _compressionAreaInPhaseII;

        public SectionCharacteristics SectionCharacteristicsForPhaseI
        {
            get
            {
                return this._forPhaseI;
            }
            set
            {
                this._forPhaseI = value;
            }
        }

        public SectionCharacteristics SectionCharacteristicsForPhaseII
        {
            get
            {
                return this._forPhaseII;
            }
            set
            {
                this._forPhaseII = value;
            }
        }

        public List<ResultsForRod> ResultsForRodsInPhaseI
        {
            get
            {
                return this._forRodsInPhaseI;
            }
            set
            {
                this._forRodsInPhaseI = value;
            }
        }

        public List<ResultsForRod> ResultsForRodsInPhaseII
        {
            get
            {
                return this._forRodsInPhaseII;
            }
            set
            {
                this._forRodsInPhaseII = value;
            }
        }

        public Double MaximumStressInConcretePHII
        {
            get
            {
                return this._maximumStressInConcretePHII;
            }
            set
            {
                this._maximumStressInConcretePHII = value;
            }
        }

        public List<ResultForVertices> ResultsForVerticesInPhaseI
        {
            get
            {
                return this._resultsForVerticesInPhaseI;
            }
            set
            {
                this._resultsForVerticesInPhaseI = value;
            }
        }

        public List<Double> StressInEdgePhaseI
        {
            get
            {
                return this._stressInEdgePhaseI;
            }
            set
            {
                this._stressInEdgePhaseI = value;
            }
        }

        public List<List<Point>> CompressionAreaInPhaseII
        {
            get
            {
                return this._compressionAreaInPhaseII;
            }
            set
            {
                this._compressionAreaInPhaseII = value;
            }
        }
    }
}
