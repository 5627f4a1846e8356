/*
 * Shows a licensing dialog that reports the current protection state and lets the user activate,
 * borrow, return, update, stop or reset a licence, or request a trial. Each action button passes
 * the work to a ProtTools instance, then calls UpdateDisplay. UpdateDisplay rebuilds the info list
 * and the enabled state of the controls from the static ProtStruct.PROD_PROTTYP_VAL and the
 * instance flags. Each action that reaches ProtTools also sets the public mustReInit flag. The
 * info list is owner-drawn, so entries wrapped in MyListBoxItem can carry their own colour.
 */
#region

using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using NorvaRo.Licensing.Interface;
using ProtectionRuntime = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG;

#endregion

namespace NorvaRo.Licensing
{
  public class ProtF : Form
  {
    #region Constructeurs

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ProtF()
    {
      // Runs once, before the form is first used. The assembly's public key token is
      // Base64-encoded and passed with a salt string to the runtime. If the result differs from
      // the fixed expected string, the constructor keeps calling the runtime method in an endless
      // loop and type initialization does not complete.
      var tmp = Convert.ToBase64String(typeof(ProtF).Assembly.GetName().GetPublicKeyToken());
      string result = ProtectionRuntime.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(tmp, "YOUR_INTEGRITY_SALT");
      if (result != "vlHSEatF24voboPHzYIblb/GvAqrdOZIlGUupTuWUoI=")
        while (true) ProtectionRuntime.ce4DmfsmSrOT856tDgfrkMb();
    }

    #endregion

    #region Fields

    private ProtStruct protStruct;
    private ProtTools protTools;
    /// <summary>
    /// Starts false and is only ever set to true here, after an action has reached ProtTools, so it
    /// stays true for any code that reads it after the dialog closes.
    /// </summary>
    public bool mustReInit = false;
    private IContainer components;
    private GroupBox infoGroupBox;
    private ListBox infoListBox;
    private GroupBox actionGroupBox;
    private TextBox userCodeTextBox;
    private Label userCodeLabel;
    private Button returnButton;
    private Button borrowButton;
    private Button updateButton;
    private Button activateButton;
    private Button closeButton;
    private Button stopButton;
    private Button systemInfoButton;
    private Button trialButton;

    private string systemInfoText;

    private Button resetButton;
    private ToolTip toolTip;

    #endregion

    #region Méthodes

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void closeButton_Click(object sender, EventArgs e)
    {
      Close();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void activateButton_Click(object sender, EventArgs e)
    {
      // ActivateProt takes no argument, so the typed code is published through the static
      // ProtStruct.USER_CODE_VAL before the call. UpdateDisplay then writes the stored value back
      // into the text box.
      ProtStruct.USER_CODE_VAL = userCodeTextBox.Text;
      protTools.ActivateProt();
      UpdateDisplay();
      mustReInit = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void returnButton_Click(object sender, EventArgs e)
    {
      protTools.ReturnProt();
      UpdateDisplay();
      mustReInit = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void borrowButton_Click(object sender, EventArgs e)
    {
      protTools.BorrowProt();
      UpdateDisplay();
      mustReInit = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateButton_Click(object sender, EventArgs e)
    {
      protTools.UpdateProt();
      UpdateDisplay();
      mustReInit = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void stopButton_Click(object sender, EventArgs e)
    {
      // Needs an explicit Yes; on No nothing is called and mustReInit keeps its value.
      var r = MessageBox.Show(ProtMessages.TXT_ERR_STOP_Msg, ProtMessages.TXT_ERR_STOP_Hdr, MessageBoxButtons.YesNo);
      if (r == DialogResult.Yes)
      {
        protTools.StopProt();
        UpdateDisplay();
        mustReInit = true;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateDisplay()
    {
      userCodeTextBox.Text = ProtStruct.USER_CODE_VAL;
      // The list is cleared first so that calling this after every action does not stack old
      // entries.
      infoListBox.Items.Clear();

      // An unset protection type, or IsHardDongle(true) returning false, reduces the list to one
      // error line and skips the user, date, version and module lines. The button states further
      // down are still recomputed.
      if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NONE || !protTools.IsHardDongle(true))
      {
        infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_ERR);
      }
      else
      {
        infoListBox.Items.Add(ProtMessages.TXT_DLG_USER + protStruct.USER_NAME_VAL);
        switch (ProtStruct.PROD_PROTTYP_VAL)
        {
          case ProtStruct.PROT_TYP.PROT_TYP_SINGLE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_1);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_FA);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_FN);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_DONGLE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_D);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_TRIAL:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_T);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_NET);
            break;
          case ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_NETN);
            break;
          default:
            infoListBox.Items.Add(ProtMessages.TXT_DLG_PROTTYP_ERR);
            break;
        }

        // Date, version and module lines are only shown when the type is neither inactive floating
        // nor inactive network.
        if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE
            && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE)
        {
          // The date line is wrapped in MyListBoxItem so infoListBox_DrawItem paints it black when
          // the date check passed and red when it failed.
          if (protStruct.DATE_IS_OK)
            infoListBox.Items.Add(new MyListBoxItem(Color.Black,
              string.Concat(ProtMessages.TXT_DLG_DATE, protStruct.PROD_DATE_VAL,
                            ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3464), ProtMessages.TXT_ERR_ProtOK)));
          else
            infoListBox.Items.Add(new MyListBoxItem(Color.Red,
              string.Concat(ProtMessages.TXT_DLG_DATE, protStruct.PROD_DATE_VAL,
                            ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3470), ProtMessages.TXT_ERR_ProtNot)));

          // The version line is a plain string, so it is drawn in the default black whatever
          // VERSION_IS_OK says; only its suffix text changes.
          infoListBox.Items.Add(ProtMessages.TXT_DLG_VERSION + protStruct.PROD_VER_MAX_VAL
                                + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3476)
                                + (protStruct.VERSION_IS_OK ? ProtMessages.TXT_ERR_ProtOK : ProtMessages.TXT_ERR_ProtNot));

          string s = ProtMessages.TXT_DLG_MODULES;
          // Each index below MOD_NUM whose MOD_CODE_VAL flag is true appends that module's name
          // from the list matching the current UI culture, falling back to the English list. For
          // example, with MOD_NUM 3 and flags true, false, true, modules 0 and 2 are appended. If
          // GLOBAL_INIT_OK is false, nothing is appended and the line holds only the heading.
          for (int i = 0; i < protTools.prodVal.MOD_NUM; i++)
          {
            if (!protStruct.GLOBAL_INIT_OK || !protTools.prodVal.MOD_CODE_VAL[i]) continue;
            string culture = Thread.CurrentThread.CurrentUICulture.Name;
            if (culture == ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3482))
              s = s + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3524) + protTools.prodVal.MOD_NAMES_PL[i];
            else if (culture == ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3496))
              s = s + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3530) + protTools.prodVal.MOD_NAMES_FR[i];
            else if (culture == ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3510))
              s = s + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3536) + protTools.prodVal.MOD_NAMES_RU[i];
            else
              s = s + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3542) + protTools.prodVal.MOD_NAMES_EN[i];
          }
          infoListBox.Items.Add(s);
        }
      }

      // Stop is disabled for the six types listed and stays enabled for every other value,
      // including PROT_TYP_ERROR.
      stopButton.Enabled = ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_DONGLE
                           && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE
                           && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NONE
                           && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE
                           && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_INACTIVE
                           && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
      borrowButton.Enabled = ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE;
      returnButton.Enabled = ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_FLOAT_ACTIVE
                             && protStruct.GLOBAL_INIT_OK;
      // Activation is offered only with no protection or a trial; the code box below is editable
      // in those same cases, or when no user code is stored.
      activateButton.Enabled = ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NONE
                               || ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
      // The trial request is only possible in the PROT_TYP_ERROR state.
      trialButton.Enabled = ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_ERROR;
      updateButton.Enabled = ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NONE
                             && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE
                             && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
      userCodeTextBox.Enabled = ProtStruct.USER_CODE_VAL == null
                                || ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NONE
                                || ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_TRIAL;
      Text = ProtMessages.TXT_Title + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3548)
             + protTools.prodVal.PROD_NAME + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3556);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void systemInfoButton_Click(object sender, EventArgs e)
    {
      string[] Infos;
      int count;
      string fichier;

      // GetTempFileName creates an empty file, and FileMode.Create truncates it before writing.
      fichier = Path.GetTempFileName();
      protTools.GetSystemInfo(out Infos, out count);
      using (StreamWriter streamWriter = new StreamWriter(File.Open(fichier, FileMode.Create)))
      {
        // Only the first count entries of Infos are written, followed by a blank line, a heading
        // line from the runtime and every collected log entry.
        for (int index = 0; index < count; ++index)
          streamWriter.WriteLine(Infos[index]);
        streamWriter.WriteLine("");
        streamWriter.WriteLine(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3562));
        if (ProtTools.LogInfo.LogList != null)
          for (int i = 0; i < ProtTools.LogInfo.LogList.Count; i++)
            streamWriter.WriteLine(ProtTools.LogInfo.LogList[i]);
      }
      // Runs only after the using block has disposed the writer, so the file is flushed and closed
      // before another process opens it. The path is quoted so that spaces in it stay one
      // argument.
      Process.Start(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3602), "\"" + fichier + "\"");
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool IsValidMail(string mail)
    {
      bool result;
      try
      {
        // The MailAddress constructor throws on a null, empty or malformed address, and the catch
        // turns that into false. A well-formed address is still rejected if it contains the
        // runtime-provided substring.
        MailAddress mailAddress = new MailAddress(mail);
        result = !mail.Contains(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3628));
      }
      catch { result = false; }
      return result;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void trialButton_Click(object sender, EventArgs e)
    {
      Email email = new Email();
      email.ShowDialog();
      // If the e-mail dialog was not confirmed, the method returns without touching ProtTools or
      // mustReInit.
      if (!email.mail_ok) return;

      string mail = email.GetMail();
      if (!IsValidMail(mail))
      {
        ProtTools.ErrorMessage(ProtTools.ErrId.ERR_BadMail, mail, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3640));
        return;
      }

      // The request sent to TrialProt is the address, a runtime-provided separator and the current
      // product version joined in that order.
      string request = mail + ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3634);
      request = request + protTools.prodVal.PROD_VER_CUR_VAL;
      protTools.TrialProt(request, mail);
      UpdateDisplay();
      mustReInit = true;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ProtF_Load(object sender, EventArgs e)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void resetButton_Click(object sender, EventArgs e)
    {
      DialogResult result = MessageBox.Show(ProtMessages.TXT_ERR_RESET_Msg, ProtMessages.TXT_ERR_RESET_Hdr,
                                            MessageBoxButtons.YesNo);
      if (result == DialogResult.Yes)
      {
        // Needs confirmation; RetNetProt runs before FileProt(2), and the display is refreshed
        // only after both calls.
        protTools.RetNetProt();
        protTools.FileProt(2);
        UpdateDisplay();
        mustReInit = true;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void infoListBox_DrawItem(object sender, DrawItemEventArgs e)
    {
      var listBox = sender as ListBox;
      // Items are either MyListBoxItem, drawn in their own colour, or plain strings, drawn in
      // black. Any other object is drawn as an empty string.
      object m = listBox.Items[e.Index];
      Color c = Color.Black;
      string mtext = string.Empty;

      if (m is MyListBoxItem)
      {
        mtext = (m as MyListBoxItem).Message;
        c = (m as MyListBoxItem).ItemColor;
      }
      if (m is string)
      {
        mtext = m.ToString();
      }
      // The background is painted before the text so the selection highlight appears behind the
      // entry.
      e.DrawBackground();
      e.Graphics.DrawString(mtext, listBox.Font, new SolidBrush(c), e.Bounds);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ProtF_Shown(object sender, EventArgs e)
    {
      // Runs after the form is visible. Only a trial whose date check failed opens the modal
      // TrialAlreadyExistForm, which the using block disposes once it closes.
      if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_TRIAL) return;
      if (protStruct.DATE_IS_OK) return;
      using (TrialAlreadyExistForm trialAlreadyExistForm = new TrialAlreadyExistForm())
        trialAlreadyExistForm.ShowDialog();
    }
    #endregion

    #region Code généré par le Concepteur Windows Form
    /// <summary>
    ///  Nettoyage des ressources utilisées.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // components holds the ToolTip created in InitializeComponent, so disposing it also
        // releases the tooltip.
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
    /// le contenu de cette méthode avec l'éditeur de code.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.components = new Container();
      var ProtF_Resources = new ComponentResourceManager(typeof(ProtF));
      this.infoGroupBox = new GroupBox();
      this.infoListBox = new ListBox();
      this.actionGroupBox = new GroupBox();
      this.stopButton = new Button();
      this.trialButton = new Button();
      this.userCodeTextBox = new TextBox();
      this.userCodeLabel = new Label();
      this.returnButton = new Button();
      this.borrowButton = new Button();
      this.activateButton = new Button();
      this.updateButton = new Button();
      this.closeButton = new Button();
      this.systemInfoButton = new Button();
      this.resetButton = new Button();
      this.toolTip = new ToolTip(this.components);
      this.infoGroupBox.SuspendLayout();
      this.actionGroupBox.SuspendLayout();
      this.SuspendLayout();

      this.infoGroupBox.Controls.Add(this.infoListBox);
      ProtF_Resources.ApplyResources(this.infoGroupBox, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3648));
      this.infoGroupBox.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3676);
      this.infoGroupBox.TabStop = false;

      this.infoListBox.DrawMode = DrawMode.OwnerDrawFixed;
      this.infoListBox.FormattingEnabled = true;
      ProtF_Resources.ApplyResources(this.infoListBox, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3704));
      this.infoListBox.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3732);
      this.infoListBox.DrawItem += new DrawItemEventHandler(this.infoListBox_DrawItem);

      this.actionGroupBox.Controls.Add(this.stopButton);
      this.actionGroupBox.Controls.Add(this.trialButton);
      this.actionGroupBox.Controls.Add(this.userCodeTextBox);
      this.actionGroupBox.Controls.Add(this.userCodeLabel);
      this.actionGroupBox.Controls.Add(this.returnButton);
      this.actionGroupBox.Controls.Add(this.borrowButton);
      this.actionGroupBox.Controls.Add(this.activateButton);
      ProtF_Resources.ApplyResources(this.actionGroupBox, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3760));
      this.actionGroupBox.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3790);
      this.actionGroupBox.TabStop = false;

      ProtF_Resources.ApplyResources(this.stopButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3820));
      this.stopButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3838);
      this.stopButton.UseVisualStyleBackColor = true;
      this.stopButton.Click += new EventHandler(this.stopButton_Click);

      ProtF_Resources.ApplyResources(this.trialButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3856));
      this.trialButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3876);
      this.toolTip.SetToolTip(this.trialButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3896)));
      this.trialButton.UseVisualStyleBackColor = true;
      this.trialButton.Click += new EventHandler(this.trialButton_Click);

      ProtF_Resources.ApplyResources(this.userCodeTextBox, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3932));
      this.userCodeTextBox.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3962);

      ProtF_Resources.ApplyResources(this.userCodeLabel, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(3992));
      this.userCodeLabel.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4022);

      ProtF_Resources.ApplyResources(this.returnButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4052));
      this.returnButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4074);
      this.toolTip.SetToolTip(this.returnButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4096)));
      this.returnButton.UseVisualStyleBackColor = true;
      this.returnButton.Click += new EventHandler(this.returnButton_Click);

      ProtF_Resources.ApplyResources(this.borrowButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4134));
      this.borrowButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4156);
      this.toolTip.SetToolTip(this.borrowButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4178)));
      this.borrowButton.UseVisualStyleBackColor = true;
      this.borrowButton.Click += new EventHandler(this.borrowButton_Click);

      ProtF_Resources.ApplyResources(this.activateButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4216));
      this.activateButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4242);
      this.toolTip.SetToolTip(this.activateButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4268)));
      this.activateButton.UseVisualStyleBackColor = true;
      this.activateButton.Click += new EventHandler(this.activateButton_Click);

      ProtF_Resources.ApplyResources(this.updateButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4310));
      this.updateButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4332);
      this.toolTip.SetToolTip(this.updateButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4354)));
      this.updateButton.UseVisualStyleBackColor = true;
      this.updateButton.Click += new EventHandler(this.updateButton_Click);

      ProtF_Resources.ApplyResources(this.closeButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4392));
      this.closeButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4412);
      this.closeButton.UseVisualStyleBackColor = true;
      this.closeButton.Click += new EventHandler(this.closeButton_Click);

      ProtF_Resources.ApplyResources(this.systemInfoButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4432));
      this.systemInfoButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4450);
      this.systemInfoButton.UseVisualStyleBackColor = true;
      this.systemInfoButton.Click += new EventHandler(this.systemInfoButton_Click);

      ProtF_Resources.ApplyResources(this.resetButton, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4468));
      this.resetButton.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4488);
      this.toolTip.SetToolTip(this.resetButton, ProtF_Resources.GetString(ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4508)));
      this.resetButton.UseVisualStyleBackColor = true;
      this.resetButton.Click += new EventHandler(this.resetButton_Click);

      ProtF_Resources.ApplyResources(this, ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4544));
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.resetButton);
      this.Controls.Add(this.systemInfoButton);
      this.Controls.Add(this.closeButton);
      this.Controls.Add(this.actionGroupBox);
      this.Controls.Add(this.infoGroupBox);
      this.Controls.Add(this.updateButton);
      this.FormBorderStyle = FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = ProtectionRuntime.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(4558);
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Load += new EventHandler(this.ProtF_Load);
      this.Shown += new EventHandler(this.ProtF_Shown);
      this.infoGroupBox.ResumeLayout(false);
      this.actionGroupBox.ResumeLayout(false);
      this.actionGroupBox.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
