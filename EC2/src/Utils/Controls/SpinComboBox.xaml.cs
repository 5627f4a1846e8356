/*
 * A user control that wraps an inner ComboBox, cbItems, with left and right buttons that move the
 * selection back or forward by one item. ItemsSource, SelectedIndex, ItemTemplate and
 * DisplayMemberPath are dependency properties, and SelectedIndex and DisplayMemberPath bind
 * two-way by default. The buttons are enabled or disabled by comparing SelectedIndex with
 * ItemsSource.Count, both when ItemsSource changes and in the selection-changed handler.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace EC2.Utils.Controls
{
    /// <summary>
    /// Логика взаимодействия для SpinComboBox.xaml
    /// </summary>
    public partial class SpinComboBox : UserControl
    {
        #region  Properties 

        public ListCollectionView ItemsSource
        {
            get { return (ListCollectionView)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }
        //Регистрация зависимого свойства
        public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register("ItemsSource", typeof(ListCollectionView),
                typeof(SpinComboBox), new PropertyMetadata(null, DataChanged));
        //Свойство регистрации индекса выбранного элемента
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set
            {
                SetValue(SelectedIndexProperty, value);
            }
        }
        //Регистрация зависимого свойства индекса выбранного элемента
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int),
            typeof(SpinComboBox), new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DataChanged));

        //Свойство задания шаблона данных
        public DataTemplate ItemTemplate
        {
            get { return (DataTemplate)GetValue(ItemTemplateProperty); }
            set { SetValue(ItemTemplateProperty, value); }
        }
        //Регистрация зависимого свойства шаблона данных
        public static readonly DependencyProperty ItemTemplateProperty =
            DependencyProperty.Register("ItemTemplate", typeof(DataTemplate),
            typeof(SpinComboBox), new PropertyMetadata(null, DataChanged));

        //Свойство регистрации пути к отображаемому элементу
        public string DisplayMemberPath
        {
            get { return (string)GetValue(DisplayMemberPathProperty); }
            set { SetValue(DisplayMemberPathProperty, value); }
        }
        //Регистрация зависимого свойства пути к отображаемому элементу
        public static readonly DependencyProperty DisplayMemberPathProperty =
                DependencyProperty.Register("DisplayMemberPath", typeof(string),
                typeof(SpinComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, DataChanged));



        #endregion

        //Обработка события сспользованию механизма зависимых проперти
        public static void DataChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {

        }

        //Геттер поля внутреннего бокса элемента
        public ComboBox ComboBox { get { return cbItems; } }

        public SpinComboBox()
        {
            InitializeComponent();
            // The change callback registered for ItemsSource is empty, so ItemsSource changes are
            // watched through a descriptor subscription instead.
            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(SpinComboBox.ItemsSourceProperty, this.GetType());
            dpd.AddValueChanged(this, (object o, EventArgs a) =>
                {
                    // With no collection, the right button is turned off, but the left one still
                    // follows SelectedIndex. So an index of 2 leaves the left button on.
                    if (ItemsSource == null)
                    {
                        btnRight.IsEnabled = false;
                        if (SelectedIndex > 0)
                            btnLeft.IsEnabled = true;
                        else
                            btnLeft.IsEnabled = false;
                        return;
                    }

                    // The right button is on only when a next item exists. With Count 3 and
                    // SelectedIndex 2, 3 < 3 is false, so it is turned off.
                    if (SelectedIndex + 1 < ItemsSource.Count)
                        btnRight.IsEnabled = true;
                    else
                        btnRight.IsEnabled = false;

                    // An empty collection turns the left button off. Otherwise this path leaves
                    // the left button as it was.
                    if (ItemsSource.Count == 0)
                    {
                        btnLeft.IsEnabled = false;
                        return;
                    }

                });
        }

        //Обработка события изменения выбранного элемента
        private void cbItems_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Unlike the ItemsSource handler, a missing collection turns off both buttons here.
            if (ItemsSource == null)
            {
                btnRight.IsEnabled = false;
                btnLeft.IsEnabled = false;
                return;
            }

            // The control's own SelectedIndex property is read here, not the SelectedIndex of
            // cbItems.
            if (SelectedIndex + 1 < ItemsSource.Count)
                btnRight.IsEnabled = true;
            else
                btnRight.IsEnabled = false;

            if (ItemsSource.Count == 0)
            {
                btnLeft.IsEnabled = false;
                return;
            }

            // The left button is on only above the first item. With SelectedIndex 0 it is turned
            // off.
            if (SelectedIndex > 0)
                btnLeft.IsEnabled = true;
            else
                btnLeft.IsEnabled = false;
        }

        //Метод прокрутки элемента вверх
        private void btnLeft_Click(object sender, RoutedEventArgs e)
        {
            ComboBox box = cbItems;
            // This click does no bounds check. It relies on the button being disabled at index 0,
            // which the selection handler sets.
            box.SelectedIndex = box.SelectedIndex - 1;
        }

        //Метод прокурутки элемента вниз
        private void btnRight_Click(object sender, RoutedEventArgs e)
        {
            ComboBox box = cbItems;
            // This click does no bounds check. It relies on the right button being disabled once
            // SelectedIndex + 1 reaches Count.
            box.SelectedIndex = box.SelectedIndex + 1;
        }


    }
}
