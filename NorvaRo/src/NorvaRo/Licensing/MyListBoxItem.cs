/*
 * Stores a colour and a text message together as one list item, with get and set properties over
 * two private fields.
 */
namespace NorvaRo.Licensing
{
	using System.Drawing;
	using System.Runtime.CompilerServices;

	public class MyListBoxItem
	{
		private Color itemColor;

		private string message;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public MyListBoxItem(Color color, string text)
		{
			// The constructor assigns through the properties rather than the fields, so any setter
			// logic also runs at construction.
			ItemColor = color;
			Message = text;
		}

		public Color ItemColor
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return itemColor;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				itemColor = value;
			}
		}

		public string Message
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return message;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				message = value;
			}
		}
	}
}
