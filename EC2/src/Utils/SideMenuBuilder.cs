/*
 * Fills a side-menu group with one item per value of the enum T. Each item takes its label, icon
 * style and page from the calculation group.
 */
using System;
using EC2.Data.Core;
using BraveRex.SideMenu;

namespace EC2.Utils
{
    public class SideMenuBuilder
    {
        public static void AddSideMenuItemsToGroup<T>(SideMenuGroup group,
            CalculationGroupBase<T> calcGroup)
        {
            // Enum.GetValues throws if T is not an enum.
            foreach (T value in Enum.GetValues(typeof(T)))
            {
                var menu = new SideMenuItem
                {
                    Label = calcGroup.Name(value),
                    ImageStyle = calcGroup.Icon(value),
                };
                menu.Pages.Add(calcGroup.Page(value));
                group.InsertMenuItem(menu);
            }
        }
    }
}
