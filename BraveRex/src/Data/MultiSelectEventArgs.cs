using System;

namespace BraveRex.Data {
	/// <summary>
	/// Describes a multiselection event
	/// </summary>
	/// <typeparam name="T">The type of data the selection list contains</typeparam>
	public class MultiSelectEventArgs<T> : EventArgs where T : BaseData, new() {
		/// <summary>
		/// The details of the event
		/// </summary>
		public MultiSelectableCollection<T> Items { get; set; }
	}
}
