/*
 * Reads a value by following a dot-separated chain of property names with reflection. For example,
 * "Owner.Name" reads Owner from data and then Name from that result. The result is null when data
 * is null, when the path contains no names, when a name is not found, or when an intermediate
 * value is null. A null propertyName throws at Split.
 */
using System;
using System.Reflection;

namespace BraveRex
{
    /// <summary>Методы для работы с отражениями</summary>
    public static class Reflections
    {
        #region Static Fields
        /// <summary>Символ точки</summary>
        private static char[] dot = { '.' };
        #endregion

        #region Methods
        /// <summary>Получить данные для указанного свойства объекта, последовательно проходя по цепочке имен свойств, разделенных точкой</summary>
        /// <param name="data">Объект</param>
        /// <param name="propertyName">Имя свойства</param>
        /// <returns>Данные свойства объекта</returns>
        public static Object GetPropertyData(Object data, String propertyName)
        {
            Object result = null;

            if (data != null)
            {
                // Empty segments are dropped, so "A..B" and ".A." act like "A.B" and "A".
                String[] refs = propertyName.Split(dot, StringSplitOptions.RemoveEmptyEntries);
                if (refs.Length > 0)
                {
                    for (Int32 index = 0; index < refs.Length; index++)
                    {
                        // Each step looks up the property on the runtime type of the current
                        // value, not on its declared type.
                        PropertyInfo refInfo = data.GetType().GetProperty(refs[index]);
                        if (refInfo == null)
                        {
                            // A missing property name gives a null result instead of an exception.
                            data = null;
                            break;
                        }

                        data = refInfo.GetValue(data, null);
                        if (data == null)
                        {
                            break;
                        }
                    }
                    result = data;
                }
            }

            return result;
        }
        #endregion
    }
}
