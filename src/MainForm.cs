/*
 * Main window of the clock designer. It owns one Project, hosts the components, properties and
 * preview windows in a docking panel, and runs new, open, import and save, asking about unsaved
 * changes first. The constructor registers the instance in a static field so static members can
 * reach it, and gives the project a null sound device. OnLoad then restores geometry and the sound
 * device choice from the registry, builds the dock windows, creates the sound device and loads any
 * start-up file. OnFormClosing reverses this: it asks to save, writes the layout and registry
 * values, releases the device, and may relaunch the program.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using System.Diagnostics;
using System.Globalization;
using System.ComponentModel;
using BeltaDex;
using Microsoft.Win32;
using SoftLab.DirectSound;


#endregion

namespace TVClockDesigner
{
  /// <summary>
  /// Главная форма программы
  /// </summary>
  internal partial class MainForm : Form
  {
    #region Query the persistence string to find out which form should be restored.
    /// <summary>
    /// Passed to DockPanel.LoadFromXml as the callback that maps each stored persist string to a
    /// window. It matches full type names against the three existing windows and returns null for
    /// any other string. It reads the static mainForm, so the constructor must already have run,
    /// and InitializeWindows must have created the three forms.
    /// </summary>
    private static IDockContent GetDockContent(String persistString)
    {
      if (mainForm._componentsForm.GetType().ToString() == persistString)
        return mainForm._componentsForm;

      if (mainForm._propertiesForm.GetType().ToString() == persistString)
        return mainForm._propertiesForm;

      if (mainForm._previewForm.GetType().ToString() == persistString)
        return mainForm._previewForm;

      return null;
    }
    #endregion
    #region Members

    private Project _project;                   //Проект
    private string _configFile;                 //Имя файла конфигурации окон (layout.xml)
    private DockPanel _dockPanel;               //Панель с окнами
    private string _projectFile;                //Имя файла проекта
    private Device _soundDevice;                //Звуковое устройство проекта
    private bool _bRestart;                     //Необходимо перезапустить программу для обновления языка
    private MruStripMenu _mruStripMenu;         //список файлов для открытия (раздел в меню, чтение и запись в реестр)

    #endregion
    #region Panels support

    private ComponentsForm _componentsForm;
    private PropertiesForm _propertiesForm;
    private PreviewForm _previewForm;

    #endregion
    #region Main Form support

    /// <summary>
    /// Set once in the constructor. It lets the static GetDockContent and the static Project
    /// property reach the single main window.
    /// </summary>
    static private MainForm mainForm = null;
    /// <summary>
    /// Gives other code the open project without a form reference. It returns the same object for
    /// the whole run, because new, open and import reuse _project instead of replacing it.
    /// </summary>
    static public Project Project
    {
      get
      {
        return mainForm._project;
      }
    }

    #endregion

    #region Main form methods

    /// <summary>
    /// Создание главной формы
    /// </summary>
    /// <param name="projectFile">имя проекта, который нужно открыть при запуске программы или null</param>
    public MainForm(string projectFile)
    {
      // The designer controls must exist before the MRU menu is attached to _recentFilesMenuItem
      // below.
      InitializeComponent();

      _mruStripMenu = new MruStripMenu(_recentFilesMenuItem, new MruStripMenu.ClickedHandler(onMruFile),
                                       Program.SLRegistryKey + "\\MRU", true, 10);
      // The recent-files item stays disabled while the stored list is empty. Open and Save As
      // repeat this check after adding a file.
      _recentFilesMenuItem.Enabled = _mruStripMenu.MenuItems.Count > 0;

      mainForm = this;
      // _soundDevice is still null here, so the project starts without sound; CreateDXDevice in
      // OnLoad hands it the real device later.
      _project = new Project(_soundDevice);

      //Подготовка имени файла раскладки окон
      try
      {
        string folder = Program.SettingsPath;
        _configFile = System.IO.Path.Combine(folder, "layout.xml");
      }
      catch
      {
      }

      _projectFile = projectFile;
      // Called before any file is loaded, so the title shows either the default name or the
      // start-up file's name.
      UpdateTitle();
      _project.ProjectModified += _project_ProjectModified;
    }
    /// <summary>
    /// Открытие последнего проекта
    /// </summary>
    /// <param name="number">номер проекта</param>
    /// <param name="filename">имя проекта</param>
    void onMruFile(int number, String filename)
    {
      // Unsaved changes are settled before switching. If the user cancels, the click is ignored
      // and the recent list is left as it was.
      if (!TryCloseProject())
        return;

      if (OpenProject(filename))
      {
        // The list in the registry is changed only after the file has really loaded.
        _mruStripMenu.SetFirstFile(number);
        _mruStripMenu.SaveToRegistry();
      }
      else
      {
        String question = String.Format(Resources.Messages.RemoveProject, filename);
        if (System.Windows.Forms.MessageBox.Show(this, question, Resources.Captions.Error,
                              MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
        {
          _mruStripMenu.RemoveFile(number);
          _mruStripMenu.SaveToRegistry();
        }
        // A failed load leaves _projectFile pointing at the broken file, because OpenProject set
        // it. A blank project resets the name and refreshes every window.
        InternalNewProject(false);
      }
    }
    /// <summary>
    /// Открытие проекта
    /// </summary>
    /// <param name="projectFile">имя проекта</param>
    /// <returns>успешно ли общее выполнение или нет</returns>
    private bool OpenProject(String projectFile)
    {
      // The name is stored before loading, so it stays set even if the load fails. Callers that
      // see false start a new project to clear it.
      this._projectFile = projectFile;
      return LoadProject();
    }
    /// <summary>
    /// Инициализация DirectSound
    /// </summary>
    private void CreateDXDevice()
    {
      try
      {
        // Any earlier device is disposed before a new one is made, so switching devices never
        // keeps two open.
        if (_soundDevice != null)
          _soundDevice.Dispose();
        _soundDevice = null;

        // The no-sound choice gives the project a null device and skips DirectSound entirely.
        if (DirectSoundDevice == DirectSoundNameTypeConverter._NoSoundGuid)
        {
          _project.SoundDevice = _soundDevice;
          return;
        }

        try
        {
          _soundDevice = new Device(DirectSoundDevice);
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(Resources.Messages.NotInitialized + ex.Message, Resources.Captions.Error,
                                          MessageBoxButtons.OK, MessageBoxIcon.Information);
          // On failure the combo is cut down to its single no-sound entry and the stored choice is
          // reset. The next close then writes no-sound to the registry, and the failing device is
          // not tried again at start-up.
          _soundDeviceToolStripComboBox.Items.Clear();
          _soundDeviceToolStripComboBox.Items.Add(Resources.Strings.NoSound);
          DirectSoundDevice = DirectSoundNameTypeConverter._NoSoundGuid;
          _project.SoundDevice = _soundDevice;
          return;
        }
        // Priority level is set against this window's handle before the device is given to the
        // project.
        _soundDevice.SetCooperativeLevel(Handle, CooperativeLevel.Priority);
        _project.SoundDevice = _soundDevice;
      }
      catch (Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(Resources.Messages.NotInitialized + ex.Message, Resources.Captions.Error,
                                        MessageBoxButtons.OK, MessageBoxIcon.Information);
        _soundDeviceToolStripComboBox.Items.Clear();
        _soundDeviceToolStripComboBox.Items.Add(Resources.Strings.NoSound);
        DirectSoundDevice = DirectSoundNameTypeConverter._NoSoundGuid;
        if (_soundDevice != null)
          _soundDevice.Dispose();
        _soundDevice = null;
        _project.SoundDevice = _soundDevice;
      }
    }

    /// <summary>
    /// Guid выбранного устройства воспроизведения звуков или _NoSoundGuid, если звуки воспроизводить не нужно
    /// </summary>
    [TypeConverterAttribute(typeof(DirectSoundNameTypeConverter))]
    private Guid DirectSoundDevice
    {
      set
      {
        _directSoundDevice = value;
      }
      get
      {
        return _directSoundDevice;
      }
    }
    /// <summary>
    /// Starts as no-sound until OnLoad reads the saved GUID. It is written back to the registry as
    /// a string on close.
    /// </summary>
    private Guid _directSoundDevice = DirectSoundNameTypeConverter._NoSoundGuid;        //_directSoundDevice
    /// <summary>
    /// True only while OnLoad runs. It stops the combo's SelectedIndexChanged handler, which OnLoad
    /// fires by setting SelectedIndex, from building the device a second time before CreateDXDevice
    /// is called explicitly.
    /// </summary>
    private bool onLoadState;
    /// <summary>
    /// Обработка события появления формы на экране.
    /// </summary>
    /// <param name="e">параметры события</param>
    protected override void OnLoad(EventArgs e)
    {
      onLoadState = true;
      try
      {
        base.OnLoad(e);
        
        bool soundDeviceFound = false;
        // CreateSubKey opens the key, or creates it on first run, so the GetValue calls below
        // never see a null key. Missing values come back as null and are skipped.
        using (RegistryKey projectsKey = Registry.CurrentUser.CreateSubKey(Program.SLRegistryKey))
        {
          _project.FileDialogDirectory = projectsKey.GetValue("FileDialogDirectory", Program.SLDataPath) as string;
          // Values are read "as string" because OnFormClosing writes every one of them as text. A
          // value of another kind reads as null and is ignored.
          if ((projectsKey.GetValue("WindowState") as string) == "Maximized")
            WindowState = FormWindowState.Maximized;
          string tempLeft = projectsKey.GetValue("Left") as string;
          string tempTop = projectsKey.GetValue("Top") as string;
          if ((tempLeft != null) && (tempTop != null))
            Location = new Point(Convert.ToInt32(tempLeft), Convert.ToInt32(tempTop));
          string tempWidth = projectsKey.GetValue("Width") as string;
          string tempHeight = projectsKey.GetValue("Height") as string;
          if ((tempWidth != null) && (tempHeight != null))
            Size = new Size(Convert.ToInt32(tempWidth), Convert.ToInt32(tempHeight));
          try
          {
            // A missing value gives new Guid(null), which throws. The catch then selects no-sound
            // and leaves soundDeviceFound false, so a device is picked by default further down.
            DirectSoundDevice = new Guid(projectsKey.GetValue("DirectSoundDevice") as string);
            soundDeviceFound = true;
          }
          catch
          {
            DirectSoundDevice = DirectSoundNameTypeConverter._NoSoundGuid;
          }
        }

        try
        {
          InitializeWindows();
          if (_configFile != null)
            _dockPanel.LoadFromXml(_configFile, new DeserializeDockContent(GetDockContent));
        }
        catch
        {
          // A broken or unreadable layout makes the code throw away the half-restored windows and
          // panel and build fresh ones with no saved layout. The DockState checks below then place
          // them.
          _componentsForm.Dispose();
          _propertiesForm.Dispose();
          _previewForm.Dispose();
          _dockPanel.Dispose();

          InitializeWindows();
        }

        // Any window the layout did not restore is still Unknown and gets a default place.
        // Components goes on the left, Properties takes the bottom half of the Components pane,
        // and Preview becomes the document.
        if (_componentsForm.DockState == DockState.Unknown)
          _componentsForm.Show(_dockPanel, DockState.DockLeft);

        // This depends on the Components window already being shown, because its pane is the
        // anchor. Keep this order.
        if (_propertiesForm.DockState == DockState.Unknown)
          _propertiesForm.Show(_componentsForm.DockHandler.Pane, DockAlignment.Bottom, 0.5);

        if (_previewForm.DockState == DockState.Unknown)
          _previewForm.Show(_dockPanel, DockState.Document);

        _soundDeviceToolStripComboBox.BeginUpdate();
        int selectedIndex = -1;
        _soundDeviceToolStripComboBox.Items.Clear();
        // Entry 0 is always no-sound, so device ii from the collection sits at combo index ii + 1.
        _soundDeviceToolStripComboBox.Items.Add(Resources.Strings.NoSound);
        if (soundDeviceFound)
        {
          // selectedIndex is only filled when a GUID was actually stored. Otherwise it stays -1
          // and the default rule below applies.
          selectedIndex = (DirectSoundDevice == DirectSoundNameTypeConverter._NoSoundGuid) ?
                          0 : selectedIndex;
        }
        DevicesCollection devicesCollection = new DevicesCollection();
        for (int ii = 0; ii < devicesCollection.Count; ii++)
        {
          DeviceInformation devInfo = devicesCollection[ii];
          _soundDeviceToolStripComboBox.Items.Add(devInfo.Description);
          if (soundDeviceFound)
          {
            // The last match wins. For example, a stored GUID equal to the second device's gives
            // index 2.
            selectedIndex = (DirectSoundDevice == devInfo.DriverGuid) ? (ii + 1) : selectedIndex;
          }
        }

        // No stored choice, or a stored device that is no longer present. With no devices (only
        // the no-sound item) index 0 is used; otherwise the first real device at index 1 is chosen
        // and its GUID becomes the current choice.
        if (selectedIndex < 0)
        {
          if (_soundDeviceToolStripComboBox.Items.Count == 1)
            selectedIndex = 0;
          else
          {
            selectedIndex = 1;
            DirectSoundDevice = devicesCollection[selectedIndex - 1].DriverGuid;
          }
        }
        // This raises SelectedIndexChanged, which returns early because onLoadState is still true.
        _soundDeviceToolStripComboBox.SelectedIndex = selectedIndex;
        _soundDeviceToolStripComboBox.EndUpdate();

        // The device is built once, here, from the choice settled above.
        CreateDXDevice();

        // The file given on the command line is loaded only after the device exists, so its sounds
        // can use it. A failed load falls back to a blank project.
        if (!String.IsNullOrEmpty(_projectFile))
        {
          if (!LoadProject())
            InternalNewProject(false);
        }
      }
      finally
      {
        // Cleared in finally, so the combo handler works again even if start-up threw.
        onLoadState = false;
      }
    }
    /// <summary>
    /// Обработка события закрытия окна
    /// </summary>
    /// <param name="e">параметры события</param>
    protected override void OnFormClosing(FormClosingEventArgs e)
    {
      // Cancelling the save prompt keeps the window open. Clearing _bRestart means a cancelled
      // language switch won't relaunch on a later ordinary close.
      if (!TryCloseProject())
      {
        e.Cancel = true;
        _bRestart = false;
        return;
      }

      try
      {
        // Layout write failures are swallowed, so they never block closing.
        if (_configFile != null)
          _dockPanel.SaveAsXml(_configFile);
      }
      catch
      {
      }

      using (RegistryKey projectsKey = Registry.CurrentUser.CreateSubKey(Program.SLRegistryKey))
      {
        // Every value is stored as a string so that OnLoad's "as string" reads find it.
        projectsKey.SetValue("FileDialogDirectory", _project.FileDialogDirectory ?? Program.SLDataPath);
        // Size and position are skipped when minimized, so the next start doesn't restore a
        // minimized window's bounds.
        if (WindowState != FormWindowState.Minimized)
        {
          if (WindowState == FormWindowState.Maximized)
            projectsKey.SetValue("WindowState", "Maximized");
          else if (WindowState == FormWindowState.Normal)
            projectsKey.SetValue("WindowState", "Normal");
          projectsKey.SetValue("Width", Size.Width.ToString());
          projectsKey.SetValue("Height", Size.Height.ToString());
          projectsKey.SetValue("Left", Location.X.ToString());
          projectsKey.SetValue("Top", Location.Y.ToString());
        }
        projectsKey.SetValue("DirectSoundDevice", DirectSoundDevice.ToString());
      }

      // The device is released before a relaunch, so the new process can open the same output.
      if (_soundDevice != null)
      {
        _soundDevice.Dispose();
        _soundDevice = null;
      }

      base.OnFormClosing(e);

      // Set by the language menu items. It is reached only when the close was not cancelled above.
      if (_bRestart)         //Перезапустить программу
      {
        Process process = new Process();
        // The new process is the current executable, started with the open project's path in
        // quotes so paths with spaces survive.
        process.StartInfo.FileName = Process.GetCurrentProcess().MainModule.FileName;
        // Under Mono the process is the runtime, which is handed the program's path first.
        if (Type.GetType("Mono.Runtime") != null)
          process.StartInfo.Arguments = "\"" + System.Reflection.Assembly.GetEntryAssembly().Location + "\" ";
        // Appended after any Mono prefix, so the program path always comes first and the project
        // file second.
        if (!string.IsNullOrEmpty(_projectFile))
          process.StartInfo.Arguments += "\"" + _projectFile + "\"";
        process.Start();
      }
    }
    /// <summary>
    /// Создание окон титров и панельки, в которой они будут располагаться
    /// </summary>
    private void InitializeWindows()
    {
      // A new panel is created each time. After a failed layout load the old panel is disposed
      // first, so only one stays in _mainPanel.
      _dockPanel = new DockPanel();
      _dockPanel.Theme = new PlainDockTheme();
      _dockPanel.Dock = DockStyle.Fill;
      _dockPanel.DocumentStyle = DocumentStyle.DockingWindow;
      _mainPanel.Controls.Add(_dockPanel);

      _componentsForm = new ComponentsForm();
      // Each window's dock-state handler keeps its View menu item checked while that window is not
      // hidden.
      _componentsForm.DockStateChanged += new EventHandler(_componentsForm_DockStateChanged);
      _propertiesForm = new PropertiesForm();
      _propertiesForm.DockStateChanged += new EventHandler(_propertiesForm_DockStateChanged);
      _previewForm = new PreviewForm();
      _previewForm.DockStateChanged += new EventHandler(_previewForm_DockStateChanged);
    }
    /// <summary>
    /// Загрузка проекта. Выполняет всю работу и обновление окон
    /// </summary>
    /// <returns>признак того, что проект загружен успешно</returns>
    private bool LoadProject()
    {
      // The wait cursor is restored when the using block ends, on both success and the early
      // return after an error.
      using (AutoWaitCursor awc = new AutoWaitCursor(this))
      {
        try
        {
          _project.load(_projectFile);
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(this, Resources.Messages.ProjectLoadingFailed + ex.Message,
                                               Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
          return false;
        }

        // Title and windows are refreshed only after a successful load. On failure the caller
        // resets to a blank project.
        UpdateTitle();
        _previewForm.UpdateProject();
        _propertiesForm.UpdateProjectComponents();
        _componentsForm.UpdateProjectComponents();

        _saveMenuItem.Enabled = false;    //Текущий проект не модифицирован, ему не нужно записывать информацию в файл
        _saveAsMenuItem.Enabled = true;
      }
      return true;
    }
    /// <summary>
    /// Сохранение проекта.
    /// </summary>
    /// <param name="projectFile">Имя файла проекта в который нужно произвести запись информации</param>
    /// <returns>признак того, что проект успешно сохранён</returns>
    private bool SaveProject(string projectFile)
    {
      // The wait cursor covers the write and is restored on every exit path.
      using (AutoWaitCursor awc = new AutoWaitCursor(this))
      {
        try
        {
          _project.save(projectFile);
        }
        catch (Exception ex)
        {
          System.Windows.Forms.MessageBox.Show(this, Resources.Messages.ProjectSavingFailed + ex.Message,
                                               Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
          return false;
        }

        // The stored file name changes only after the write succeeds. A failed Save As therefore
        // keeps the previous name and title.
        _projectFile = projectFile;
        _saveMenuItem.Enabled = false;   //Проект сохранён, поэтому его не нужно сохранять
        UpdateTitle();
      }
      return true;
    }
    /// <summary>
    /// Предложение сохранения проекта.
    /// </summary>
    /// <returns>признак того, что сохранение успешно выполнено</returns>
    private bool TryCloseProject()
    {
      //Если проект не был изменён, то смело закрываем его при создании нового или открытии другого проекта

      if (_project == null || !_project.IsModified)
        return true;
      //Если проект был изменён, то задаём вопрос сохранением его

      DialogResult result = System.Windows.Forms.MessageBox.Show(this, String.Format(Resources.Messages.SaveProject,
                                                                 String.IsNullOrEmpty(_projectFile) ? Resources.Strings.DefaultName : Path.GetFileNameWithoutExtension(_projectFile)),
                                                                 Resources.Captions.SaveProject,
                                                                 MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
      if (result == DialogResult.Cancel)  //Cancel - никаких дальнейших действий
        return false;

      if (result == DialogResult.Yes)     //Yes - сохраняем проект
      {
        if (!String.IsNullOrEmpty(_projectFile))    //Если имя файла проекта существует, то сохраняем его туда же
          return SaveProject(_projectFile);
        //Иначе - открываем диалоговое окно записи проекта
        _saveProjectDialog.InitialDirectory = _project.FileDialogDirectory;
        if (_saveProjectDialog.ShowDialog(this) == DialogResult.OK)
        {
          _project.FileDialogDirectory = Path.GetDirectoryName(_saveProjectDialog.FileName);
          return SaveProject(_saveProjectDialog.FileName);
        }
        return false;
      }
      
      //иначе (__No__) - проект закрывается, дополнительная работа не нужна
      return true;
    }
    /// <summary>
    /// Обновление заголовка главного окна программы
    /// </summary>
    private void UpdateTitle()
    {
      // For example, with _projectFile "C:\p\clock.TorreTecProj" the caption is built from
      // "clock". The modified caption is used while IsModified is true.
      if (string.IsNullOrEmpty(_projectFile))     //Если файл проекта не существует - провекту нужно задать имя по умолчанию ВЕЗДЕ
        Text = String.Format((_project.IsModified ? Resources.Captions.ModifiedProject : Resources.Captions.Project),
                                                                                           Resources.Strings.DefaultName);
      else
        Text = String.Format(_project.IsModified ? Resources.Captions.ModifiedProject : Resources.Captions.Project,
                             Path.GetFileNameWithoutExtension(_projectFile)); //Из выражения извлекается только имя файла    
    }
    /// <summary>
    /// Создание нового проекта.
    /// </summary>
    /// <param name="showDialog">показать ли диалоговое окно для изменения параметров проекта</param>
    private void InternalNewProject(bool showDialog)
    {
      // Callers that already asked, such as a failed open, reach this again. An unmodified project
      // passes straight through.
      if (!TryCloseProject())
        return;

      //Для вывода на экран параметров текущего проекта в диалоговом окне для изменения этих параметров
      int width = _project.Width;
      int height = _project.Height;

      if (showDialog)
      {
        ProjectPropertiesForm dlgProject = new ProjectPropertiesForm();
        dlgProject.ProjectWidth = width;
        dlgProject.ProjectHeight = height;
        // Cancelling the dialog leaves the current project untouched. The file name is only
        // cleared after OK.
        if (dlgProject.ShowDialog(this) != DialogResult.OK)
          return;
        width = dlgProject.ProjectWidth;
        height = dlgProject.ProjectHeight;
      }
      // Clearing the name first makes UpdateTitle show the default name, and makes Save go to Save
      // As.
      _projectFile = null;
      _project.create(width, height);
      UpdateTitle();
      _previewForm.UpdateProject();
      _propertiesForm.UpdateProjectComponents();
      _componentsForm.UpdateProjectComponents();
      _saveMenuItem.Enabled = false;    //Текущий проект не был модифицирован, ему не нужно записывать информацию в файл
      _saveAsMenuItem.Enabled = true;
    }

    #endregion
    #region Event handlers

    private void _newMenuItem_Click(object sender, EventArgs e)
    {
      InternalNewProject(true);
    }
    private void _openMenuItem_Click(object sender, EventArgs e)
    {
      if (!TryCloseProject())
        return;

      // The last used dialog folder is the fallback. The open project's own folder is preferred
      // when it has a valid path.
      _openProjectDialog.InitialDirectory = _project.FileDialogDirectory;
      _openProjectDialog.FileName = string.Empty;
      if (!string.IsNullOrEmpty(_projectFile))
        try
        {
          // GetDirectoryName throws on a malformed path. The catch keeps the fallback folder.
          _openProjectDialog.InitialDirectory = System.IO.Path.GetDirectoryName(_projectFile);
        }
        catch
        {
        }
      if (_openProjectDialog.ShowDialog(this) == DialogResult.OK)
      {
        _project.FileDialogDirectory = Path.GetDirectoryName(_openProjectDialog.FileName);
        _projectFile = _openProjectDialog.FileName;
        // The recent list is only extended for files that loaded. A failed load falls back to a
        // blank project instead.
        if (LoadProject())
        {
          _mruStripMenu.AddFile(_openProjectDialog.FileName);
          _recentFilesMenuItem.Enabled = _mruStripMenu.MenuItems.Count > 0;
          _mruStripMenu.SaveToRegistry();
        }
        else
          InternalNewProject(false);
      }
    }
    private void _importMenuItem_Click(object sender, EventArgs e)
    {
      if (!TryCloseProject())
        return;

      // Same folder choice as Open: the last dialog folder, overridden by the open project's
      // folder when its path is valid.
      _importProjectDialog.InitialDirectory = _project.FileDialogDirectory;
      _importProjectDialog.FileName = string.Empty;
      if (!string.IsNullOrEmpty(_projectFile))
        try
        {
          _importProjectDialog.InitialDirectory = System.IO.Path.GetDirectoryName(_projectFile);
        }
        catch
        {
        }
      if (_importProjectDialog.ShowDialog(this) == DialogResult.OK)
      {
        // An imported project has no file yet. The name is built from the import file with the
        // project extension, so for "a\b.clc" it becomes "a\b.TorreTecProj". Save is left enabled
        // because that file has not been written.
        _projectFile = null;
        using (AutoWaitCursor awc = new AutoWaitCursor(this))
        {
          try
          {
            _project.import(_importProjectDialog.FileName);
          }
          catch (Exception ex)
          {
            System.Windows.Forms.MessageBox.Show(this, Resources.Messages.ProjectImportingFailed + ex.Message,
                                                 Resources.Captions.Error, MessageBoxButtons.OK, MessageBoxIcon.Stop);
            // A failed import leaves _projectFile null. The project contents are whatever
            // _project.import left behind.
            return;
          }

          _project.FileDialogDirectory = Path.GetDirectoryName(_importProjectDialog.FileName);
          _projectFile = Path.Combine(Path.GetDirectoryName(_importProjectDialog.FileName),
                                      Path.GetFileNameWithoutExtension(_importProjectDialog.FileName));
          // Uses the save dialog's DefaultExt, so the derived name carries the same extension Save
          // As would give.
          _projectFile = _projectFile + "." + _saveProjectDialog.DefaultExt;
          UpdateTitle();
          _previewForm.UpdateProject();
          _propertiesForm.UpdateProjectComponents();
          _componentsForm.UpdateProjectComponents();
          _saveMenuItem.Enabled = true;
          _saveAsMenuItem.Enabled = true;
        }
      }
    }
    private void _saveMenuItem_Click(object sender, EventArgs e)
    {
      // A partly set up project needs explicit agreement before it is saved. Answering No cancels
      // the save.
      if (_project.isPartiallyInitalized())
        if (System.Windows.Forms.MessageBox.Show(this, Resources.Messages.PartiallyInitalizedProject,
                                                 Resources.Captions.SaveProject, MessageBoxButtons.YesNo,
                                                 MessageBoxIcon.Warning) == DialogResult.No)
          return;

      if (!string.IsNullOrEmpty(_projectFile))      //Если проект прежде уже сохранялся, то произвести перезапись его файла
      {
        SaveProject(_projectFile);
      }
      else
      {
        // PerformClick runs the full Save As handler, including the recent-list update that a
        // direct SaveProject call would skip.
        _saveAsMenuItem.PerformClick();       //Иначе, если уже сохранения не было, то открывается диалог "Сохранить как..."
      }
    }
    private void _saveAsMenuItem_Click(object sender, EventArgs e)
    {
      _saveProjectDialog.InitialDirectory = _project.FileDialogDirectory;
      if (!string.IsNullOrEmpty(_projectFile))
        try
        {
          // The dialog is pre-filled with the current file. A malformed path leaves only the last
          // used folder.
          _saveProjectDialog.FileName = _projectFile;
          _saveProjectDialog.InitialDirectory = System.IO.Path.GetDirectoryName(_projectFile);
        }
        catch
        {
        }
      if (_saveProjectDialog.ShowDialog(this) == DialogResult.OK)
      {
        _project.FileDialogDirectory = System.IO.Path.GetDirectoryName(_saveProjectDialog.FileName);
        // Only successful saves are added to the recent list and persisted.
        if (SaveProject(_saveProjectDialog.FileName))
        {
          _mruStripMenu.AddFile(_saveProjectDialog.FileName);
          _recentFilesMenuItem.Enabled = _mruStripMenu.MenuItems.Count > 0;
          _mruStripMenu.SaveToRegistry();
        }
      }
    }
    private void _exitMenuItem_Click(object sender, EventArgs e)
    {
      Close();
    }
    private void _projectPropertiesMenuItem_Click(object sender, EventArgs e)
    {
      // Edits the size of the open project in place, unlike New, which rebuilds it. Only the
      // preview is refreshed.
      ProjectPropertiesForm dlgProject = new ProjectPropertiesForm();
      dlgProject.ProjectWidth = _project.Width;
      dlgProject.ProjectHeight = _project.Height;
      if (dlgProject.ShowDialog(this) == DialogResult.OK)
      {
        _project.setSize(dlgProject.ProjectWidth, dlgProject.ProjectHeight);
        _previewForm.UpdateProject();
      }
    }
    private void _componentsWindowMenuItem_Click(object sender, EventArgs e)
    {
      _componentsForm.Show();
    }
    private void _propertiesWindowMenuItem_Click(object sender, EventArgs e)
    {
      _propertiesForm.Show();
    }
    private void _previewWindowMenuItem_Click(object sender, EventArgs e)
    {
      _previewForm.Show();
    }
    private void _soundDeviceToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
    {
      // Selections made by OnLoad are ignored here; OnLoad builds the device itself.
      if (onLoadState)
        return;

      int sIndex = _soundDeviceToolStripComboBox.SelectedIndex;
      if (sIndex != -1)
      {
        // Index 0 is no-sound. Index n maps to device n - 1 in a freshly listed collection, which
        // relies on the devices being listed in the same order as when the combo was filled.
        if (sIndex == 0)
          DirectSoundDevice = DirectSoundNameTypeConverter._NoSoundGuid;
        else
        {
          DevicesCollection devicesCollection = new DevicesCollection();
          DirectSoundDevice = devicesCollection[sIndex - 1].DriverGuid;
        }
        // The View menu is closed before the wait cursor, so it isn't left open while the device
        // is rebuilt.
        _viewMenuItem.HideDropDown();

        Cursor prevCursor = Cursor.Current;
        try
        {
          Cursor.Current = Cursors.WaitCursor;
          // The device is rebuilt first, then the project reloads its sounds against it. A failure
          // inside falls back to no-sound, and the combo is cut down to that single item.
          CreateDXDevice();
          _project.UpdateSounds();
        }
        finally
        {
          Cursor.Current = prevCursor;
        }
      }
    }
    private void _aboutMenuItem_Click(object sender, EventArgs e)
    {
      using (BeltaDex.Dialog AboutDlg = new Dialog())
      {
        AboutDlg.AboutDlgTitle = Resources.Strings.About + Application.ProductName;
        AboutDlg.ProgramDescr = Resources.Strings.ProgramDescription;
        AboutDlg.CopyrightStr = Resources.Strings.Copyright;
        AboutDlg.CopyrightCompany = Resources.Strings.CompanyName;
        AboutDlg.Show(Handle, false);
      }
    }

    private void englishToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (RegistryKey projectsKey = Registry.CurrentUser.CreateSubKey(Program.SLRegistryKey))
      {
        // Stores the culture name under Language, then closes with a restart. The new value only
        // takes effect in the relaunched process, and if the user cancels the close there is no
        // restart.
        projectsKey.SetValue("Language", (CultureInfo.GetCultureInfo("en")).Name);
      }
      _bRestart = true;
      Close();
    }
    private void russianToolStripMenuItem_Click(object sender, EventArgs e)
    {
      using (RegistryKey projectsKey = Registry.CurrentUser.CreateSubKey(Program.SLRegistryKey))
      {
        projectsKey.SetValue("Language", (CultureInfo.GetCultureInfo("ru")).Name);
      }
      _bRestart = true;
      Close();
    }
    void _project_ProjectModified(object sender, EventArgs e)
    {
      // Any change to the project enables Save and switches the title to its modified form.
      _saveMenuItem.Enabled = true;
      UpdateTitle();
    }
    void _componentsForm_DockStateChanged(object sender, EventArgs e)
    {
      _componentsWindowMenuItem.Checked = (_componentsForm.DockState != DockState.Hidden);
    }
    void _propertiesForm_DockStateChanged(object sender, EventArgs e)
    {
      _propertiesWindowMenuItem.Checked = (_propertiesForm.DockState != DockState.Hidden);
    }
    void _previewForm_DockStateChanged(object sender, EventArgs e)
    {
      _previewWindowMenuItem.Checked = (_previewForm.DockState != DockState.Hidden);
    }
    private void _soundDeviceToolStripComboBox_DropDown(object sender, EventArgs e)
    {
      // Makes the drop-down list as wide as the longest device name, measured in the combo's font.
      using (Graphics g = this.CreateGraphics())
      {
        int maxWidth = 0;
        foreach (object item in _soundDeviceToolStripComboBox.Items)
        {
          maxWidth = Math.Max((int)g.MeasureString(item.ToString(), _soundDeviceToolStripComboBox.Font).Width,
                              maxWidth);
        }
        _soundDeviceToolStripComboBox.DropDownWidth = maxWidth;
      }
    }
    private void _viewMenuItem_DropDownOpening(object sender, EventArgs e)
    {
      // Resizes the combo box itself each time the View menu opens. It uses the same widest-item
      // measure as the drop-down list.
      using (Graphics g = CreateGraphics())
      {
        int maxWidth = 0;
        foreach (object item in _soundDeviceToolStripComboBox.Items)
        {
          maxWidth = Math.Max((int)g.MeasureString(item.ToString(), _soundDeviceToolStripComboBox.Font).Width,
                              maxWidth);
        }
        _soundDeviceToolStripComboBox.Width = maxWidth;
      }
    }

    #endregion
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The MRU menu and sound device are released here as well as on closing, because disposal
        // can happen without a close.
        if (_mruStripMenu != null) _mruStripMenu.Dispose();
        if (_soundDevice != null)
          _soundDevice.Dispose();
        _soundDevice = null;
        // The project's reference is cleared after the device is disposed, so it no longer points
        // at a released device.
        if (_project != null)
          _project.SoundDevice = null;

        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }
  }
}
