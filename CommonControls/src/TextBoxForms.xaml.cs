using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Forms;

namespace CommonControls
{
    /// <summary>
    /// TextBoxForms.xaml 的交互逻辑
    /// </summary>
    public partial class TextBoxForms : System.Windows.Controls.UserControl
    {
        private System.Windows.Forms.TextBox textBox1;
        public TextBoxForms()
        {
            // InitializeComponent runs first so that formsHost exists before the Windows Forms
            // text box is set as its child.
            InitializeComponent();
            textBox1 = new System.Windows.Forms.TextBox();
            formsHost.Child = textBox1;
        }
        /// <summary>
        /// Reads and writes go straight to the hosted text box's Text, with no separate copy kept.
        /// </summary>
        public string InerrText { get { return textBox1.Text; } set { textBox1.Text=value; } }
    }
}
