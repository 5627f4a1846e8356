/*
 * Declares something that can render itself given one integer argument.
 */
namespace Rendering 
{
	internal interface IRenderable
	{
		void Render (int value);
	}
}
