/*
 * Wraps one double as a serializable data cell with an optional text mark. It converts implicitly
 * to and from double and from numeric strings, and it compares, hashes and equates cells only by
 * that value, so cells with the same number but different marks count as equal.
 */
namespace BraveRex.Data {
	using System;


	[Serializable]
	public partial class DataCell : BaseData, IComparable {

		public ClassVersion<BaseData> _DataCellVersion = null;

		/// <summary>
		/// Получает текущую (последнюю) версию объекта
		/// </summary>
		static public UInt32 CurrentVersion => 2;

		public DataCell() {
		}

		public DataCell(double value) {
			mValue = value;
		}

		/// <summary>
		/// The value in the main unit.
		/// </summary>
		public double Main => mValue;

		public double Double() {
			return mValue;
		}

		/// <summary>
		/// Значение вероятности
		/// </summary>
		public double Value {
			get { return mValue; }
			set {
				mValue = value;
				// Only this setter raises change notification; the constructors and implicit
				// conversions set mValue silently.
				OnPropertyChanged(nameof(Value));
			}
		}

		/// <summary>
		/// Признак наличия метки у ячейки
		/// </summary>
		public bool HasMark => !string.IsNullOrEmpty(mMark);

		/// <summary>
		/// Устанавливает или возвращает метку для вычислимой ячейки
		/// </summary>
		public bool IsAuto {
			get { return mMark == mAuto; }
			// Setting false clears any mark, not just the Auto mark.
			set { mMark = value ? mAuto : null; }
		}

		double mValue;
		string mMark;
		static readonly string mAuto = "Auto";

		static public implicit operator double(DataCell op) {
			return op.mValue;
		}

		static public implicit operator DataCell(double d) {
			return new DataCell(d);
		}

		static public implicit operator DataCell(string s) {
			return new DataCell(Convert.ToDouble(s));
		}

		public DataCell FromString(string s) {
			return new DataCell(Convert.ToDouble(s));
		}

		public override string ToString() {
			return mValue.ToString();
		}

		public override bool Equals(object obj) {
			DataCell op = obj as DataCell;
			if (op == null)
				return false;

			return mValue == op.mValue;
		}

		public override int GetHashCode() {
			return mValue.GetHashCode();
		}

		public int CompareTo(object other) {
			DataCell op = other as DataCell;
			// A null or non-DataCell argument sorts before this cell.
			if (op == null)
				return 1;

			return mValue.CompareTo(op.mValue);
		}
	}
}
