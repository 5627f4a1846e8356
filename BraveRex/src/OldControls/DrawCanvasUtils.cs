namespace BraveRex.OldControls
{
	// Класс набора различных инструментов
	using System.Collections.Generic;
	using System.Windows;
	using System.Windows.Controls;

	using System;
	using System.Windows.Documents;
	using System.Resources;
	using System.Runtime;
	using System.Runtime.CompilerServices;

	/// <summary>
	/// Static geometry helpers for canvas drawing. They hold no state, so calls are independent of
	/// each other.
	/// </summary>
	public class DrawCanvasUtils
	{

		// Метод для изменения точки привязки текста
		// insP - точка привязки изменяемого элемента
		// transPoint - переменная хранящая координаты точки привязки
		// scaleFack - вес для пропорционального смещения точки привязки
		public static void ModifyTransPoint(Point insP, ref Point transPoint, double scaleFack)
		{
		
			// Временная точка для хранения информации данных
			Point ptmp = transPoint;
		
			// Интервал смещения в координатах
			double sdx = (insP.X - ptmp.X) * scaleFack, sdy = (insP.Y - ptmp.Y) * scaleFack;
		
			// Корректируем координаты точки привязки
			ptmp.X = insP.X - sdx;
			// Each coordinate becomes insP minus the scaled offset. For example, insP (10,10),
			// transPoint (0,0) and scaleFack 0.5 give (5,5). A scaleFack of 1 gives the transPoint
			// itself, and 0 gives insP.
			ptmp.Y = insP.Y - sdy;
		
			// Устанавливаем новую точку привязки
			transPoint = ptmp;
		
		}

		// Метод для получения размеров текста объекта TextBlock
		// tb - объект для расчетов
		// textLength - переменная для хранения длины текста
		// textHeight - переменная для хранения высоты текста
		public static void GetTextBlockSize(TextBlock tb, ref double textLength, ref double textHeight)
		{
		
			// Создаем объект TextBlock для расчетов
			TextBlock tmp = new TextBlock();
		
			// Задаем тестовую строку в расчетный элемент TextBlock
			tmp = tb;
		
			// Определяем размеры текста в расчетном элементе
			tmp.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
		
			// Получаем размеры тестовой строки
			Size s = tmp.DesiredSize;
		
			// Определяем длину тестовой строки
			textLength = s.Width;
		
			// Определяем высоту тестовой строки
			textHeight = s.Height;
		
		}

		// Метод для получения координат точек окружности
		// radius - радиус окружности
		// rotAng - угол поворота начала координат окружности
		// center - точка центра окружности
		// count - количество точек окружности
		public static List<Point> GetCirclePoints(double radius, double rotAng, Point center, int count)
		{
		
			// Задаем множество точек окружности
			List<Point> points = new List<Point>();
			// If count is zero or negative, the loop never runs and an empty list is returned.
			// Double division by zero gives infinity rather than throwing.
			points.Clear();
		
			// Задаем шаг между точками
			double sstp = (2 * Math.PI / count);
		
			// Задаем начальный угол в радианах
			double srdng = rotAng / 180 * Math.PI;
		
			// Задаем рабочую точку сразу возвращаем начало координат окружности
			Point ptmp = new Point(0, 0);
		
			// Задаем точки окружности
			for (int i = 0; i < count; i++)
			{
			
				// Вычисляем координаты точки
				ptmp.X = center.X + radius * Math.Cos(srdng);
				// Angles start at rotAng degrees and advance by 360/count. For example, count 4
				// with rotAng 90 places points at 90, 180, 270 and 360 degrees. WPF's Y axis
				// points down, so increasing angles run clockwise on screen.
				ptmp.Y = center.Y + radius * Math.Sin(srdng);
				
				// Добавляем точку в множество
				points.Add(new Point(ptmp.X, ptmp.Y));
			
				// Изменяем угол на шаг
				srdng += sstp;
			
			}
		
			// Возвращаем множество сформированных точек круга
			return points;
		
		}

	}

}
