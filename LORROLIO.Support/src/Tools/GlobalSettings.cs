/*
 * Holds application-wide state in one shared instance returned by GetInstance: the logged-in
 * employee id, version strings, the external system, a status strip and the MDI main window.
 * StatusBarText does nothing until StatusBar has been assigned. MdiMainWindow accepts one MDI
 * container and refuses any second assignment until Dispose clears it.
 */
using System;
using System.Windows.Forms;

using LORROLIO.Dynamic;


namespace LORROLIO.Support.Tools {
  public class GlobalSettings : IDisposable, IGlobalSettings {
    /// <summary>
    /// Provide the external system garranix runs combined with
    /// </summary>
    public enum ExternalSystems { GarranixClassic = 0, GarranixWinStore = 1, GarranixEnterprise = 2, Unknown = 3};
    private int m_EmployeeId;
    private string m_OesiVersion;
    private string m_FendelorDbVersion;
    private string m_PosInterfaceVersion;
    private ExternalSystems externalSystem; 
    /// <summary>
    /// created and single are static, so every GetInstance call after the first returns the same
    /// object.
    /// </summary>
    private static bool created = false;
    private static GlobalSettings single = null;
    /// <summary>
    /// 2 means the preference was never set; UpdateShowFormNames replaces it with 1 or 0.
    /// </summary>
    private int showFormNames = 2;

    public ExternalSystems ExternalSystem {
      get { return externalSystem; }
      set { externalSystem = value; }
    }
    /// <summary>
    /// The constructor is private, so GetInstance is the only way to create the object; the
    /// constructor also records itself in single.
    /// </summary>
    private GlobalSettings() {
      single = this;
      created = true;
      showFormNames = 2;
      m_OesiVersion = string.Empty;
      m_FendelorDbVersion = string.Empty;
      m_PosInterfaceVersion = string.Empty;
    }

    public static GlobalSettings GetInstance() {
      if (!created) {
        single = new GlobalSettings();
        created = true;
      }
      return single;
    }

    public StatusStrip StatusBar {
      set {
        statusBar = value;
      }
    }
    public string StatusBarText {
      set {
        if (statusBar != null) {
          // Writes to the strip's first item, so the strip needs at least one item; Update
          // repaints it at once instead of waiting for the next paint.
          statusBar.Items[0].Text = value;
          statusBar.Update();
        }
      }
    }

    public int ShowFormNames {
      get {
        return showFormNames;
      }
    }

    public void UpdateShowFormNames(bool ShowNames) {
      if (ShowNames) {
        showFormNames = 1;
      } else {
        showFormNames = 0;
      }
      foreach (Form form in formsWithName.ToArray()) {
        ShowFormName(form);
      }
    }

    private System.Collections.Generic.List<Form> formsWithName = new System.Collections.Generic.List<Form>();

    /// <summary>
    /// Called by the base forms at load: while ShowFormNames is 1 the caption ends with the form's
    /// type name, cut at the left to FormNamesMaxLen with an ellipsis; UpdateShowFormNames adds or
    /// removes it on the open forms.
    /// </summary>
    public void ShowFormName(Form form) {
      string name = form.GetType().FullName;
      int maxLen;
      if (int.TryParse(GetAppSetting("FormNamesMaxLen"), out maxLen) && maxLen > 3 && name.Length > maxLen) {
        name = "..." + name.Substring(name.Length - maxLen + 3);
      }
      string suffix = " [" + name + "]";
      if (form.Text.EndsWith(suffix)) {
        form.Text = form.Text.Substring(0, form.Text.Length - suffix.Length);
      }
      if (showFormNames == 1) {
        form.Text += suffix;
      }
      if (!formsWithName.Contains(form)) {
        formsWithName.Add(form);
        form.FormClosed += delegate { formsWithName.Remove(form); };
      }
    }

    public static string GetAppSetting(string sPropName) {
      System.Configuration.AppSettingsReader settingsReader = new System.Configuration.AppSettingsReader();
      string sPropValue = null;
      try {
        // Any failure, including a key missing from appSettings, yields null instead of an
        // exception, so callers must check for null.
        sPropValue = settingsReader.GetValue(sPropName, typeof(string)).ToString();
      } catch (System.Exception) {
        sPropValue = null;
      }
      return sPropValue;
    }
    private StatusStrip statusBar;

    #region IDisposable Members
    private Form mdiMainWindow = null;


    public void Dispose() {
      // Clearing the reference lets MdiMainWindow be assigned again afterwards.
      mdiMainWindow = null;
    }
    /// <summary>
    /// MdiMainWindow can be only Mdi Parent container.
    /// Once it is set, it cannot be reset or modified
    /// </summary>
    public Form MdiMainWindow {
      get { return mdiMainWindow; }
      set {
        // The first assignment wins; a form that is not an MDI container, or any later assignment,
        // throws ArgumentException.
        if (mdiMainWindow == null) {
          if (value.IsMdiContainer) {
            mdiMainWindow = value;
          } else {
            throw new ArgumentException("Must be Mdi Parent window", "MdiMainWindow");
          }
        } else {
          throw new ArgumentException("MdiMainWindow can be set only once", "MdiMainWindow");
        }
      }
    }

    #endregion

    /// <summary>
    /// Stores current logged in employee id
    /// </summary>
    public int EmployeeId {
      get { return m_EmployeeId; }
      set { m_EmployeeId = value; }
    }

    public string OesiVersion {
      get { return m_OesiVersion; }
      set { m_OesiVersion = value; }
    }

    public string FendelorDbVersion {
      get { return m_FendelorDbVersion; }
      set { m_FendelorDbVersion = value; }
    }

    public string PosInterfaceVersion {
      get { return m_PosInterfaceVersion; }
      set { m_PosInterfaceVersion = value; }
    }
  }
}
