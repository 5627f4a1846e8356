/*
 * Abstract base for load cases that carry a load type and an index that defaults to 1, and build a
 * display name from the two. Name is computed on each read, so setting Index or LoadType also
 * raises a change notification for Name, and ToString returns Name. Subclasses supply the
 * emptiness test and both equality checks.
 */
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using BraveRex;
using BraveRex.Data;

namespace EC2.Data
{
	public abstract class BaseCase : BaseData
	{
		public ClassVersion<BaseCase> _BaseCaseVersion;

		protected uint m_Index;
		protected LoadCaseType m_LoadType;
		private static readonly string m_namePattern;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseCase()
		{
			_BaseCaseVersion = new ClassVersion<BaseCase>();
			// The load type is not set here and keeps its enum default.
			m_Index = 1;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BaseCase( LoadCaseType type, uint index = 1 )
		{
			_BaseCaseVersion = new ClassVersion<BaseCase>();
			m_LoadType = type;
			m_Index = index;
		}

		public uint Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_Index; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_Index = value;
				OnPropertyChanged("Index");
				// Name depends on the index, so listeners showing Name must refresh too.
				OnPropertyChanged("Name");
			}
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public LoadCaseType LoadType
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_LoadType; }
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				m_LoadType = value;
				OnPropertyChanged("LoadType");
				// Name also depends on the load type.
				OnPropertyChanged("Name");
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return string.Format( m_namePattern, LoadCaseTypeMap.Names[ m_LoadType ], m_Index ); }
		}

		public static uint CurrentVersion
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return 1; }
		}

		/// <summary> Check if item data object is empty </summary>
		public abstract bool IsEmpty { get; }

		/// <summary> Check if loal cases has equal data </summary>
		public abstract bool IsEqualTo( BaseCase other );

		/// <summary> Check if loal cases has equal data, expects the same load type </summary>
		public abstract bool IsEqualTo( BaseCase other, LoadCaseType caseType );

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static BaseCase()
		{
			// Set once for all instances before any Name is built.
			m_namePattern ="{0}{1}";
		}
	}
}
