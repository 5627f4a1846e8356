namespace BraveRex.Kombinator.Tables
{
	using System;

	using BraveRex.Kombinator.Interfaces;

	using System.Runtime.CompilerServices;

	/// <summary>
	/// Header for any class that implements <see cref="ICoefficientsTable"/>.
	/// </summary>
	public class CoefficientsTable : ICoefficientsTable
	{
		#region Fields

		private CoefficientsRow[] _rows;
		private LimitStateType _type;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CoefficientsTable"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CoefficientsTable()
		{
			var names = Enum.GetNames(typeof(LoadCaseNature));
			// The array length equals the number of enum names. Indexing by value therefore
			// assumes the members run from 0 to n-1 without gaps or duplicates.
			this.Rows = new CoefficientsRow[names.Length];
			// If two names share one value, GetValues yields that value twice, and the second
			// SetCoef replaces the first row.
			foreach (LoadCaseNature value in Enum.GetValues(typeof(LoadCaseNature)))
			{
				// Each row starts with all four factors at 0, not NaN. An unassigned row therefore
				// contributes nothing to a combination.
				this.SetCoef(value, 0d, 0d, 0d, 0d);
			}
		}

		/// <summary>
		/// Assigns values to the specified row.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] internal void SetCoef(LoadCaseNature x,
			double d1, double d2, double d3, double d4) { this.Rows[(int)x] = new CoefficientsRow(x, d1, d2, d3, d4); }

		#endregion

		#region ICoefficientsTable Members

		/// <summary>
		/// Coefficients rows
		/// </summary>
		/// <returns>An array of rows.</returns>
		public CoefficientsRow[] Rows { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._rows; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._rows = value; } }

		/// <summary>
		/// Gets the specified row by nature.
		/// </summary>
		/// <param name="caseNature">Nature of the row to get.</param>
		/// <returns>The row of the given nature.</returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ICoefficientsRow GetRow(LoadCaseNature caseNature)
		{
			// The integer value of the nature is used directly as the array index. A value outside
			// 0 to Length-1 throws IndexOutOfRangeException.
			return this.Rows[(int)caseNature];
		}

		/// <summary>
		/// Type of the limit-state table.
		/// </summary>
		/// <returns>A valid <see cref="LimitStateType"/> enum value.</returns>
		public LimitStateType Type { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._type; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._type = value; } }

		#endregion
	}
}
