/*
 * Holds one issue of a project and tracks whether its calculation is up to date. The issue finds
 * its own issue and element in the owning project by stored indexes. It builds a display name from
 * the element name and its own name. Setting IsCalculated to true stores an MD5-based hash of the
 * issue and its element and counts the calculation. The Is...Calculated getters hash the current
 * state with a separate action string and compare the result to the stored value.
 */
using System.Runtime.CompilerServices;
using System;
using System.Xml.Serialization;
using BraveRex.Serialize;
using BraveRex.Reporting;
using Strings = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG;


namespace BraveRex.Data
{
	/// <summary>
	/// Each type parameter is bound to its own base class over the same four types, so a derived
	/// set of classes supplies concrete project, general, element and issue types, and members such
	/// as Issue and Element return those concrete types.
	/// </summary>
	public abstract class IssueBase<TProject, TGeneral, TElement, TIssue> : UnitData<TProject, TGeneral, TElement, TIssue>
	where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
	where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
	where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
	where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new()
	{
		private int index;

		private int elementIndex;

		private string name;

		public static readonly string FullNameFormat;

		private string calculatedHash;

		private static readonly string verifyAction;

		private static readonly string storeAction;

		private int calculationCount;

		public abstract StringReplacer CreateReplacer();

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public int Index
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return index;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				index = value;
				// The notification is raised after the field is stored, using a name looked up
				// from the shared string table.
				OnPropertyChanged(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6386));
			}
		}

		public TIssue Issue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TProject val = MainProject;
				// Only the upper bound is checked here. With 3 issues, index 3 gives default,
				// index 1 gives Issues[1], and any negative index falls through to the project's
				// current Issue.
				if (val == null || index >= val.Issues.Count)
				{
					return default(TIssue);
				}
				return (index < 0) ? val.Issue : val.Issues[index];
			}
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public int ElementIndex
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return elementIndex;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				elementIndex = value;
				OnPropertyChanged(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6400));
			}
		}

		public TElement Element
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TProject project = MainProject;
				if ((object)project == null)
				{
					return default(TElement);
				}
				// This is a reference comparison. If this object is the project's current Issue,
				// the project's current Element is used instead of the lookup by elementIndex.
				return (object)this == (object)project.Issue ? project.Element : project[elementIndex];
			}
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return name;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// A null or empty value is ignored, so the previous name stays and no notification
				// is raised.
				if (string.IsNullOrEmpty(value))
				{
					return;
				}
				name = value;
				OnPropertyChanged(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6428));
			}
		}

		public virtual string ElementName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TElement element = Element;
				// Returns an empty string when there is no element, which makes FullName fall back
				// to the bare issue name.
				return (element != null) ? element.Name : string.Empty;
			}
		}

		public string FullName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CreateFullName(ElementName, name);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public string CreateFullName(string elementName, string issueName)
		{
			// An empty issue name gives an empty result whatever the element is. Element "" with
			// issue "A" gives "A". When both are set, FullNameFormat receives the element name as
			// {0} and the issue name as {1}.
			if (string.IsNullOrEmpty(issueName))
			{
				return string.Empty;
			}
			if (string.IsNullOrEmpty(elementName))
			{
				return issueName;
			}
			return string.Format(FullNameFormat, new object[2]
			{
				elementName,
				issueName
			});
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public string CalculatedHash
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return calculatedHash;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				calculatedHash = value;
			}
		}

		public bool IsIssueCalculated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TIssue issue = this as TIssue;
				TElement element = Element;
				TProject project = MainProject;
				// In an updatable project, this issue is swapped for the project's current Issue
				// when its list position equals IssueIndex. The element is swapped for the current
				// Element when the element indexes match.
				if (issue != null && project != null && project.IsUpdatable)
				{
					int num = project.Issues.IndexOf(issue);
					if (num >= 0 && num == project.IssueIndex)
					{
						issue = project.Issue;
					}
					if (issue.ElementIndex == project.Issue.ElementIndex)
					{
						element = project.Element;
					}
				}
				string text = GetIssueCalculated(issue, element, verifyAction);
				// This is plain string equality, so a null stored hash matches only a null
				// computed one.
				return text == CalculatedHash;
			}
		}

		public int CalculationCount
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return calculationCount;
			}
		}

		[XmlIgnore]
		public bool IsCalculated
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Unlike IsIssueCalculated, this always hashes this object and its own Element and
				// never substitutes the project's current ones.
				string issueCalculated = GetIssueCalculated(this, Element, verifyAction);
				return issueCalculated == CalculatedHash;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// True stores a hash made with the store action and adds one to the count. False
				// clears the hash to empty and leaves the count unchanged.
				CalculatedHash = (value ? GetIssueCalculated(this, Element, storeAction) : string.Empty);
				calculationCount += (value ? 1 : 0);
				OnPropertyChanged(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6440));
				OnPropertyChanged(Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6468));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual string GetIssueCalculated(IssueBase<TProject, TGeneral, TElement, TIssue> issue, ElementBase<TProject, TGeneral, TElement, TIssue> element, string action)
		{
			object[] parts = new object[2]
			{
				issue,
				element
			};
			// The hash input is the issue and element objects, a fixed string from the table and
			// the action string, which is the only part that differs between verifying and
			// storing.
			return MD5Calculator.CalculateMD5Hash(parts, Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6504), action);
		}

		[XmlIgnore]
		public bool HasReportBlock
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				TProject val = MainProject;
				if (val == null)
				{
					return false;
				}
				// Returns false when there is no project or factory. Otherwise it asks the factory
				// whether it contains FullName.
				ReportFactory factory = val.ReportFactory;
				if (factory == null)
				{
					return false;
				}
				return factory.Contains(FullName);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			// Returns null until a non-empty Name has been assigned.
			return name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static IssueBase()
		{
			// These static fields are set once for each closed generic type, before any instance
			// or static member of that type is used.
			FullNameFormat = Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6568);
			verifyAction = Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6590);
			storeAction = Strings.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6634);
		}
	}
}
