using System.Windows.Media;

namespace BraveRex.OldControls
{
	/// <summary>
	/// A view that can render itself into an image (DiagrammaticViewBase.ToImage).
	/// </summary>
	public interface IVisualisable
	{
		ImageSource ToImage();
	}
}
