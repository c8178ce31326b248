/*
 * Drives the WinForms interface in-process: the main window's docked panels and menus, resource
 * strings in the invariant and Russian cultures, each component's properties panel, Load all,
 * preview clicks and two dialogs. Modal dialogs are worked through Application.Idle handlers,
 * which run inside the modal message loop. Most tests first set the invariant UI culture because
 * they compare English texts.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Xunit;

namespace TVClockDesigner.Tests
{
	public class UiTests
	{
		/// <summary>
		/// Runs each step on its own idle turn while the dialog is modal; a message box that a step
		/// opened is closed on the next turn.
		/// </summary>
		private static DialogResult showModal(Form dialog, List<Form> messageBoxes, params Action[] steps)
		{
			// The steps must end by closing the dialog, or ShowDialog never returns.
			int next = 0;
			EventHandler idle = delegate
			{
				// An error box is any other open form with the Error caption. Closing it uses up a
				// whole idle turn, so the next step waits until the box is gone and has been
				// counted.
				Form messageBox = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != dialog && f.Text == Resources.Captions.Error);
				if (messageBox != null)
				{
					messageBoxes.Add(messageBox);
					messageBox.Close();
				}
				else if (next < steps.Length)
					steps[next++]();
			};
			Application.Idle += idle;
			try
			{
				return dialog.ShowDialog();
			}
			finally
			{
				// Removed in finally so that later dialogs are not driven by these steps.
				Application.Idle -= idle;
			}
		}

		private static void click(Form form, string buttonName)
		{
			((Button)form.Controls.Find(buttonName, true)[0]).PerformClick();
		}

		/// <summary>
		/// Uses the panel's Load all item, picking the given first file in the open dialog and
		/// closing any message box. The dialog starts in the folder above the file's, as Mono's
		/// dialog can hang when it is closed while it still draws a folder's image icons.
		/// </summary>
		private static void loadAll(Control panel, string firstFile)
		{
			// The two GetDirectoryName calls give the parent of the folder that holds the file.
			MainForm.Project.FileDialogDirectory = Path.GetDirectoryName(Path.GetDirectoryName(firstFile));
			bool picked = false;
			EventHandler idle = delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
				{
					if (form.Text == Resources.Captions.Error)
						form.Close();
					else if (form.Text == "Open" && form.Visible && !picked)
					{
						// Set before clicking so that later idle turns do not type the name again
						// while the dialog closes.
						picked = true;
						// The full path goes into the editable combo box, so the starting folder
						// does not matter.
						form.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = firstFile;
						form.Controls.OfType<Button>().First(b => b.Text == "Open").PerformClick();
					}
				}
			};
			Application.Idle += idle;
			try
			{
				// The menu item shows the open dialog modally, so the idle handler runs during
				// this call.
				TestApp.Field<ToolStripMenuItem>(panel, "_loadAllMenuItem").PerformClick();
			}
			finally
			{
				Application.Idle -= idle;
			}
		}

		[Fact]
		public void MainWindowOpensWithItsPanelsAndMenus()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			using (MainForm form = new MainForm(null))
			{
				form.Show();
				// Lets the form lay out and dock its panels before they are checked.
				Application.DoEvents();

				Assert.Equal(DockState.DockLeft, TestApp.Field<ComponentsForm>(form, "_componentsForm").DockState);
				Assert.Equal(DockState.DockLeft, TestApp.Field<PropertiesForm>(form, "_propertiesForm").DockState);
				Assert.Equal(DockState.Document, TestApp.Field<PreviewForm>(form, "_previewForm").DockState);
				Assert.Equal("Components", TestApp.Field<ComponentsForm>(form, "_componentsForm").TabText);
				Assert.Equal(new[] { "&File", "&Edit", "&View", "&Help" }, form.MainMenuStrip.Items.Cast<ToolStripItem>().Select(i => i.Text));
				Assert.Equal("Project - Default", form.Text);
				// A new, unchanged project has nothing to save.
				Assert.False(TestApp.Field<ToolStripMenuItem>(form, "_saveMenuItem").Enabled);
				Assert.Equal(DockStyle.Fill, TestApp.Field<Panel>(form, "_mainPanel").Dock);
				form.Close();
			}
		}

		[Fact]
		public void ResourcesResolveAndFormatInEachLanguage()
		{
			foreach (string culture in new[] { "", "ru" })
			{
				Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
				foreach (Type type in new[] { typeof(Resources.Captions), typeof(Resources.Messages), typeof(Resources.Strings), typeof(Resources.FileFilters) })
				{
					// Every string resource, public or not, must have a value in each culture; the
					// type and property name label any failure.
					foreach (PropertyInfo property in type.GetProperties(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Where(p => p.PropertyType == typeof(string)))
						Assert.False(string.IsNullOrEmpty((string)property.GetValue(null)), type.Name + "." + property.Name);
				}
				// The arguments are hours, minutes, seconds and milliseconds, and the two- and
				// three-digit padding is checked for each culture.
				Assert.Equal("1:05:09.007", string.Format(Resources.Strings.HoursHandPosition, 1, 5, 9, 7));
				Assert.Contains("09.007", string.Format(Resources.Strings.MinutesHandPosition, 5, 9, 7));
				Assert.Contains("9.007", string.Format(Resources.Strings.SecondsHandPosition, 9, 7));
				Assert.Equal("0:00:01.500", string.Format(Resources.Strings.TimeFormat, 0, 0, 1, 500));
				// These texts take an argument, so every translation must keep the {0}
				// placeholder.
				foreach (string oneValue in new[] { Resources.Captions.Project, Resources.Captions.ModifiedProject, Resources.Captions.Properties,
					Resources.Messages.ImageNSavingFailed, Resources.Messages.RemoveProject, Resources.Messages.SaveProject, Resources.Messages.InvalidWidth })
					Assert.Contains("{0}", oneValue);
			}
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("ru");
			Assert.Equal("Фон", Resources.Strings.Background);
			Assert.Equal("Январь", new MonthInfo().getImageDescription(0));
			using (PositionsCountForm form = new PositionsCountForm())
				Assert.Equal("Отмена", form.Controls.Find("_cancelButton", true)[0].Text);
			// Restores the culture so that later tests on this thread do not see Russian texts.
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
		}

		[Fact]
		public void EveryComponentBuildsItsPropertiesPanel()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			Project project = TestApp.NewProject();
			for (int i = 0; i < project.ComponentsCount; i++)
			{
				using (Control panel = project[i].createPropertiesControl())
				{
					// Each panel must have exactly one images or sounds list; Single throws
					// otherwise.
					ListView list = panel.Controls.Find("_imagesListView", true).Concat(panel.Controls.Find("_soundsListView", true)).Cast<ListView>().Single();
					Assert.All(list.Columns.Cast<ColumnHeader>(), c => Assert.False(string.IsNullOrEmpty(c.Text)));
					Assert.NotNull(list.ContextMenuStrip);
					Assert.All(list.ContextMenuStrip.Items.OfType<ToolStripMenuItem>(), m => Assert.False(string.IsNullOrEmpty(m.Text)));
					if (panel is YearInfoPropertiesControl)
					{
						ComboBox format = (ComboBox)panel.Controls.Find("_formatComboBox", true)[0];
						Assert.Equal(new[] { "Four digits", "Two digits" }, format.Items.Cast<string>());
						// Four digits must be the default year format.
						Assert.Equal(0, format.SelectedIndex);
					}
				}
			}
		}

		[Fact]
		public void LoadAllTakesTheNumberedFilesOfTheFirst()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			Project project = TestApp.NewProject();
			// A unique folder per run keeps older files out of the numbered set.
			string folder = Directory.CreateDirectory(Path.Combine(TestApp.TempFile(""), "images")).FullName;
			// The loader must cope with a dot inside the prefix and with two-digit numbers from 00
			// to 09.
			string prefix = Path.Combine(folder, "digits.v2-");
			for (int i = 0; i < 10; i++)
				File.Copy(TestApp.ImageFile(4, 6, i), prefix + i.ToString("00") + ".png");

			foreach (int component in new[] { 1, 5 })
			{
				using (Control panel = project[component].createPropertiesControl())
				{
					loadAll(panel, prefix + "00.png");

					// All ten files follow the first one's numbering, so all ten must load.
					Assert.Equal(10, ((FixedComponent)project[component]).ImagesSequence.LoadedImagesCount);
				}
			}
		}

		[Fact]
		public void PreviewClickSelectsTheComponentUnderItAndNeedsNoProject()
		{
			Project project = TestApp.NewProject();
			project[0].IsActive = true;
			((Background)project[0]).ImagesSequence.setImage(0, TestApp.Solid(20, 10, System.Drawing.Color.Red));
			// OnMouseDown is protected, so it is called by reflection to fake a click without a
			// shown window.
			MethodInfo onMouseDown = typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic);
			using (PreviewControl preview = new PreviewControl())
			{
				// A click before any project is set must not throw.
				onMouseDown.Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
				preview.Project = project;
				onMouseDown.Invoke(preview, new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });

				// The point (5,5) lies inside the active background's 20 by 10 image, so that
				// component becomes selected.
				Assert.Equal(0, project.SelectedComponent);
			}
		}

		[Fact]
		public void PositionsCountDialogReturnsItsNumber()
		{
			using (PositionsCountForm form = new PositionsCountForm())
			{
				DialogResult result = showModal(form, new List<Form>(),
					() => ((NumericUpDown)form.Controls.Find("numericUpDown1", true)[0]).Value = 12,
					() => click(form, "_okButton"));

				Assert.Equal(DialogResult.OK, result);
				Assert.Equal(12, form.PositionsCount);
			}
		}

		[Fact]
		public void ProjectPropertiesDialogRefusesASizeItCannotTake()
		{
			Thread.CurrentThread.CurrentUICulture = CultureInfo.InvariantCulture;
			List<Form> messageBoxes = new List<Form>();
			using (ProjectPropertiesForm form = new ProjectPropertiesForm())
			{
				form.ProjectWidth = 720;
				form.ProjectHeight = 576;
				// A width of 0 and a height of x each make OK show an error box and keep the
				// dialog open; the third OK, after both are fixed, closes it.
				DialogResult result = showModal(form, messageBoxes,
					() => form.Controls.Find("_widthTextBox", true)[0].Text = "0",
					() => click(form, "_okButton"),
					() => form.Controls.Find("_widthTextBox", true)[0].Text = "800",
					() => form.Controls.Find("_heightTextBox", true)[0].Text = "x",
					() => click(form, "_okButton"),
					() => form.Controls.Find("_heightTextBox", true)[0].Text = "600",
					() => click(form, "_okButton"));

				Assert.Equal(DialogResult.OK, result);
				Assert.Equal(800, form.ProjectWidth);
				Assert.Equal(600, form.ProjectHeight);
			}
			// One error box is expected for each refused OK.
			Assert.Equal(2, messageBoxes.Count);
		}
	}
}
