/*
 * Builds, for XAML, one EnumItem per value of the stored enum type, keeping each value together
 * with a text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Markup;

namespace EC2.Utils.Extensions
    {
    public class EnumItemsExtension : MarkupExtension
        {
        private readonly Type _enumType;

        public override object ProvideValue(IServiceProvider serviceProvider)
            {
            // GetValues orders values by their underlying numbers, and aliases of one number each
            // appear, so the list may repeat a value.
            var enums = Enum.GetValues(_enumType);
            var list = new List<EnumItem>();

            foreach (var e in enums)
                {
                var item = new EnumItem();
                item.Enum = (Enum) e;
                item.Text = e + "enum_";
                list.Add(item);
                }

            return list;
            }
        }
    }
