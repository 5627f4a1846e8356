using System;
using System.ComponentModel;

namespace BraveRex.Data
{
	/// <summary>
	/// Base of every data class: serializable (binary and XML) and reporting its property changes.
	/// </summary>
	[Serializable]
	public class BaseData : INotifyPropertyChanged
	{
		/// <summary>
		/// The layout version of the class; derived classes hide it with their own.
		/// </summary>
		public static uint CurrentVersion { get { return 0; } }

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		/// <summary>
		/// Tells the listeners that every property may have changed.
		/// </summary>
		public void Refresh()
		{
			OnPropertyChanged(string.Empty);
		}

		/// <summary>
		/// A deep copy made by binary serialization; null when the copy fails (see DeepCloner.LastError).
		/// </summary>
		public BaseData CloneBaseData()
		{
			return DeepCloner.DeepClone(this);
		}
	}
}
