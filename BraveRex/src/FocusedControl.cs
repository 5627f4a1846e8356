/*
 * Works on whichever WPF element currently holds keyboard focus: it pushes that element's bound
 * values back to their sources and briefly changes its size so that it lays itself out again.
 * UpdateBindingSource and the parameterless Refresh both get their target from FocusedElement,
 * which returns null when focus is not on a FrameworkElement. The static switch
 * EnableDataContextSwiching only gates UpdateBindingSource: while it is false, that method does
 * nothing and returns 0. Refresh changes Height and/or Width by step and then restores the
 * original value.
 */
using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;

namespace BraveRex
{
    /// <summary>Методы для работы с элементом управления, имеющим фокус ввода</summary>
    public static class FocusedControl
    {
        #region Static Fields
        /// <summary>Признак переключения контекста данных в свойство ввода данных</summary>
        private static bool enableDataContextSwiching = true;
        #endregion

        #region Methods
        /// <summary>Перенос данных из пользовательского интерфейса в свойства объекта источника данных</summary>
        /// <returns>Число обновленных свойств объектов источника данных</returns>
        public static int UpdateBindingSource()
        {
            int result = 0;


            // The count stays 0 when the switch is off, when nothing has focus, or when focus is
            // on an element that is not a FrameworkElement.
            FrameworkElement focusedElement = FocusedControl.EnableDataContextSwiching ? FocusedControl.FocusedElement : null;
            if (focusedElement != null)
            {
                // Only locally set values are enumerated, so a binding applied through a style
                // setter is not pushed or counted.
                LocalValueEnumerator enumerator = focusedElement.GetLocalValueEnumerator();
                while (enumerator.MoveNext())
                {
                    LocalValueEntry entry = enumerator.Current;

                    // IsDataBound is also true for a MultiBinding or PriorityBinding, but
                    // GetBindingExpression returns null for those, so they are skipped by the null
                    // check below.
                    if (BindingOperations.IsDataBound(focusedElement, entry.Property))
                    {
                        BindingExpression bindingExpression = focusedElement.GetBindingExpression(entry.Property);
                        if (bindingExpression != null)
                        {
                            // The source is written now, even when the binding's trigger is
                            // LostFocus, so a TextBox edit reaches the source before focus moves.
                            bindingExpression.UpdateSource();
                            result++;
                        }

                    }
                }
            }



            return result;
        }

        /// <summary>Обновить визуальное состояние потомка</summary>
        /// <param name="direction">Направление изменения размеров элемента</param>
        /// <param name="step">Шаг</param>
        public static bool Refresh(RefreshDirection direction = RefreshDirection.Vertical, Double step = 0.5)
        {
            // Returns false when no FrameworkElement has focus.
            return FocusedControl.Refresh(FocusedControl.FocusedElement, direction, step);
        }

        /// <summary>Обновить визуальное состояние потомка</summary>
        /// <param name="element">Элемент</param>
        /// <param name="direction">Направление изменения размеров элемента</param>
        /// <param name="step">Шаг</param>
        public static bool Refresh(FrameworkElement element, RefreshDirection direction = RefreshDirection.Vertical, Double step = 0.5)
        {
            bool result;

            if (element != null)
            {
                switch (direction)
                {
                    case RefreshDirection.Vertical:
                        {
                            // Height is NaN when the element sizes automatically, so ActualHeight
                            // is used as the base: with NaN and an actual height of 20, step 0.5
                            // sets 20.5 and then restores NaN, keeping automatic sizing.
                            double height = element.Height;
                            element.Height = (Double.IsNaN(height) ? element.ActualHeight : height) + step;
                            // Setting the size and then restoring it forces the element to be
                            // measured again, while its final size setting stays as it was.
                            element.Height = height;
                            break;
                        }
                    case RefreshDirection.Horizontal:
                        {
                            double width = element.Width;
                            element.Width = (Double.IsNaN(width) ? element.ActualWidth : width) + step;
                            element.Width = width;
                            break;
                        }
                    case RefreshDirection.Both:
                        {
                            double height = element.Height;
                            double width = element.Width;
                            element.Height = (Double.IsNaN(height) ? element.ActualHeight : height) + step;
                            element.Width = (Double.IsNaN(width) ? element.ActualWidth : width) + step;
                            // Both dimensions are changed before either is restored, so the
                            // element is resized once in both directions before being put back.
                            element.Height = height;
                            element.Width = width;
                            break;
                        }
                }

                // True for any non-null element, including when direction matches none of the
                // cases and nothing is changed.
                result = true;

            }
            else
            {
                result = false;
            }



            return result;
        }
        #endregion

        #region Properties
        /// <summary>Управляющий элемент, имеющий фокус ввода</summary>
        public static FrameworkElement FocusedElement
        {
            get
            {
                IInputElement focusedElement = Keyboard.FocusedElement;

                // The as cast gives null both when nothing has focus and when the focused element
                // is not a FrameworkElement.
                FrameworkElement result = (focusedElement as FrameworkElement);

                return result;
            }

            set
            {
                // The result of Keyboard.Focus is ignored, so a failed focus attempt goes
                // unnoticed.
                IInputElement result = Keyboard.Focus(value);
            }
        }

        /// <summary>Признак переключения контекста данных в свойство ввода данных</summary>
        public static bool EnableDataContextSwiching
        {
            get => FocusedControl.enableDataContextSwiching;

            set => FocusedControl.enableDataContextSwiching = value;
        }
        #endregion
    }
}
