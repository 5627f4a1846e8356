/*
 * Base for project elements that keeps an element's name unique within its main project and
 * remembers, for each element type, the last accepted name as the seed for default names. The Name
 * setter validates and stores a name and records it under the current ElementType. SetDefaultName
 * builds a name from that record or from DefaultName and numbers it until the main project reports
 * no match. ClearUserNames resets the record.
 */
namespace BraveRex.Data {
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.Windows;


	public abstract class ElementBase<TProject, TGeneral, TElement, TIssue> : UnitData<TProject, TGeneral, TElement, TIssue>
	where TProject : ProjectBase<TProject, TGeneral, TElement, TIssue>, new()
	where TGeneral : GeneralBase<TProject, TGeneral, TElement, TIssue>, new()
	where TElement : ElementBase<TProject, TGeneral, TElement, TIssue>, new()
	where TIssue : IssueBase<TProject, TGeneral, TElement, TIssue>, new() {


		public abstract Style IconSmall { get; }
		public abstract Style IconBig { get; }

		public abstract string DefaultName { get; }
		public abstract Enum ElementType { get; }

		string mName;
		/// <summary>
		/// Выводит или задает имя элемента.
		/// </summary>
		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public string Name {
			//***********************************************************************************************************
			get {
				return mName;
			}
			//***********************************************************************************************************
			set {
				// A null, empty or unchanged name is rejected without any change.
				bool isThereError = string.IsNullOrEmpty(value) || value == mName;

				if (!isThereError) {
					TProject mainProject = MainProject;
					// The uniqueness check runs only when this object is the main project's
					// Element.
					if (mainProject != null && object.ReferenceEquals(this, mainProject.Element)) {
						isThereError = mainProject.SearchElement(value, true);
					}
				}

				if (isThereError == false) {
					mName = value;
					SetDefaultName(value);
				}

				// Raised even when the value is rejected, so bound views re-read and show the name
				// that was kept.
				OnPropertyChanged(nameof(Name));
			}
		}

		//***********************************************************************************************************
		/// <summary>
		/// Устанавливает имя элемента по умолчанию - например: "Причина", "Событие", "Состояние" или дочерний элемент.
		/// </summary>
		public void SetDefaultName() {
			string defName = GetDefaultName();

			// The remembered per-type name wins over DefaultName, and if both are empty nothing
			// changes. mName is set directly here, bypassing the Name setter's checks and leaving
			// the record untouched.
			if (!string.IsNullOrEmpty(defName))
				mName = CreateUniqueName(defName);
			else {
				defName = DefaultName;
				if (!string.IsNullOrEmpty(defName))
					mName = CreateUniqueName(defName);
				else
					return;
			}
			OnPropertyChanged(nameof(Name));
		}

		//***********************************************************************************************************
		private string CreateUniqueName(string defName) {
			string name = defName; // начали с базового имени

			// Если есть корневой проект с текущим параметром то используем его
			TProject mainProject = MainProject;
			if (!string.IsNullOrEmpty(defName) && mainProject != null) {
				bool searchFlag = !mainProject.IsNewElement; // сохранение состояния
				if (mainProject.SearchElement(defName, searchFlag)) {
					// такое имя существует => генерируем уникальное
					int number = 1;
					while (true) {
						// Appends a counter after a space. If "Event" and "Event 1" are both
						// taken, the loop tries "Event 1", then returns "Event 2".
						name = string.Format(mDefNameMask, defName, number);
						if (!mainProject.SearchElement(name, searchFlag)) {
							break;
						}
						number++;
					}
				}
			}

			return name;
		}

		//***********************************************************************************************************
		/// <summary>
		/// Очищает имя элемента по умолчанию
		/// </summary>
		public void ClearUserNames(string defaultName) {
			// Drops the remembered names for every element type held by this instance, then stores
			// defaultName for the current type if it is non-empty.
			mDefaultTypeName.Clear();

			if (string.IsNullOrEmpty(defaultName)) {
				return;
			}
			SetDefaultName(defaultName);
		}

		//***********************************************************************************************************
		/// <summary>
		/// Возвращает имя элемента по умолчанию (назначаемое при создании нового)
		/// </summary>
		string GetDefaultName() {
			string name;
			// Lookups use the current ElementType, so a different type finds a different
			// remembered name.
			if (mDefaultTypeName.TryGetValue(ElementType, out name) && !string.IsNullOrEmpty(name)) {
				return name;
			}

			return string.Empty;
		}

		//***********************************************************************************************************
		/// <summary>
		/// Задает имя элемента по умолчанию (назначаемое при создании нового)
		/// </summary>
		void SetDefaultName(string value) {
			bool hasName = !string.IsNullOrEmpty(value);
			if (hasName) {
				mDefaultTypeName[ElementType] = value;
			}
		}

		readonly SortedList<Enum, string> mDefaultTypeName = new SortedList<Enum, string>();
		static readonly string mDefNameMask = "{0} {1}";
	}
}
