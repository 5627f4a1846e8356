/*
 * Builds a fixed-border dialog whose OK button closes it with DialogResult.OK. Clicking its
 * contact link starts a process built from the link text and the license info text, or copies the
 * link text to the clipboard if that fails.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace NorvaRo.Licensing.Interface
{
	public partial class TrialAlreadyExistForm : Form
	{
		private IContainer components;
		private FlowLayoutPanel licensePanel;
		private Button dialogOKButton;
		private FlowLayoutPanel infoPanel;
		private Label trialAlreadyExistMessageLabel;
		private Label messageLabel;
		private Label infoLabel;
		private FlowLayoutPanel contactPanel;
		private Label contactLabel;
		private LinkLabel trialAlreadyExistLinkLabel;
		private Label licenseInfoLabel;

		public TrialAlreadyExistForm()
		{
			AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
			this.InitializeComponent();
		}

		void okButtonClick(object sender, EventArgs e)
		{
		}

		void trialAlreadyExistLinkLabelLinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The target joins two string-table entries with the link text and the license
				// info label text, in that order.
				Process.Start(string.Concat(StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6176), this.trialAlreadyExistLinkLabel.Text, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6194), this.licenseInfoLabel.Text));
			}
			catch
			{
				// Any failure to start is swallowed, and the link text is copied instead.
				Clipboard.SetText(this.trialAlreadyExistLinkLabel.Text);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// InitializeComponent never assigns components, so it stays null here unless set
			// elsewhere.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Designer code

		/// <summary>
		/// Layout is suspended on each panel and the form while resources apply, then resumed so
		/// sizes settle once.
		/// </summary>
		void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(TrialAlreadyExistForm));
			this.licensePanel = new FlowLayoutPanel();
			this.infoPanel = new FlowLayoutPanel();
			this.trialAlreadyExistMessageLabel = new Label();
			this.messageLabel = new Label();
			this.infoLabel = new Label();
			this.contactPanel = new FlowLayoutPanel();
			this.contactLabel = new Label();
			this.trialAlreadyExistLinkLabel = new LinkLabel();
			this.licenseInfoLabel = new Label();
			this.dialogOKButton = new Button();
			this.licensePanel.SuspendLayout();
			this.infoPanel.SuspendLayout();
			this.contactPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// licensePanel
			// 
			componentResourceManager.ApplyResources(this.licensePanel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6216));
			this.licensePanel.Controls.Add(this.infoPanel);
			this.licensePanel.Controls.Add(this.dialogOKButton);
			this.licensePanel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6252);
			// 
			// infoPanel
			// 
			componentResourceManager.ApplyResources(this.infoPanel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6288));
			this.infoPanel.BackColor = SystemColors.Window;
			this.infoPanel.Controls.Add(this.trialAlreadyExistMessageLabel);
			this.infoPanel.Controls.Add(this.messageLabel);
			this.infoPanel.Controls.Add(this.infoLabel);
			this.infoPanel.Controls.Add(this.contactPanel);
			this.infoPanel.Controls.Add(this.licenseInfoLabel);
			this.infoPanel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6324);
			// 
			// trialAlreadyExistMessageLabel
			// 
			componentResourceManager.ApplyResources(this.trialAlreadyExistMessageLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6360));
			this.trialAlreadyExistMessageLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6386);
			// 
			// messageLabel
			// 
			componentResourceManager.ApplyResources(this.messageLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6412));
			this.messageLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6440);
			// 
			// infoLabel
			// 
			componentResourceManager.ApplyResources(this.infoLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6468));
			this.infoLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6494);
			// 
			// contactPanel
			// 
			componentResourceManager.ApplyResources(this.contactPanel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6520));
			this.contactPanel.Controls.Add(this.contactLabel);
			this.contactPanel.Controls.Add(this.trialAlreadyExistLinkLabel);
			this.contactPanel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6556);
			// 
			// contactLabel
			// 
			componentResourceManager.ApplyResources(this.contactLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6592));
			this.contactLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6612);
			// 
			// trialAlreadyExistLinkLabel
			// 
			componentResourceManager.ApplyResources(this.trialAlreadyExistLinkLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6632));
			this.trialAlreadyExistLinkLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6648);
			this.trialAlreadyExistLinkLabel.TabStop = true;
			this.trialAlreadyExistLinkLabel.LinkClicked += this.trialAlreadyExistLinkLabelLinkClicked;
			// 
			// licenseInfoLabel
			// 
			componentResourceManager.ApplyResources(this.licenseInfoLabel, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6664));
			this.licenseInfoLabel.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6694);
			// 
			// dialogOKButton
			// 
			componentResourceManager.ApplyResources(this.dialogOKButton, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6724));
			this.dialogOKButton.DialogResult = DialogResult.OK;
			this.dialogOKButton.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6734);
			this.dialogOKButton.UseVisualStyleBackColor = true;
			this.dialogOKButton.Click += this.okButtonClick;
			// 
			// TrialAlreadyExistForm
			// 
			this.AcceptButton = this.dialogOKButton;
			componentResourceManager.ApplyResources(this, StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6744));
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.licensePanel);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.StringHelper.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6758);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.licensePanel.ResumeLayout(false);
			this.licensePanel.PerformLayout();
			this.infoPanel.ResumeLayout(false);
			this.infoPanel.PerformLayout();
			this.contactPanel.ResumeLayout(false);
			this.contactPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}
}
