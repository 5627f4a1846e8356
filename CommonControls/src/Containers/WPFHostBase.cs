/*
 * Provides a Windows Forms window that shows a single WPF control through an ElementHost inside a
 * panel. The constructor builds that layout from resources. SetHostedControl then records the
 * control and, when it is not null, makes it the host's child. When disposing, the window also
 * releases its component container if there is one.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.Integration;

using System.Runtime.CompilerServices;

using Control = System.Windows.Controls.Control;

namespace CommonControls.Containers
{
	public partial class WPFHostBase : Form
	{
		private Control hostedControl;

		private IContainer components;

		private Panel panel;

		private ElementHost elementHost;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public WPFHostBase()
		{
			InitializeHost(this);
			this.InitializeComponent();
		}

		/// <summary>
		/// Start-up hook of the hosting window; it has nothing to prepare.
		/// </summary>
		static void InitializeHost(Form host)
		{
		}

		protected override bool ShowWithoutActivation
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returning true lets the window appear without being activated, so focus stays
				// with the window that had it.
				return true;
			}
		}

		protected Control HostedControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return this.hostedControl;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				this.hostedControl = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void SetHostedControl(Control ctl)
		{
			try
			{
				this.HostedControl = ctl;
				if (this.HostedControl != null)
				{
					// A null control is still recorded, but the host's current child stays
					// unchanged.
					this.elementHost.Child = this.HostedControl;
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(WPFHostBase));
			this.panel = new Panel();
			this.elementHost = new ElementHost();
			this.panel.SuspendLayout();
			this.SuspendLayout();
			this.panel.AccessibleDescription = null;
			this.panel.AccessibleName = null;
			resources.ApplyResources(this.panel, "panel");
			this.panel.BackgroundImage = null;
			this.panel.Controls.Add(this.elementHost);
			this.panel.Font = null;
			this.panel.Name = "panel";
			this.elementHost.AccessibleDescription = null;
			this.elementHost.AccessibleName = null;
			resources.ApplyResources(this.elementHost, "elementHost");
			this.elementHost.BackgroundImage = null;
			this.elementHost.Font = null;
			this.elementHost.Name = "elementHost";
			this.elementHost.Child = null;
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.BackgroundImage = null;
			this.Controls.Add(this.panel);
			this.Font = null;
			this.Name = "WPFHostBase";
			this.panel.ResumeLayout(false);
			this.panel.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
