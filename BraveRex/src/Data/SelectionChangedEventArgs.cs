using System;

namespace BraveRex.Data {

	/// <summary>
	/// Describes a selection change event
	/// </summary>
	/// <typeparam name="T">The type of data in the selection list</typeparam>
	public class SelectionChangedEventArgs<T> : EventArgs where T : BaseData, new() {

		/// <summary>
		/// The item being deselected
		/// </summary>
		public T OldItem { get; set; }
		/// <summary>
		/// The item being selected
		/// </summary>
		public T NewItem { get; set; }
		/// <summary>
		/// Where the old item was located
		/// </summary>
		public int OldIndex { get; set; }
		/// <summary>
		/// Where the newly selected item is located
		/// </summary>
		public int NewIndex { get; set; }
	}
}
