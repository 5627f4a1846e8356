/*
 * Lets the user pick a UI culture, a report culture and a national annex from three combo boxes,
 * whose items carry a culture name string in their Tag. The constructor optionally restyles the
 * dialog, hides items that the current application type excludes, and then preselects the items
 * matching the current Culture settings, recording those names. On the update command, only combos
 * whose selection differs from the recorded names are written back to Culture, and then the dialog
 * closes.
 */
using System;
using System.Windows.Input;
using System.Globalization;
using System.Windows;

namespace BraveRex.Dialogs
{
    /// <summary>
    /// Interaction logic for CulturesDialog.xaml
    /// </summary>
    public partial class CultureSelectorDialog : Window
    {
        /// <summary>
        /// Names recorded by Customize. The update handler compares each selection against them so
        /// that unchanged settings are not reassigned.
        /// </summary>
        string OriginalNationalAnnex;
        string OriginalReportCulture;
        string OriginalUICulture;

        public CultureSelectorDialog(Window owner = null)
        {
            InitializeComponent();
            // Restyling applies only under this application name. It touches the grid itself, its
            // Border children and the Button children of sMainPanel. Other child types keep their
            // XAML styles.
            if (Workspace.GetApplicationName() == "StyledApplication")
            {
                gMainGrid.Style = (System.Windows.Style)Application.Current.Resources["MainGridStyle"];
                foreach (var control in gMainGrid.Children)
                {
                    if (!(control is System.Windows.Controls.Border))
                        continue;
                    (control as System.Windows.FrameworkElement).Style = (System.Windows.Style)Application.Current.Resources["FadingStyle"];
                }
                foreach (var control in sMainPanel.Children)
                {
                    if (!(control is System.Windows.Controls.Button))
                        continue;
                    (control as System.Windows.FrameworkElement).Style = (System.Windows.Style)Application.Current.Resources["FadingStyle"];
                }
            }
            // Without an owner, Owner stays unset and the XAML background is kept.
            if (owner != null)
            {
                this.Owner = owner;
                this.Background = owner.Background;
            }
            // Both blocking methods check the application type first, so at most one of them hides
            // anything. They run before Customize, but hiding only collapses items, so Customize
            // can still select a hidden item if it matches the current culture.
            BlockVariantsEC7FD();
            BlockVariantsEC3SC();
            Customize();
        }

        /// <summary>
        /// Items are matched by comparing their Tag with the Tag of named items such as UIplPL, so
        /// any item sharing that tag string is collapsed too. Items are hidden, not removed, so
        /// their indexes and Tags stay intact.
        /// </summary>
        void BlockVariantsEC7FD()
        {
            if (!(Workspace.GetApplicationType() == AppType.EC7FD))
                return;
            foreach (System.Windows.Controls.ComboBoxItem i in UICultureCombo.Items)
                if ((string)i.Tag == (string)UIplPL.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            foreach (System.Windows.Controls.ComboBoxItem i in ReportCultureCombo.Items)
                if ((string)i.Tag == (string)RCplPL.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            foreach (System.Windows.Controls.ComboBoxItem i in NationalAnnexCombo.Items)
            {
                if ((string)i.Tag == (string)plPL.Tag ||
                    (string)i.Tag == (string)NAnlBE.Tag ||
                    (string)i.Tag == (string)NAbgBG.Tag ||
                    (string)i.Tag == (string)NAdaDK.Tag ||
                    (string)i.Tag == (string)NAfiFI.Tag ||
                    (string)i.Tag == (string)NAptPT.Tag ||
                    (string)i.Tag == (string)NAroRO.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Hides the same UI and report items as BlockVariantsEC7FD, plus a longer set of national
        /// annex items including NAesES, NAdeDE and NAenGB.
        /// </summary>
        void BlockVariantsEC3SC()
        {
            if (!(Workspace.GetApplicationType() == AppType.EC3SC))
                return;
            foreach (System.Windows.Controls.ComboBoxItem i in UICultureCombo.Items)
                if ((string)i.Tag == (string)UIplPL.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            foreach (System.Windows.Controls.ComboBoxItem i in ReportCultureCombo.Items)
                if ((string)i.Tag == (string)RCplPL.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            foreach (System.Windows.Controls.ComboBoxItem i in NationalAnnexCombo.Items)
            {
                if ((string)i.Tag == (string)NAnlBE.Tag ||
                    (string)i.Tag == (string)NAbgBG.Tag ||
                    (string)i.Tag == (string)NAdaDK.Tag ||
                    (string)i.Tag == (string)NAfiFI.Tag ||
                    (string)i.Tag == (string)NAesES.Tag ||
                    (string)i.Tag == (string)NAdeDE.Tag ||
                    (string)i.Tag == (string)NAptPT.Tag ||
                    (string)i.Tag == (string)NAroRO.Tag ||
                    (string)i.Tag == (string)NAenGB.Tag ||
                    (string)i.Tag == (string)plPL.Tag)
                    i.Visibility = System.Windows.Visibility.Collapsed;
            }
        }

        /// <summary>
        /// If no item's Tag matches the current name, that combo is left with no selection. The
        /// update handler's null check then skips it.
        /// </summary>
        void Customize()
        {
            OriginalUICulture = Culture.CurrentCultureName;
            foreach (System.Windows.Controls.ComboBoxItem i in UICultureCombo.Items)
                if ((string)i.Tag == OriginalUICulture)
                    i.IsSelected = true;
            OriginalReportCulture = Culture.CurrentReportCultureName;
            foreach (System.Windows.Controls.ComboBoxItem i in ReportCultureCombo.Items)
                if ((string)i.Tag == OriginalReportCulture)
                    i.IsSelected = true;
            OriginalNationalAnnex = Culture.CurrentNationalAnnexName;
            foreach (System.Windows.Controls.ComboBoxItem i in NationalAnnexCombo.Items)
                if ((string)i.Tag == OriginalNationalAnnex)
                    i.IsSelected = true;
        }

        /// <summary>
        /// Tags are compared as strings, so "en-GB" against "en-GB" counts as unchanged.
        /// CultureInfo.GetCultureInfo throws for an unrecognised name, and in that case Close is
        /// not reached. The three settings are applied in order, so an exception on a later one
        /// leaves the earlier ones already changed.
        /// </summary>
        private void UpdateCultureCommandBindingExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            System.Windows.Controls.ComboBoxItem cb;
            cb = UICultureCombo.SelectedItem as System.Windows.Controls.ComboBoxItem;
            if (cb != null && (string)cb.Tag != OriginalUICulture)
                Culture.CurrentCulture = CultureInfo.GetCultureInfo((string)cb.Tag);
            cb = ReportCultureCombo.SelectedItem as System.Windows.Controls.ComboBoxItem;
            if (cb != null && (string)cb.Tag != OriginalReportCulture)
                Culture.CurrentReportCulture = CultureInfo.GetCultureInfo((string)cb.Tag);
            cb = NationalAnnexCombo.SelectedItem as System.Windows.Controls.ComboBoxItem;
            if (cb != null && (string)cb.Tag != OriginalNationalAnnex)
                Culture.CurrentNationalAnnex = CultureInfo.GetCultureInfo((string)cb.Tag);
            // The dialog closes whether or not anything changed.
            this.Close();
        }

        private void PldNationalAnnexBinding(object sender, System.Windows.RoutedEventArgs e)
        {
            // The drop-down is opened and closed straight away, leaving the visible state as it
            // was. This handler has no other effect.
            UICultureCombo.IsDropDownOpen = true;
            UICultureCombo.IsDropDownOpen = false;
        }

        private void MainWindowActivated(object sender, EventArgs e)
        {

        }
    }
}
