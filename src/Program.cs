using System;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace TVClockDesigner
{
  internal static class Program
  {
    #region Percorsi utilizzati dall'applicazione
    private static string _SLDataPath = null;
    /// <summary>
    /// Path della cartella da utilizzare per salvare e leggere gli stati globali dell'applicazione.
    /// Prova ad inizializzare il percorso tramite la classe "SLDefaultDirectories", e se ha esito negativo
    /// lo crea in AppData, spostandolo un livello sopra, in modo da slegarlo dalla versione
    /// dell'applicazione, es:
    /// 
    /// ...\Company\MyProduct\1.2.3.4\
    /// 
    /// Il path allora viene spostato ed il risultato sarà "...\Company\MyProduct"
    /// </summary>
    public static string SLDataPath
    {
      get
      {
        // The value is computed on first access and then cached. The folder is created if it does
        // not exist.
        if (_SLDataPath == null)
        {
          string path = ((External.ISLDefaultDirectories)External.SLDefaultDirectories.Create()).GetDefaultDirectory();
          if (String.IsNullOrEmpty(path))
          {
            path = Application.CommonAppDataPath;
            path = path.Substring(0, path.LastIndexOf('\\'));
          }

          if (!System.IO.Directory.Exists(path))
            System.IO.Directory.CreateDirectory(path);

          _SLDataPath = path;
        }
        return _SLDataPath;
      }
    }
    static string _settingsPath = null;
    /// <summary>
    /// Path della cartella da utilizzare per inizializzare i settings dell'applicazione.
    /// Il percorso è ricavato dalla cartella dei settings fornita dalla classe "SLDefaultDirectories",
    /// a cui viene aggiunta una sottocartella dell'applicazione, creata se non esiste.
    /// </summary>
    public static string SettingsPath
    {
      get
      {
        if (_settingsPath == null)
        {
          External.ISLDefaultDirectories dirManager = ((External.ISLDefaultDirectories)External.SLDefaultDirectories.Create());
          // The settings folder is the "IxtaNo" subfolder of the settings directory.
          string path = System.IO.Path.Combine(dirManager.GetSettingsDirectory(), "IxtaNo");

          if (!System.IO.Directory.Exists(path))
            System.IO.Directory.CreateDirectory(path);

          _settingsPath = path;
        }
        return _settingsPath;
      }
    }
    /// <summary>
    /// Percorso della chiave di registro da utilizzare per inizializzare i settings dell'applicazione.
    /// Viene ricavato dalla chiave di registro corrente dell'applicazione, es:
    /// 
    /// SOFTWARE\Company\MyProduct\1.2.3.4\
    /// 
    /// e risale di un livello per non accoppiare questa parte dell'applicazione con una specifica versione
    /// quindi diventa:
    /// 
    /// SOFTWARE\Company\MyProduct\
    /// </summary>
    public static string SLRegistryKey
    {
      get
      {
        if (_SLRegistryKey == null)
        {
          string sRegistryKey = Application.UserAppDataRegistry.ToString();
          sRegistryKey = sRegistryKey.Substring(sRegistryKey.IndexOf('\\') + 1);
          sRegistryKey = sRegistryKey.Substring(0, sRegistryKey.LastIndexOf('\\'));
          _SLRegistryKey = sRegistryKey;
        }
        return _SLRegistryKey;
      }
      private set
      {
        _SLRegistryKey = value;
      }
    }
    private static string _SLRegistryKey = null;
    #endregion



    /// <summary>The main entry point for the application.</summary>
    [STAThread]
    private static void Main(string[] args)
    {
      // Only the first argument is used, as a project to open. Any further arguments are ignored.
      string sProjectToOpen = null;
      if (args != null && args.Length > 0)
        sProjectToOpen = args[0];

      // Ignore thread culture settings load deafult application language
      try
      {
        // Setup application language
        string sAppLanguage = "";
        // CreateSubKey opens the key or creates it. A missing "Language" value reads as "".
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(SLRegistryKey))
          sAppLanguage = (string)key.GetValue("Language", "");

        // An unknown culture name makes CreateSpecificCulture throw. The catch then falls back to
        // the invariant culture.
        Application.CurrentCulture = Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture(sAppLanguage); // "" mean invariant language (English)
      }
      catch
      {
        Application.CurrentCulture = Thread.CurrentThread.CurrentUICulture =
        System.Globalization.CultureInfo.CreateSpecificCulture("");
      }

      // Both calls must come before the first window is created. SetCompatibleTextRenderingDefault
      // throws if it is called later.
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);

      Application.Run(new MainForm(sProjectToOpen));
    }
  }
}
