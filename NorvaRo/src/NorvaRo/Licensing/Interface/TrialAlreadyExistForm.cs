/*
 * Defines a fixed-size dialog that builds its controls from resources and has a link that hands a
 * composed string to Process.Start, falling back to copying the link text to the clipboard.
 * InitializeComponent builds a nested tree of flow panels: an outer panel holds a content panel
 * and the OK button, and the content panel holds the labels and a contact panel. It also wires
 * both event handlers. Before any instance is used, the static constructor hashes the public key
 * token of an assembly and calls OnTamperDetected without end if the hash differs from a stored
 * value. Most remaining members are static wrappers that cast object arguments to WinForms or
 * reflection types and forward a single call.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using ProtectionRuntime = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG;
using TypeTokenResolver = CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM;

namespace NorvaRo.Licensing.Interface
{
	public class TrialAlreadyExistForm : Form
	{
		private IContainer components;
		private FlowLayoutPanel outerPanel;
		private Button okButton;
		private FlowLayoutPanel contentPanel;
		private Label headerLabel;
		private Label messageLabel;
		private Label detailLabel;
		private FlowLayoutPanel contactPanel;
		private Label contactLabel;
		private LinkLabel contactLinkLabel;
		private Label referenceLabel;

		/// <summary>
		/// The body is empty; pressing the button still closes a modally shown form, because
		/// InitializeComponent sets the button's DialogResult to OK.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void OkButton_Click(object sender, EventArgs e)
		{
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void ContactLinkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			try
			{
				// The target is built from four parts in this order: a ProtectionRuntime string,
				// the link's text, a second ProtectionRuntime string, and the reference label's
				// text. For example, parts "a", "b", "c", "d" give "abcd".
				StartProcess(Concat(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6170), contactLinkLabel.Text, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6188), GetText(referenceLabel)));
			}
			catch
			{
				// Any exception from building or starting the target lands here, and only the link
				// text is copied. Clipboard.SetText rejects an empty string, so an empty link text
				// makes this fallback throw.
				Clipboard.SetText((string)GetText(contactLinkLabel));
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void Dispose(bool disposing)
		{
			// The container is released only on an explicit Dispose, where disposing is true;
			// base.Dispose runs in both cases.
			if (disposing && components != null)
			{
				DisposeObject(components);
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// If the ProtectionRuntime check fails, this returns before any control is created,
		/// leaving every control field null. Each container suspends layout before children are
		/// added, so adding controls does not trigger a relayout. At the end, containers resume
		/// from the outer panel inward without an immediate layout, and then each one runs
		/// PerformLayout explicitly.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void InitializeComponent()
		{
			if (!ProtectionRuntime.MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(124))
			{
				return;
			}
			ComponentResourceManager resources = new ComponentResourceManager(GetTypeFromHandle(ResolveTypeHandle(33554461)));
			outerPanel = new FlowLayoutPanel();
			contentPanel = new FlowLayoutPanel();
			headerLabel = new Label();
			messageLabel = new Label();
			detailLabel = new Label();
			contactPanel = new FlowLayoutPanel();
			contactLabel = new Label();
			contactLinkLabel = new LinkLabel();
			referenceLabel = new Label();
			okButton = new Button();
			SuspendControlLayout(outerPanel);
			SuspendControlLayout(contentPanel);
			contactPanel.SuspendLayout();
			SuspendFormLayout(this);
			ApplyResources(resources, outerPanel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6210));
			AddControl(GetControls(outerPanel), contentPanel);
			AddControl(outerPanel.Controls, okButton);
			SetName(outerPanel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6246));
			ApplyResources(resources, contentPanel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6282));
			contentPanel.BackColor = GetWindowColor();
			AddControl(GetControls(contentPanel), headerLabel);
			AddControl(contentPanel.Controls, messageLabel);
			AddControl(GetControls(contentPanel), detailLabel);
			AddControl(GetControls(contentPanel), contactPanel);
			AddControl(GetControls(contentPanel), referenceLabel);
			contentPanel.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6318);
			ApplyResources(resources, headerLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6354));
			SetName(headerLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6380));
			ApplyResources(resources, messageLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6406));
			messageLabel.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6434);
			ApplyResources(resources, detailLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6462));
			SetName(detailLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6488));
			ApplyResources(resources, contactPanel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6514));
			AddControl(GetControls(contactPanel), contactLabel);
			AddControl(GetControls(contactPanel), contactLinkLabel);
			SetName(contactPanel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6550));
			ApplyResources(resources, contactLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6586));
			SetName(contactLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6606));
			ApplyResources(resources, contactLinkLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6626));
			SetName(contactLinkLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6642));
			SetTabStop(contactLinkLabel, true);
			contactLinkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(ContactLinkLabel_LinkClicked);
			ApplyResources(resources, referenceLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6658));
			SetName(referenceLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6688));
			ApplyResources(resources, okButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6718));
			okButton.DialogResult = DialogResult.OK;
			SetName(okButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6728));
			SetUseVisualStyleBackColor(okButton, true);
			AddClickHandler(okButton, new EventHandler(OkButton_Click));
			SetAcceptButton(this, okButton);
			ApplyResources(resources, this, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6738));
			SetAutoScaleMode(this, AutoScaleMode.Font);
			AddControl(GetFormControls(this), outerPanel);
			SetFormBorderStyle(this, FormBorderStyle.FixedDialog);
			MaximizeBox = false;
			SetMinimizeBox(this, false);
			SetFormName(this, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(6752));
			SetShowIcon(this, false);
			SetShowInTaskbar(this, false);
			ResumeControlLayout(outerPanel, false);
			outerPanel.PerformLayout();
			ResumeControlLayout(contentPanel, false);
			PerformControlLayout(contentPanel);
			ResumeControlLayout(contactPanel, false);
			PerformControlLayout(contactPanel);
			ResumeFormLayout(this, false);
			PerformFormLayout(this);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		static TrialAlreadyExistForm()
		{
			// The assembly's public key token is converted to Base64, hashed with a fixed salt
			// through ProtectionRuntime, and compared by value with a stored hash.
			if (NotEqual(ComputeTokenHash(ToBase64(GetPublicKeyToken(GetAssemblyName(GetTypeOfHandle(ResolveTypeHandle(33554461)).Assembly))), "ewVWwuiaR"), "dYGCX1GkvfJEEXxMFMfbopITmJ/vIHbg/PJC2Nfw4YY="))
			{
				// Nothing breaks this loop, so type initialization never finishes on a mismatch
				// unless OnTamperDetected itself leaves by throwing or ending the process.
				while (true)
				{
					OnTamperDetected();
				}
			}
		}

		/// <summary>
		/// Returns Control.Text boxed as object; a non-Control argument throws
		/// InvalidCastException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetText(object control)
		{
			return ((Control)control).Text;
		}

		/// <summary>
		/// Each argument is cast to string, and a null part concatenates as empty, so Concat("a",
		/// "b", null, "d") returns "abd".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object Concat(object first, object second, object third, object fourth)
		{
			return ((string)first + (string)second + (string)third + (string)fourth);
		}

		/// <summary>
		/// Returns the started Process, or null when Process.Start reuses an existing process.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object StartProcess(object fileName)
		{
			return Process.Start((string)fileName);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		/// <summary>
		/// Resolves a numeric token to a type handle through TypeTokenResolver; both the resource
		/// manager and the static constructor pass the same token.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return TypeTokenResolver.e53w34m968awCm9P85taUZe(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendControlLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SuspendFormLayout(object control)
		{
			((Control)control).SuspendLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ApplyResources(object resources, object value, object objectName)
		{
			((ComponentResourceManager)resources).ApplyResources(value, (string)objectName);
		}

		/// <summary>
		/// Identical to GetFormControls; the two differ only in which call sites use them.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetControls(object control)
		{
			return ((Control)control).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddControl(object controls, object control)
		{
			((Control.ControlCollection)controls).Add((Control)control);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Color GetWindowColor()
		{
			return SystemColors.Window;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetTabStop(object linkLabel, bool value)
		{
			((LinkLabel)linkLabel).TabStop = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetUseVisualStyleBackColor(object button, bool value)
		{
			((ButtonBase)button).UseVisualStyleBackColor = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddClickHandler(object control, object handler)
		{
			((Control)control).Click += (EventHandler)handler;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAcceptButton(object form, object button)
		{
			((Form)form).AcceptButton = (IButtonControl)button;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetAutoScaleMode(object container, AutoScaleMode mode)
		{
			((ContainerControl)container).AutoScaleMode = mode;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetFormControls(object control)
		{
			return ((Control)control).Controls;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormBorderStyle(object form, FormBorderStyle style)
		{
			((Form)form).FormBorderStyle = style;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetMinimizeBox(object form, bool value)
		{
			((Form)form).MinimizeBox = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetFormName(object control, object name)
		{
			((Control)control).Name = (string)name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShowIcon(object form, bool value)
		{
			((Form)form).ShowIcon = value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetShowInTaskbar(object form, bool value)
		{
			((Form)form).ShowInTaskbar = value;
		}

		/// <summary>
		/// Passing false defers layout, which is why InitializeComponent follows each call with an
		/// explicit PerformLayout.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeControlLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformControlLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void ResumeFormLayout(object control, bool performLayout)
		{
			((Control)control).ResumeLayout(performLayout);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void PerformFormLayout(object control)
		{
			((Control)control).PerformLayout();
		}

		/// <summary>
		/// Same behavior as GetTypeFromHandle; this one serves only the static constructor's check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static Type GetTypeOfHandle(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAssemblyName(object assembly)
		{
			return ((Assembly)assembly).GetName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetPublicKeyToken(object assemblyName)
		{
			return ((AssemblyName)assemblyName).GetPublicKeyToken();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToBase64(object bytes)
		{
			return Convert.ToBase64String((byte[])bytes);
		}

		/// <summary>
		/// The salt is passed straight to ProtectionRuntime, which produces the hash that is
		/// compared with the stored value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ComputeTokenHash(object value, object salt)
		{
			return ProtectionRuntime.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)value, (string)salt);
		}

		/// <summary>
		/// Uses string value equality, so two equal strings in distinct instances compare as equal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool NotEqual(object first, object second)
		{
			return (string)first != (string)second;
		}

		/// <summary>
		/// The only caller is the static constructor's endless loop.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void OnTamperDetected()
		{
			ProtectionRuntime.ce4DmfsmSrOT856tDgfrkMb();
		}
	}
}
