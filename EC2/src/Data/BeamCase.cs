/*
 * Holds one beam load case: a reinforcement scheme, span length, load offset, distributed load Q,
 * point load P, end moments MA and MC, and optional self-weight data, all raised as
 * property-change notifications for binding. The scheme drives most behaviour: static helpers sort
 * each scheme into a load family (uniform, point, combined) and a support arrangement, the Offset
 * accessors store a user position only for point and combined schemes, and IsValid and IsEqualTo
 * pick which forces matter from it. Self-weight is derived on read as QPlusQsw rather than stored,
 * so every input that feeds it re-announces Qsw and QPlusQsw.
 */
using BraveRex.Data;
using System;
using System.Xml.Serialization;

namespace EC2.Data
{
	/// <summary>
	/// Beam input cases containing all necessary design forces
	/// </summary>
	public partial class BeamCase : BaseCase, IUnitUpDate
	{
		/// <summary>
		/// Version tag created in every constructor; CurrentVersion reports 1 for this class.
		/// </summary>
		public ClassVersion<BeamCase> _BeamCaseVersion;

		public static uint CurrentVersion
		{
			get { return 1; }
		}

		public BeamCase()
		{
			Initialize();
		}

		/// <summary>
		/// Sets scheme-independent defaults through Initialize; the scheme keeps the enum's default
		/// value until assigned.
		/// </summary>
		public BeamCase(LoadCaseType type, uint index)
			: base(type, index)
		{
			Initialize();
		}

		/// <summary> A copy of the given case under another load type and index. </summary>
		public BeamCase(LoadCaseType type, BeamCase source, uint index)
			: base(type, index)
		{
			// Does not call Initialize, so the version tag is created here; the DataCell fields
			// are rebuilt from their numeric values instead of taking the source's cell objects.
			_BeamCaseVersion = new ClassVersion<BeamCase>();
			m_Scheme = source.m_Scheme;
			m_Length = (DataCell)(double)source.m_Length;
			m_Offset = (DataCell)(double)source.m_Offset;
			m_Q = (DataCell)(double)source.m_Q;
			m_P = (DataCell)(double)source.m_P;
			m_MA = (DataCell)(double)source.m_MA;
			m_MC = (DataCell)(double)source.m_MC;
			m_ConsiderSelfWeight = source.m_ConsiderSelfWeight;
			m_SectionArea = source.m_SectionArea;
			m_ConcreteSelfWeight = source.m_ConcreteSelfWeight;
			m_SelfWeightGamma = source.m_SelfWeightGamma;
		}

		/// <summary>
		/// Every force and geometry cell starts at zero and the self-weight factor at 1.0, so Qsw
		/// is 0 until area and unit weight are set and ConsiderSelfWeight is enabled.
		/// </summary>
		private void Initialize()
		{
			_BeamCaseVersion = new ClassVersion<BeamCase>();
			m_Length = new DataCell(0.0);
			m_Offset = new DataCell(0.0);
			m_Q = new DataCell(0.0);
			m_P = new DataCell(0.0);
			m_MA = new DataCell(0.0);
			m_MC = new DataCell(0.0);
			m_SelfWeightGamma = 1.0;
		}

        /// <summary>
        /// Writes the factor directly, skipping the positive-value check and the change
        /// notifications that SelfWeightGamma raises.
        /// </summary>
        public double SelfWeightGamma1
        {
            get=> m_SelfWeightGamma;
            set => m_SelfWeightGamma=value;
        }

        #region Static

        /// <summary>
        /// Shared static instances built once with index 1; any change made through EmptyULSCase or
        /// EmptySLSCase is seen by every later caller.
        /// </summary>
        private static BeamCase s_EmptyULSCase = new BeamCase(LoadCaseType.ULS, 1u);
        private static BeamCase s_EmptySLSCase = new BeamCase(LoadCaseType.SLS, 1u);
        /// <summary>
        /// One millimetre converted to model units, used as the slack around the span ends when a
        /// new Offset is accepted.
        /// </summary>
        private static double s_OffsetTolerance = BraveRex.Converters.Units.MilliToValue(1.0);

        public static BeamCase EmptyCase { get { return EmptyULSCase; } }

		public static BeamCase EmptyULSCase { get { return s_EmptyULSCase; } }
		public static BeamCase EmptySLSCase { get { return s_EmptySLSCase; } }

		#endregion

		#region Reinforcement Scheme

		private ReinforcementScheme m_Scheme;
		public ReinforcementScheme Scheme
		{
			get { return m_Scheme; }
			// Offset is announced as well because its getter switches between the stored value and
			// mid-span according to the scheme.
			set 
			{ 
				m_Scheme = value;
				OnPropertyChanged(nameof(Scheme));
				OnPropertyChanged(nameof(SchemeIcon));
				OnPropertyChanged(nameof(IsGeneralScheme));
				OnPropertyChanged(nameof(IsUniformScheme));
				OnPropertyChanged(nameof(IsPointLoadScheme));
				OnPropertyChanged(nameof(IsCombinedScheme));
				OnPropertyChanged(nameof(UseMomentsScheme));
				OnPropertyChanged(nameof(Offset));
			}
		}

		public System.Windows.Style SchemeIcon
		{
			get
			{
				// Any exception from the icon lookup, such as a scheme with no entry, is turned
				// into a null style.
				try
				{
					return ReinforcementSchemesHandler.SchemeIcons[m_Scheme];
				}
				catch
				{
					return null;
				}
			}
		}

		public bool IsGeneralScheme
		{
			get { return GetIsGeneralScheme(m_Scheme); }
		}

		public bool IsUniformScheme
		{
			get { return GetIsUniformScheme(m_Scheme); }
		}

		public bool IsPointLoadScheme
		{
			get { return GetIsPointLoadScheme(m_Scheme); }
		}

		public bool IsCombinedScheme
		{
			get { return GetIsCombinedScheme(m_Scheme); }
		}

		public bool UseMomentsScheme
		{
			get { return GetUseMomentsScheme(m_Scheme); }
		}

		public SupportScheme SupportScheme
		{
			get { return GetSupportScheme(m_Scheme); }
		}

		public SupportScheme SupportSchemeRow
		{
			get { return GetSupportSchemeRow(m_Scheme); }
		}

		#region Static

		/// <summary>
		/// Only the three UserDefined variants count as general.
		/// </summary>
		public static bool GetIsGeneralScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.UniformUserDefined:
				case ReinforcementScheme.PointUserDefined:
				case ReinforcementScheme.CombinedUserDefined:
					return true;
			}

			return false;
		}

		public static bool GetIsUniformScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.UniformSupportedSupported:
				case ReinforcementScheme.UniformFixedFixed:
				case ReinforcementScheme.UniformSupportedPinned:
				case ReinforcementScheme.UniformPinnedPinned:
				case ReinforcementScheme.UniformUserDefined:
					return true;
			}

			return false;
		}

		public static bool GetIsPointLoadScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.PointSupportedSupported:
				case ReinforcementScheme.PointFixedFixed:
				case ReinforcementScheme.PointSupportedPinned:
				case ReinforcementScheme.PointPinnedPinned:
				case ReinforcementScheme.PointUserDefined:
					return true;
			}

			return false;
		}

		public static bool GetIsCombinedScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.CombinedSupportedSupported:
				case ReinforcementScheme.CombinedFixedFixed:
				case ReinforcementScheme.CombinedSupportedPinned:
				case ReinforcementScheme.CombinedPinnedPinned:
				case ReinforcementScheme.CombinedUserDefined:
					return true;
			}

			return false;
		}

		/// <summary>
		/// True only for the SupportedSupported variant of each load family; these are also the
		/// only schemes where IsValid accepts end moments alone.
		/// </summary>
		public static bool GetUseMomentsScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.UniformSupportedSupported:
				case ReinforcementScheme.PointSupportedSupported:
				case ReinforcementScheme.CombinedSupportedSupported:
					return true;
			}

			return false;
		}

		/// <summary>
		/// The UserDefined schemes match no case and fall through to SupportedSupported.
		/// </summary>
		public static SupportScheme GetSupportScheme(ReinforcementScheme scheme)
		{
			switch (scheme)
			{
				case ReinforcementScheme.UniformPinnedPinned:
				case ReinforcementScheme.PointPinnedPinned:
				case ReinforcementScheme.CombinedPinnedPinned:
					return SupportScheme.PinnedPinned;

				case ReinforcementScheme.UniformFixedFixed:
				case ReinforcementScheme.PointFixedFixed:
				case ReinforcementScheme.CombinedFixedFixed:
					return SupportScheme.FixedFixed;

				case ReinforcementScheme.UniformSupportedPinned:
				case ReinforcementScheme.PointSupportedPinned:
				case ReinforcementScheme.CombinedSupportedPinned:
					return SupportScheme.SupportedPinned;
				
				case ReinforcementScheme.UniformSupportedSupported:
				case ReinforcementScheme.PointSupportedSupported:
				case ReinforcementScheme.CombinedSupportedSupported:
					return SupportScheme.SupportedSupported;
			}

			return SupportScheme.SupportedSupported;
		}

		/// <summary>
		/// Same as GetSupportScheme except SupportedSupported becomes PinnedPinned, which also
		/// applies to UserDefined schemes through the fallback.
		/// </summary>
		public static SupportScheme GetSupportSchemeRow(ReinforcementScheme scheme)
		{
			var supportScheme = GetSupportScheme(scheme);

			var rowScheme = supportScheme;

			switch (rowScheme)
			{
				case SupportScheme.SupportedSupported:
					return SupportScheme.PinnedPinned;
			}

			return rowScheme;
		}

		#endregion

		#endregion

		#region Length

		private DataCell m_Length;

		/// <summary>
		/// XmlSerializer skips this property.
		/// </summary>
		[XmlIgnore]
		public DataCell Length
		{
			get { return m_Length; }
			set 
			{
				// The offset is scaled before m_Length changes, so the ratio and the Offset
				// setter's range check both use the old length. Example: length 6, offset 6, new
				// length 4 gives offset 6 × 4 / 6 = 4, accepted because 4 < 6 + tolerance.
				if ((double)m_Offset >= (double)value)
					Offset = (DataCell)((double)Offset * ((double)value / (double)m_Length));

				m_Length = value;

				OnPropertyChanged(nameof(Length));
			}
		}

		#endregion

		#region Offset

		private DataCell m_Offset;

		public DataCell Offset
		{
			get
			{
				// Only point and combined schemes use a stored position; for uniform schemes the
				// value is always mid-span, e.g. length 8 reads as offset 4, and m_Offset stays
				// untouched.
				switch (m_Scheme)
				{
					case ReinforcementScheme.PointUserDefined:
					case ReinforcementScheme.CombinedUserDefined:
					case ReinforcementScheme.PointSupportedSupported:
					case ReinforcementScheme.CombinedSupportedSupported:
					case ReinforcementScheme.PointFixedFixed:
					case ReinforcementScheme.CombinedFixedFixed:
					case ReinforcementScheme.PointSupportedPinned:
					case ReinforcementScheme.CombinedSupportedPinned:
					case ReinforcementScheme.PointPinnedPinned:
					case ReinforcementScheme.CombinedPinnedPinned:
						// use existing offset element
						return m_Offset;

					default:
						// always center cases
						return (DataCell)(0.5 * (double)m_Length);
				}
			}
			set 
			{ 
				switch (m_Scheme)
				{
					case ReinforcementScheme.PointUserDefined:
					case ReinforcementScheme.CombinedUserDefined:
					case ReinforcementScheme.PointSupportedSupported:
					case ReinforcementScheme.CombinedSupportedSupported:
					case ReinforcementScheme.PointFixedFixed:
					case ReinforcementScheme.CombinedFixedFixed:
					case ReinforcementScheme.PointSupportedPinned:
					case ReinforcementScheme.CombinedSupportedPinned:
					case ReinforcementScheme.PointPinnedPinned:
					case ReinforcementScheme.CombinedPinnedPinned:
						// Values outside (−1 mm, Length + 1 mm) are dropped silently, keeping the
						// old offset; for uniform schemes every write is dropped.
						if ((double)value > -s_OffsetTolerance && (double)value < (double)m_Length + s_OffsetTolerance)
							m_Offset = value;
						break;

					default:
						break;
				}

				// Raised even when the value was rejected or ignored, so listeners re-read the
				// stored offset.
				OnPropertyChanged(nameof(Offset));
			}
		}

		#endregion

		#region Q

		private DataCell m_Q;

		public DataCell Q
		{
			get { return m_Q; }
			set 
			{
				m_Q = value;

				OnPropertyChanged(nameof(Q));
				// QPlusQsw depends on Q, so it is announced together with it.
				OnPropertyChanged(nameof(QPlusQsw));
			}
		}

		#endregion

		#region P

		private DataCell m_P;

		public DataCell P
		{
			get { return m_P; }
			set 
			{ 
				m_P = value; 
				OnPropertyChanged(nameof(P));
			}
		}

		#endregion

		#region Mv

		private DataCell m_MA;
		private DataCell m_MC;

		public DataCell MA
		{
			get { return m_MA; }
			set 
			{ 
				m_MA = value; OnPropertyChanged(nameof(MA));
			}
		}

		public DataCell MC
		{
			get { return m_MC; }
			set 
			{ 
				m_MC = value; OnPropertyChanged(nameof(MC));
			}
		}

		#endregion

		#region Self Weight

		private bool m_ConsiderSelfWeight;

		public bool ConsiderSelfWeight
		{
			get { return m_ConsiderSelfWeight; }
			set
			{
				m_ConsiderSelfWeight = value;

				OnPropertyChanged(nameof(ConsiderSelfWeight));
				OnPropertyChanged(nameof(Qsw));
				OnPropertyChanged(nameof(QPlusQsw));
			}
		}

		private double m_SectionArea;
		public double SectionArea
		{
			get { return m_SectionArea; }
			set 
			{ 
				m_SectionArea = value; 
				OnPropertyChanged(nameof(SectionArea));
				OnPropertyChanged(nameof(Qsw));
				OnPropertyChanged(nameof(QPlusQsw));
			}
		}

		private double m_ConcreteSelfWeight;
		public double ConcreteSelfWeight
		{
			get { return m_ConcreteSelfWeight; }
			set 
			{ 
				m_ConcreteSelfWeight = value; 
				OnPropertyChanged(nameof(ConcreteSelfWeight));
				OnPropertyChanged(nameof(Qsw));
				OnPropertyChanged(nameof(QPlusQsw));
			}
		}

		/// <summary>
		/// Factor applied to the self-weight load; the setter keeps the previous value for zero or
		/// negative input.
		/// </summary>
		private double m_SelfWeightGamma;
		public double SelfWeightGamma
		{
			get { return m_SelfWeightGamma; }
			set 
			{
				if (value > 0)
					m_SelfWeightGamma = value; 

				OnPropertyChanged(nameof(SelfWeightGamma));
				OnPropertyChanged(nameof(Qsw));
				OnPropertyChanged(nameof(QPlusQsw));
			}
		}

		/// <summary>
		/// Unit weight × section area × factor when self-weight is enabled, otherwise 0. Example:
		/// 25 × 0.12 × 1.35 = 4.05.
		/// </summary>
		public double Qsw
		{
			get
			{
				if (m_ConsiderSelfWeight == false)
					return 0.0;

				return m_ConcreteSelfWeight *
					(m_SectionArea *
					(m_SelfWeightGamma));
			}
		}

		public double QPlusQsw
		{
			// Distributed load including self-weight; when ConsiderSelfWeight is false this equals
			// Q.
			get { return (double)m_Q + Qsw; }
		}

		#endregion

		#region IUnitUpDate Members

		/// <summary>
		/// Re-announces the DataCell-backed values so listeners re-read them; the self-weight
		/// properties are plain doubles and are not included.
		/// </summary>
		public void UnitUpDate()
		{
			OnPropertyChanged(nameof(Length));
			OnPropertyChanged(nameof(MA));
			OnPropertyChanged(nameof(MC));
			OnPropertyChanged(nameof(Q));
			OnPropertyChanged(nameof(P));
			OnPropertyChanged(nameof(Offset));
		}

		#endregion

		#region IBaseData Members

		public override bool IsEmpty
		{
			get
			{
				// Only the four force values are checked; length, offset and self-weight do not
				// affect emptiness.
				return m_MC == 0.0
					&& m_MA == 0.0
					&& m_Q == 0.0
					&& m_P == 0.0;
			}
		}

		public bool IsValid
		{
			get
			{
				// Each scheme needs at least one of the forces it uses to be nonzero. Example:
				// PointFixedFixed with Q = 10 and P = 0 is invalid because Q is not read for that
				// scheme. UserDefined schemes fall through to !IsEmpty.
				switch (Scheme)
				{
					case ReinforcementScheme.UniformSupportedSupported:
						if ((double)m_Q != 0.0)
							return true;

						if ((double)m_MA != 0.0)
							return true;

						return (double)m_MC != 0.0;

					case ReinforcementScheme.PointSupportedSupported:
						if ((double)m_P != 0.0)
							return true;

						if ((double)m_MA != 0.0)
							return true;

						return (double)m_MC != 0.0;

					case ReinforcementScheme.CombinedSupportedSupported:
						if ((double)m_Q != 0.0)
							return true;

						if ((double)m_P != 0.0)
							return true;

						if ((double)m_MA != 0.0)
							return true;

						return (double)m_MC != 0.0;

					case ReinforcementScheme.UniformFixedFixed:
					case ReinforcementScheme.UniformSupportedPinned:
					case ReinforcementScheme.UniformPinnedPinned:
						return (double)m_Q != 0.0;

					case ReinforcementScheme.PointFixedFixed:
					case ReinforcementScheme.PointSupportedPinned:
					case ReinforcementScheme.PointPinnedPinned:
						return (double)m_P != 0.0;

					case ReinforcementScheme.CombinedFixedFixed:
					case ReinforcementScheme.CombinedSupportedPinned:
					case ReinforcementScheme.CombinedPinnedPinned:
						if ((double)m_Q != 0.0)
							return true;

						return (double)m_P != 0.0;
				}

                return !IsEmpty;
			}
		}

		public override bool IsEqualTo(BaseCase other)
		{
            // Passes the other case's own load type, so the check becomes whether both cases have
            // the same load type.
            return IsEqualTo(other, other.LoadType);
		}
		
		public override bool IsEqualTo(BaseCase other, LoadCaseType caseType)
		{
			var bm = other as BeamCase;

			if (bm == null)
				return false;

			// Compares this case's load type with the argument, not with the other case's stored
			// type.
			if (m_LoadType != caseType)
				return false;

			if (m_Scheme != bm.m_Scheme)
				return false;

			// Only the forces the scheme uses are compared, each within an absolute difference of
			// 1.0, and the offset within one millimetre. Length is never compared. Example: Q of
			// 100.4 and 101.2 differ by 0.8, so they count as equal.
			switch (m_Scheme)
			{
				case ReinforcementScheme.UniformSupportedSupported:
					if (System.Math.Abs(m_Q.Value - bm.m_Q.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MA.Value - bm.m_MA.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MC.Value - bm.m_MC.Value) > 1.0)
						return false;
					return true;

				case ReinforcementScheme.UniformFixedFixed:
				case ReinforcementScheme.UniformSupportedPinned:
				case ReinforcementScheme.UniformPinnedPinned:
					if (System.Math.Abs(m_Q.Value - bm.m_Q.Value) > 1.0)
						return false;
					return true;

				case ReinforcementScheme.PointSupportedSupported:
					if (System.Math.Abs((double)m_Offset - (double)bm.m_Offset) > BraveRex.Converters.Units.MilliToValue(1.0))
						return false;
					if (System.Math.Abs(m_P.Value - bm.m_P.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MA.Value - bm.m_MA.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MC.Value - bm.m_MC.Value) > 1.0)
						return false;
					return true;

				case ReinforcementScheme.PointFixedFixed:
				case ReinforcementScheme.PointSupportedPinned:
				case ReinforcementScheme.PointPinnedPinned:
					if (System.Math.Abs((double)m_Offset - (double)bm.m_Offset) > BraveRex.Converters.Units.MilliToValue(1.0))
						return false;
					if (System.Math.Abs(m_P.Value - bm.m_P.Value) > 1.0)
						return false;
					return true;

				case ReinforcementScheme.CombinedSupportedSupported:
					if (System.Math.Abs((double)m_Offset - (double)bm.m_Offset) > BraveRex.Converters.Units.MilliToValue(1.0))
						return false;
					if (System.Math.Abs(m_Q.Value - bm.m_Q.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_P.Value - bm.m_P.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MA.Value - bm.m_MA.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_MC.Value - bm.m_MC.Value) > 1.0)
						return false;
					return true;

				case ReinforcementScheme.CombinedFixedFixed:
				case ReinforcementScheme.CombinedSupportedPinned:
				case ReinforcementScheme.CombinedPinnedPinned:
					if (System.Math.Abs((double)m_Offset - (double)bm.m_Offset) > BraveRex.Converters.Units.MilliToValue(1.0))
						return false;
					if (System.Math.Abs(m_Q.Value - bm.m_Q.Value) > 1.0)
						return false;
					if (System.Math.Abs(m_P.Value - bm.m_P.Value) > 1.0)
						return false;
					return true;
			}

			// Reached for the UserDefined schemes, which have no case above, so such cases are
			// never reported equal.
			return false;
		}

		#endregion
	}
}
