/*
 * Holds the results of a multispan beam analysis: ULS and SLS envelopes, point diagrams, per-span
 * deflections, and the load cases and combinations those results belong to. Each internal field is
 * reached through a public property, and XmlSerializer writes those public properties. The two
 * deflection getters marked XmlIgnore are not stored. They rebuild their lists on each read by
 * pairing the stored deflection diagrams, index by index, with Cases and with Combinations, and
 * keeping only the entries of one load case type.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Xml.Serialization;
using EC2.Calculation;
using EC2.Data.MultispanBeam.Database.Rows;

namespace EC2.Data.MultispanBeam
{
    [Serializable]
    public class BeamStaticData
    {
        /// <summary>
        /// The four envelopes are stored only through the Sls/Uls envelope properties below, so the
        /// names of these fields never appear in the XML.
        /// </summary>
        internal Envelope ULSBendingMoment;
        internal Envelope SLSBendingMoment;
        internal Envelope ULSShearForce;
        internal Envelope SLSShearForce;
        /// <summary>
        /// Each outer entry is one curve of points. The deflection getters pair DeflectionDiagrams
        /// with Cases and DeflectionDiagramsFromCombinations with Combinations by position, so each
        /// list has to keep the order of its source list.
        /// </summary>
        internal List<List<Point>> DiagramsBendingMoment;
        internal List<List<Point>> DiagramsBendingMomentFromCombinations;
        internal List<List<Point>> DiagramsShearForce;
        internal List<List<Point>> DiagramsShearForceFromCombinations;
        internal List<List<Point>> DiagramsDeflection;
        internal List<List<Point>> DiagramsDeflectionFromCombinations;
        internal List<List<SpanDeflection>> Deflections;
        internal List<List<SpanDeflection>> DeflectionsFromCombinations;
        internal List<SpanDeflection> DeflectionsSLS;
        internal List<SpanDeflection> DeflectionsULS;
        /// <summary>
        /// The getters below read Combinations and Cases to find the load case type of each diagram
        /// at the same index.
        /// </summary>
        internal List<Combination> CombinationList;
        internal List<CaseRow> CaseList;

        public Envelope BendingMomentEnvelopeSls
        {
            get { return SLSBendingMoment; }
            set { SLSBendingMoment = value; }
        }

        public Envelope BendingMomentEnvelopeUls
        {
            get { return ULSBendingMoment; }
            set { ULSBendingMoment = value; }
        }

        public Envelope ShearForceEnvelopeSls
        {
            get { return SLSShearForce; }
            set { SLSShearForce = value; }
        }

        public Envelope ShearForceEnvelopeUls
        {
            get { return ULSShearForce; }
            set { ULSShearForce = value; }
        }

        public List<List<Point>> BendingMomentDiagrams
        {
            get { return DiagramsBendingMoment; }
            set { DiagramsBendingMoment = value; }
        }

        public List<List<Point>> BendingMomentDiagramsFromCombinations
        {
            get { return DiagramsBendingMomentFromCombinations; }
            set { DiagramsBendingMomentFromCombinations = value; }
        }

        public List<List<Point>> ShearForceDiagrams
        {
            get { return DiagramsShearForce; }
            set { DiagramsShearForce = value; }
        }

        public List<List<Point>> ShearForceDiagramsFromCombinations
        {
            get { return DiagramsShearForceFromCombinations; }
            set { DiagramsShearForceFromCombinations = value; }
        }

        public List<List<Point>> DeflectionDiagrams
        {
            get { return DiagramsDeflection; }
            set { DiagramsDeflection = value; }
        }

        public List<List<Point>> DeflectionDiagramsFromCombinations
        {
            get { return DiagramsDeflectionFromCombinations; }
            set { DiagramsDeflectionFromCombinations = value; }
        }

        /// <summary>
        /// The list is derived from other properties, so it is kept out of the XML and rebuilt on
        /// every read.
        /// </summary>
        [XmlIgnore]
        public List<List<Point>> DeflectionDiagramsSls
        {
            get
            {
                // A new outer list is built on each read, so adding to it or removing from it
                // leaves the stored data unchanged. The inner point lists are still the stored
                // ones.
                var tmp = new List<List<Point>>();
                // If the number of diagrams differs from the number of cases, none of the case
                // diagrams are used. The position mapping could not be trusted then.
                if (DeflectionDiagrams != null && Cases.Count == DeflectionDiagrams.Count)
                {
                    for (int i = 0; i < Cases.Count; i++)
                    {
                        // Example: cases of type SLS, ULS, SLS with three diagrams give diagrams 0
                        // and 2 here.
                        if (Cases[i].CaseType == LoadCaseType.SLS)
                            tmp.Add(DeflectionDiagrams[i]);
                    }
                }
                // Combination diagrams are added after all case diagrams and pass the same count
                // check, this time against Combinations.
                if (DeflectionDiagramsFromCombinations != null && Combinations.Count == DeflectionDiagramsFromCombinations.Count)
                {
                    for (int i = 0; i < Combinations.Count; i++)
                    {
                        if (Combinations[i].Type == LoadCaseType.SLS)
                            tmp.Add(DeflectionDiagramsFromCombinations[i]);
                    }
                }
                return tmp;
            }
        }

        /// <summary>
        /// Same as DeflectionDiagramsSls, but it keeps only the entries whose type is ULS.
        /// </summary>
        [XmlIgnore]
        public List<List<Point>> DeflectionDiagramsUls
        {
            get
            {
                var tmp = new List<List<Point>>();
                if (DeflectionDiagrams != null && Cases.Count == DeflectionDiagrams.Count)
                {
                    for (int i = 0; i < Cases.Count; i++)
                    {
                        if (Cases[i].CaseType == LoadCaseType.ULS)
                            tmp.Add(DeflectionDiagrams[i]);
                    }
                }
                if (DeflectionDiagramsFromCombinations != null && Combinations.Count == DeflectionDiagramsFromCombinations.Count)
                {
                    for (int i = 0; i < Combinations.Count; i++)
                    {
                        if (Combinations[i].Type == LoadCaseType.ULS)
                            tmp.Add(DeflectionDiagramsFromCombinations[i]);
                    }
                }
                return tmp;
            }
        }

        public List<List<SpanDeflection>> Deflection
        {
            get { return Deflections; }
            set { Deflections = value; }
        }

        public List<List<SpanDeflection>> DeflectionFromCombinations
        {
            get { return DeflectionsFromCombinations; }
            set { DeflectionsFromCombinations = value; }
        }

        public List<SpanDeflection> DeflectionSls
        {
            get { return DeflectionsSLS; }
            set { DeflectionsSLS = value; }
        }

        public List<SpanDeflection> DeflectionUls
        {
            get { return DeflectionsULS; }
            set { DeflectionsULS = value; }
        }

        public List<Combination> Combinations
        {
            get { return CombinationList; }
            set { CombinationList = value; }
        }

        public List<CaseRow> Cases
        {
            get { return CaseList; }
            set { CaseList = value; }
        }

        /// <summary>
        /// XmlSerializer needs a public constructor with no parameters to rebuild the object.
        /// </summary>
        public BeamStaticData()
            : this(true)
        {
        }

        public BeamStaticData(bool create)
        {
        }
    }
}
