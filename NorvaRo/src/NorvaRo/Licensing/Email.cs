/*
 * Shows a fixed dialog with one text box; OK or Cancel records the choice in mail_ok and closes
 * the form, so callers read mail_ok and GetMail after it closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace NorvaRo.Licensing
{
	public class Email : Form
	{
		/// <summary>
		/// Stays false unless OK was clicked, since Cancel also resets it to false.
		/// </summary>
		public bool mail_ok;

		private IContainer components;

		private TextBox txt;

		private Button btn_ok;

		private Button btn_cancel;

		public Email()
		{
			mail_ok = false;
			InitializeComponent();
		}

		public string GetMail()
		{
			return txt.Text;
		}

		private void btn_ok_Click(object sender, EventArgs e)
		{
			mail_ok = true;
			Close();
		}

		private void Email_Load(object sender, EventArgs e)
		{
		}

		private void btn_cancel_Click(object sender, EventArgs e)
		{
			mail_ok = false;
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Email));
			txt = new TextBox();
			btn_ok = new Button();
			btn_cancel = new Button();
			SuspendLayout();
			resources.ApplyResources(txt, "axTextBoxMain2");
			txt.Name = "txt";
			resources.ApplyResources(btn_ok, "axMainButton3");
			btn_ok.Name = "btn_ok";
			btn_ok.UseVisualStyleBackColor = true;
			btn_ok.Click += btn_ok_Click;
			resources.ApplyResources(btn_cancel, "axMainButton4");
			btn_cancel.Name = "btn_cancel";
			btn_cancel.UseVisualStyleBackColor = true;
			btn_cancel.Click += btn_cancel_Click;
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			ControlBox = false;
			Controls.Add(btn_cancel);
			Controls.Add(btn_ok);
			Controls.Add(txt);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			Name = "Email";
			Load += Email_Load;
			ResumeLayout(false);
			PerformLayout();
		}
	}
}
