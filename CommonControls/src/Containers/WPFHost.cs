/*
 * Wraps a typed WPF control in the Windows Forms window that the base class builds. The
 * constructor sets the title and the optional icon, then stores the control and places it in the
 * base's element host. HostedControl casts the base's untyped control back to T.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using System.Runtime.CompilerServices;

using Control = System.Windows.Controls.Control;

namespace CommonControls.Containers
{
	public class WPFHost<T> : WPFHostBase where T : Control
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WPFHost(T control, string title, Icon icon)
		{
			this.Initialize(control, title, icon);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(Control control, string title, Icon icon)
		{
			this.Text = title;
			// A null icon leaves the form's default icon in place.
			if (icon != null)
			{
				this.Icon = icon;
			}
			this.SetControl((T)((object)control));
		}

		public T HostedControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (T)((object)base.HostedControl);
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.HostedControl = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetControl(T ctl)
		{
			try
			{
				this.HostedControl = ctl;
				if (this.HostedControl != null)
				{
					this.SetHostedControl(ctl);
				}
			}
			catch (Exception ex)
			{
				// An exception while storing or placing the control is shown in a message box
				// instead of being thrown, so construction still completes.
				MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}
	}
}
