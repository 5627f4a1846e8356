using BraveRex.Data;
using System;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace EC2.Data.MultispanBeam.Database.Rows.Base
{
	/// <summary>
	/// Абстрактная панель таблицы БД.
	/// </summary>
	public abstract class Row: BaseData
	{
		/// <summary>
		/// Called by the constructor; a row type that needs more set-up overrides it.
		/// </summary>
		protected virtual void Initializing()
		{
		}


		#region events

		#endregion

		#region fields
		/// <summary>
		/// Номер строки.
		/// </summary>
		int rowNumber;

		/// <summary>
		/// Первичный ключ.
		/// </summary>
		int primaryKey;

		/// <summary>
		/// Селекция панели.
		/// </summary>
		bool isSelected;

		/// <summary>
		/// Видимость панели.
		/// </summary>
		bool isVisible;

		#endregion

		#region properties
		/// <summary>
		/// Номер строки.
		/// </summary>
		[XmlIgnore]
		public int RowNumber
		{
			get
			{
				return rowNumber;
			}
			set
			{
				if (value == rowNumber)
				{
					return;
				}
				rowNumber = value;
				OnPropertyChanged("RowNumber");
				// Index is derived from rowNumber, so bound views reading Index must be told it
				// changed too.
				OnPropertyChanged("Index");
			}
		}

		/// <summary>
		/// Первичный ключ.
		/// </summary>
		public int PrimaryKey
		{
			get
			{
				return primaryKey;
			}
			set
			{
				if (value == primaryKey)
				{
					return;
				}
				primaryKey = value;
				OnPropertyChanged("PrimaryKey");
				// Id mirrors primaryKey and has no setter, so its change is raised here.
				OnPropertyChanged("Id");
			}
		}

		/// <summary>
		/// ID строки таблицы БД.
		/// </summary>
		[XmlIgnore]
		public int Id
		{
			get
			{
				return primaryKey;
			}
		}

		/// <summary>
		/// Индекс перенесенный с 0.
		/// </summary>
		[XmlIgnore]
		public int Index
		{
			get
			{
				// RowNumber counts from 1; row 1 gives Index 0, and RowNumber 0 gives -1.
				return rowNumber - 1;
			}
		}

		/// <summary>
		/// Селекция панели.
		/// </summary>
		[XmlIgnore]
		public bool IsSelected
		{
			get
			{
				return isSelected;
			}
			set
			{
				// No equality check here, so assigning the same value still raises IsSelected.
				isSelected = value;
				OnPropertyChanged("IsSelected");
			}
		}

		/// <summary>
		/// Видимость панели.
		/// </summary>
		[XmlIgnore]
		public bool IsVisible
		{
			get
			{
				return isVisible;
			}
			set
			{
				if (value == isVisible)
				{
					return;
				}
				isVisible = value;
				OnPropertyChanged("IsVisible");
			}
		}

		#endregion

		#region constructor
		/// <summary>
		/// Конструктор панели.
		/// </summary>
		protected Row()
		{
			// Rows start visible; set before Initializing so that call already sees a visible row.
			isVisible = true;
			Initializing();
		}

		#endregion

	}

}
