using System;

namespace EC2.Utils.Extensions
{
    /// <summary>
    /// Контейнер для хранения модели перечисления и исользования его в контролах выбора и отображения
    /// перечислений. Чтобы метод ToString работал корректно, для обновления текста требуется обевление
    /// экземпляра такого класса
    /// </summary>
    public class EnumItem
    {
        /// <summary>
        /// Значение перечисления
        /// </summary>
        private Enum val;

        /// <summary>
        /// Значение перечисления
        /// </summary>
        public System.Enum Enum
        {
            // The value is held as the boxed System.Enum, so any enumeration type can be stored;
            // nothing ties it to Text.
            get { return this.val; }
            set { this.val = value; }
        }

        /// <summary>
        /// Отображое значение перечисления
        /// </summary>
        private string tex;

        /// <summary>
        /// Отображое значение перечисления
        /// </summary>
        public string Text
        {
            get { return this.tex; }
            set { this.tex = value; }
        }

        /// <summary>
        /// Возвращает Значение перечисления. Для того чтобы метод работал корректно, должно быть
        /// обновлено значение свойства Text
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Returns the stored Text as is, so the display text changes only when Text is
            // assigned, not when Enum changes; a null Text yields null here.
            return Text;
        }
    }


}
