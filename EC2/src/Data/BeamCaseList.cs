using System;
using System.Linq;
using BraveRex.Data;

namespace EC2.Data
{
	/// <summary>Class for a list of beam cases.</summary>
	public class BeamCaseList : BaseCaseList<BeamCase>
	{
		/// <summary>Versioning of serializable object.</summary>
		public ClassVersion<BeamCaseList> _BeamCaseListVersion;

		/// <summary>Adding a new beam case. Accepting only cases of defined load type.</summary>
		/// <param name="beamCase"> Beam case</param>
		public bool Add(BeamCase beamCase)
		{
			return Add(beamCase, beamCase.LoadType);
		}

		/// <summary>Adding a new beam case. Accepting only cases of specific type.</summary>
		/// <param name="beamCase">beam case</param>
		/// <param name="caseType">specific type of the case</param>
		public bool Add(BeamCase beamCase, LoadCaseType caseType)
		{
			uint index;

			// The index comes from GetFreeIndex, and 0 means no free index is available, so the
			// case is rejected before any validity check and nothing is added.
			index = GetFreeIndex(beamCase, caseType);
			if (index == 0)
			{
				return false;
			}

			if (!beamCase.IsValid)
			{
				return false;
			}

			// The stored item is a new BeamCase built from the given one with the chosen type and
			// index.
			BeamCase caseToAdd = new BeamCase(caseType, beamCase, index);

			m_Cases.Items.Add(caseToAdd);

			// Views are refreshed only after a successful change.
			m_Cases.RefreshAllViews();

			return true;
		}

		/// <summary>Updating beam case at specified index. Accepting only cases of defined load type.</summary>
		/// <param name="index"> index in the list </param>
		/// <param name="beamCase">  beam case</param>
		public bool Update(int index, BeamCase beamCase)
		{
			return Update(index, beamCase, beamCase.LoadType);
		}

		/// <summary>Updating beam case at specified index. Accepting only cases of specific type.</summary>
		/// <param name="index">index in the list</param>
		/// <param name="beamCase">beam case</param>
		/// <param name="caseType">specific type of the case</param>
		public bool Update(int index, BeamCase beamCase, LoadCaseType caseType)
		{
			uint caseIndex;
			BeamCase caseToUpdate;

			if (!beamCase.IsValid)
			{
				return false;
			}

			// A negative or out-of-range position returns false and leaves the list unchanged.
			if (index >= 0 && index < m_Cases.Items.Count)
			{
				// The replacement keeps the index of the case it replaces at this position, so a
				// case's index does not change on update.
				caseIndex = m_Cases.Items[index].Index;
			}
			else
			{
				return false;
			}

			caseToUpdate = new BeamCase(caseType, beamCase, caseIndex);
			m_Cases.Items[index] = caseToUpdate;

			m_Cases.RefreshAllViews();

			return true;
		}

		/// <summary>Current version of serializable object.</summary>
		public static uint CurrentVersion { get { return 1; } }

		/// <summary>Initializes a new instance of the <see cref="BeamCaseList"/> class.
		///
		///Default constructor.</summary>
		public BeamCaseList()
		{
			_BeamCaseListVersion = new ClassVersion<BeamCaseList>();

			Init();
		}
	}
}
