using System;
using System.Windows.Markup;

namespace EC2.Utils.Extensions
{
    /// <summary>
    /// Класс, используемый для динамической генерации коллекции возможных значение перечисления в
    /// XAML-реализации представлений
    /// </summary>
    public class EnumValuesExtension : MarkupExtension
    {
        /// <summary>
        /// Контруктор предоставляет возможность установить тип перечисления
        /// </summary>
        /// <param name="enumType"></param>
        public EnumValuesExtension(Type enumType)
        {
            // The type is fixed once here; the field is readonly, so every evaluation returns the
            // values of the same enumeration.
            this.EnumType = enumType;
        }
        /// <summary>
        /// Обращение к расширению предоставляет колекцию значений все значения перечисления выбранного типа
        /// </summary>
        /// <param name="serviceProvider"></param>
        /// <returns></returns>
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // Enum.GetValues throws if EnumType is null or not an enumeration type, so a wrong
            // type in markup fails when the extension is evaluated.
            return Enum.GetValues(this.EnumType);
        }

        /// <summary>
        /// Тип перечисления
        /// </summary>
        readonly Type EnumType;
    }
}
