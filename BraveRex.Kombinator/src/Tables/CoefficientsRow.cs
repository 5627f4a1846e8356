namespace BraveRex.Kombinator.Tables
{
	using System;

	using BraveRex.Kombinator.Interfaces;

	using System.Runtime.CompilerServices;

	/// <summary>
	/// Header for any row in the table of coefficients.
	/// </summary>
	public class CoefficientsRow : ICoefficientsRow
	{
		#region Fields

		/// <summary>
		/// This is also the row's index in the table, because CoefficientsTable places each row at
		/// the position given by its nature's integer value.
		/// </summary>
		private LoadCaseNature _rowNature;
		/// <summary>
		/// The favourable and unfavourable values are safety factors applied to effects. The main
		/// and accompanying values are combination coefficients that reduce variable loads.
		/// </summary>
		private double _safetyFactorFavourable, _safetyFactorUnfavourable,
			_combinationCoefficientsMain, _combinationCoefficientsAccompanying;

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="CoefficientsRow"/> class.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)] public CoefficientsRow()
		{
			// Every factor starts as NaN, so any product formed from a row that was never filled
			// stays NaN instead of silently reading as zero. The row nature is left at the enum's
			// zero value.
			this._combinationCoefficientsMain = _combinationCoefficientsAccompanying =
				this._safetyFactorFavourable = this._safetyFactorUnfavourable = Double.NaN;
		}
		/// <summary>
		/// Initializes a new instance of the <see cref="CoefficientsRow"/> class.
		/// </summary>
		/// <param name="rowNature">The specified value for the <see cref="RowNature"/> property.</param>
		/// <param name="safetyFactorFavourable">Value for the <see cref="SafetyFactorFavourable"/> property.</param>
		/// <param name="safetyFactorUnfavourable">Value for the <see cref="SafetyFactorUnfavourable"/> property.</param>
		/// <param name="combinationCoefficientsMain">Value for the <see cref="CombinationCoefficientsMain"/> property.</param>
		/// <param name="combinationCoefficientsAccompanying">Value for the <see cref="CombinationCoefficientsAccompanying"/> property.</param>
		[MethodImpl(MethodImplOptions.NoInlining)] public CoefficientsRow(LoadCaseNature rowNature,
			double safetyFactorFavourable, double safetyFactorUnfavourable,
			double combinationCoefficientsMain, double combinationCoefficientsAccompanying)
		{
			// Values are stored exactly as passed, with no range check. A NaN, a negative number
			// or a coefficient above 1 is kept unchanged.
			this._rowNature = rowNature;
			this._safetyFactorFavourable = safetyFactorFavourable;
			this._safetyFactorUnfavourable = safetyFactorUnfavourable;
			this._combinationCoefficientsMain = combinationCoefficientsMain;
			this._combinationCoefficientsAccompanying = combinationCoefficientsAccompanying;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Nature of the rows values.
		/// </summary>
		/// <value>A valid <see cref="LoadCaseNature"/> value.</value>
		public LoadCaseNature RowNature { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._rowNature; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._rowNature = value; } }
		/// <summary>
		/// Favourable safety-factor <i>γ<sub><small>fav</small></sub></i>.
		/// </summary>
		/// <value>A real number for favourable permanent effects.</value>
		public double SafetyFactorFavourable { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._safetyFactorFavourable; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._safetyFactorFavourable = value; } }
		/// <summary>
		/// Unfavourable safety-factor <i>γ<sub><small>unf</small></sub></i>.
		/// </summary>
		/// <value>A real number for unfavourable permanent effects.</value>
		public double SafetyFactorUnfavourable { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._safetyFactorUnfavourable; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._safetyFactorUnfavourable = value; } }
		/// <summary>
		/// Main combination coefficient <i>ψ<sub><small>0</small></sub></i>.
		/// </summary>
		/// <value>A percentage (equal or less than 100%).</value>
		public double CombinationCoefficientsMain { [MethodImpl(MethodImplOptions.NoInlining)] get { return this._combinationCoefficientsMain; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._combinationCoefficientsMain = value; } }
		/// <summary>
		/// Accompanying combination coefficient <i>ψ<sub><small>2</small></sub></i>.
		/// </summary>
		/// <value>A percentage (equal or less than 100%).</value>
		public double CombinationCoefficientsAccompanying
		{ [MethodImpl(MethodImplOptions.NoInlining)] get { return this._combinationCoefficientsAccompanying; } [MethodImpl(MethodImplOptions.NoInlining)] set { this._combinationCoefficientsAccompanying = value; } }
		/// <summary>
		/// Gets a value indicating whether the nature of this row is a permanent one.
		/// </summary>
		public bool IsPermanent
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get
			{
				// Accidental, soil-pressure, prestress and dead-load rows count as permanent. Every
				// other nature counts as variable.
				switch (this._rowNature)
				{
					case LoadCaseNature.Accidental:
					case LoadCaseNature.SoilPressures:
						return true;
					default:
						return this._rowNature == LoadCaseNature.DeadLoad ||
							this._rowNature == LoadCaseNature.Prestress;
				}
			}
		}

		#endregion
	}
}
