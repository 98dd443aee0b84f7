/*
 * Shows an about dialog that lists the bundled components described by *.version files under the
 * registry's data folder, with localized credits and tooltips. On load it fills the list first,
 * then replaces the designer's placeholder texts with strings from the language table. The link
 * label opens a readme PDF for the current language, the list's columns cannot be resized, and
 * Ctrl+F2 or Ctrl+F3 give help or show the form tag. Each handler writes exceptions to the
 * exception log instead of letting them escape, and some also post an error to the system message
 * area.
 */
using System;
using System.Windows.Forms;
using CALVERENCommon.CALVERENRegistry;
using CALVERENCommon.LanguageData;
using ValtaVan;
using ValtaVan.SystemMessageData;
using CALVERENCommon.Utilities;
using CALVERENCommon.ExceptionLog;
using CALVERENCommon.CommonData;
using System.IO;
using System.Diagnostics;

namespace ValtaVan.AboutForm
{
  public partial class AboutForm : Form
  {
    public AboutForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// An exception from either step is logged, and the dialog still opens with whatever was filled
    /// in before the failure.
    /// </summary>
    void AboutForm_Load(object sender, EventArgs e)
    {
      try
      {
        LoadDetailsFromBuildFiles();
        AboutForm_LocalisationUpdate(this, new EventArgs());
      }
      catch (Exception ex)
      {
        ExceptionLog.Instance.Write("Load", ex);
      }
    }

    void AboutForm_LocalisationUpdate(Object sender, EventArgs e)
    {
      try
      {
        this.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage","AboutPageFormTitle");
        btnOK.Text = LanguageData.Instance.GetTagFromName("DorriViaGlobalTags", "OkBtnText");
        lnk_DorriVia.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage", "WebSiteLinkText");
        ProgramColumnHeader.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage", "Program");
        VersionColumnHeader.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage", "Version");
        DateCreatedColumnHeader.Text = LanguageData.Instance.GetTagFromName("DorriViaGlobalTags", "Date");
        DetailsColumnHeader.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage", "Description");
        // The credits label gets two line breaks and then "MRX " plus the running application's
        // product version, appended after the localized text.
        lbl_Credits.Text = LanguageData.Instance.GetTagFromName("AboutInfoPage", "CreditsText")
                           + Environment.NewLine + Environment.NewLine + "MRX " + Application.ProductVersion;
        string toolTipText;
        toolTipText = LanguageData.Instance.GetTagFromName("AboutInfoPage", "MRXVersionNumberTTip");
        ttip_ControlTips.SetToolTip(lst_VersionDetails, toolTipText);
        toolTipText = LanguageData.Instance.GetTagFromName("AboutInfoPage", "WebSiteLinkTTip");
        ttip_ControlTips.SetToolTip(lnk_DorriVia, toolTipText);
        toolTipText = LanguageData.Instance.GetTagFromName("AboutInfoPage", "OkBtnTTip");
        ttip_ControlTips.SetToolTip(btnOK, toolTipText);
      }
      catch (Exception ex)
      {
        ExceptionLog.Instance.Write("AboutForm_LocalisationUpdate", ex);
      }
    }

    private void btnOK_Click(object sender, EventArgs e)
    {
      Close();
    }

    private void LoadDetailsFromBuildFiles()
    {
      try
      {
        string storePath = String.Empty;
        CALVERENRegistry.Instance.GetDataFolder(ref storePath);
        string[] foundPath;
        try
        {
          // The search covers every subfolder of the data folder, so nested *.version files are
          // listed too.
          foundPath = Directory.GetFiles(storePath, "*.version", SearchOption.AllDirectories);
        }
        catch (Exception ex)
        {
          // If the search fails, the user sees a localized error and the list stays empty.
          ExceptionLog.Instance.Write("Unable to get 'Bundled with' version information",ex);
          string message = LanguageData.Instance.GetTagFromName("ErrorMessage", "GetEndPointsError");
          SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
          SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
          return;
        }
        // The date format is read once, before the loop, and is used for every row.
        DateFormat dateFormat = CALVERENRegistry.Instance.GetDateFormat();

        foreach (string file in foundPath)
        {
          CALVERENCommon.CommonData.Version bundledVersion = new CALVERENCommon.CommonData.Version();
          // An exception from reading any file reaches the outer catch and stops the loop, so rows
          // already added stay and later files are skipped.
          bundledVersion.Read(file);

          ListViewItem item = new ListViewItem(bundledVersion.Product);
          if (bundledVersion.Product != "MRX")
          {
            // Both branches build the same "Major.Minor" text, so a version with Major 3 and Minor
            // 7 shows as "3.7" whatever the product is.
            item.SubItems.Add(Convert.ToString(bundledVersion.Major) + "." +
                              Convert.ToString(bundledVersion.Minor));
          }
          else if (bundledVersion.Product == "MRX")
          {
            item.SubItems.Add(Convert.ToString(bundledVersion.Major) +
                              "." + 
                              Convert.ToString(bundledVersion.Minor));
          }
          string dateString = bundledVersion.Date.ConvertDateToString(dateFormat);
          item.SubItems.Add(dateString);
          item.SubItems.Add(bundledVersion.Description);
          lst_VersionDetails.Items.Add(item);
        }
      }
      catch (Exception ex)
      {
        ExceptionLog.Instance.Write("Unable to get 'Bundled with' version information", ex);
      }
    }

    private void lnk_DorriVia_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
    {
      try
      {
        string storePath = String.Empty;
        CALVERENRegistry.Instance.GetDataFolder(ref storePath);
        // The parts are joined directly, so the data folder value must supply its own trailing
        // separator; a folder of "D:\Data\" and a language of "en" give
        // "D:\Data\help/en/readme.pdf".
        string diagramPath = storePath
                     + @"help/"
                     + LanguageData.Instance.CurrentLanguage
                     + @"/readme.pdf";
        using (Process p = new Process())
        {
          p.StartInfo.FileName = diagramPath;
          p.Start();
        }
      }
      catch (Exception ex)
      {
        ExceptionLog.Instance.Write("Load readme.pdf", ex);
        string message = LanguageData.Instance.GetTagFromName("ErrorMessage", "ErrorOpeningReadMeFile");
        SytemMessageData.Instance.Text(message, ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
        SytemMessageData.Instance.Divider(ValtaVan.SystemMessageData.SytemMessageData.Message.Error);
      }
    }

    private void lst_VersionDetails_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
    {
      //Cancel any change and set it back to the original
      e.Cancel = true;
      // Setting the new width to the current one, along with cancelling, keeps every column at its
      // designer width.
      e.NewWidth = lst_VersionDetails.Columns[e.ColumnIndex].Width;
    }

    private void AboutForm_KeyDown(object sender, KeyEventArgs e)
    {
      try
      {
        // The designer turns on KeyPreview, so the form sees these keys before the focused control
        // does; only Ctrl+F2 and Ctrl+F3 are handled.
        if (e.Control)
        {
          switch (e.KeyCode)
          {
            case Keys.F2:
              // The form's Tag, set to "AboutForm" in the designer, selects the help topic.
              Utilities.LaunchHelp(this.Tag.ToString());
              e.Handled = true;
              break;
            case Keys.F3:
              MessageBox.Show(this.Tag.ToString(), "Form Tag", MessageBoxButtons.OK, MessageBoxIcon.Information);
              e.Handled = true;
              break;
          }
        }
      }
      catch (Exception ex)
      {
        ExceptionLog.Instance.Write("AboutForm_KeyDown", ex);
      }
    }
  }
}
