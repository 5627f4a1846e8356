namespace BraveRex.OldControls
{
	// Клаас DrawCanvas
	using System;
	using System.IO.IsolatedStorage;
	using System.Resources;
	using System.Runtime;
	using System.Runtime.CompilerServices;
	using System.Windows;
	using System.Windows.Controls;
	using System.Windows.Resources;

	// Холст для отрисовки
	public class DrawCanvas : Canvas
	{

		// Событие обновления графических данных
		public event EventHandler DrawDataUpdated;

		// Используется при обновлении графических данных
		public void DrawDataUpdate()
		{
		
			// Если обработчиков нет пропускаем оповещение
			if (DrawDataUpdated != null)
			{
			
				// Вызываем обработчики событий
				DrawDataUpdated(this, new EventArgs());
			
			}
		
		}

	}

}
