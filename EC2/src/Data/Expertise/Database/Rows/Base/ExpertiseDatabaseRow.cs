using EC2.Data.Expertise.Database.Rows;
using EC2.Data.MultispanBeam.Database.Rows.Base;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace EC2.Data.Expertise.Database.Rows.Base
{
	/// <summary>
	/// Панель БД экспертизы.
	/// </summary>
	public class ExpertiseDatabaseRow : Row
	{

		#region fields
		/// <summary>
		/// Файл БД экспертизы.
		/// </summary>
		protected ExpertiseDatabase db;
		#endregion

		#region constructor
		/// <summary>
		/// Конструктор панели.
		/// </summary>
		public ExpertiseDatabaseRow()
		{
		}

		/// <summary>
		/// Конструктор строки.
		/// </summary>
		/// <param name="dataBase"></param>
		internal void Initialisation(ExpertiseDatabase dataBase)
		{
			// Rows built by the serializer come through the parameterless constructor, so db stays
			// null until this is called.
			db = dataBase;
		}
		#endregion
	}

}
