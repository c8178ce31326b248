/*
 * Exercises a Project from TestApp.NewProject through create, save, load and import, and checks
 * that it keeps sizes, positions, images and component states. It also checks the modified flag
 * with its events, that a failed load leaves the current project untouched, and that the
 * recent-files menu is read back by a new MainForm. Components are reached by index: 0 background,
 * 1 day, 5 digital clock, 6 hours hand, 7 minutes hand.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace TVClockDesigner.Tests
{
	public class ProjectTests
	{
		/// <summary>
		/// Typed shortcuts to the fixed component slots, so a cast fails at once if a slot holds
		/// another type.
		/// </summary>
		private static Background background(Project project) { return (Background)project[0]; }
		private static DayInfo day(Project project) { return (DayInfo)project[1]; }
		private static ClockHand hoursHand(Project project) { return (ClockHand)project[6]; }

		[Fact]
		public void SavedProjectOpensWithItsImagesPositionsAndSize()
		{
			Project project = TestApp.NewProject();
			project.create(320, 240);
			background(project).ImagesSequence.setImage(0, ImageUtils.loadImage(TestApp.ImageFile(40, 30), 0, 0));
			background(project).Left = 12;
			hoursHand(project).setImagesFromFirst(TestApp.ImageFile(20, 20), 4);
			hoursHand(project).Top = 7;
			hoursHand(project).Format = ClockHandFormat.e24Hour;
			string file = TestApp.TempFile(".TorreTecProj");
			project.save(file);
			// A successful save clears the modified flag.
			Assert.False(project.IsModified);

			Project reopened = TestApp.NewProject();
			reopened.load(file);

			Assert.Equal(320, reopened.Width);
			Assert.Equal(240, reopened.Height);
			Assert.False(reopened.IsModified);
			Assert.Equal(ProjectComponentState.Initialized, background(reopened).State);
			Assert.Equal(12, background(reopened).Left);
			TestApp.AssertSamePixels(background(project).ImagesSequence.getImage(0), background(reopened).ImagesSequence.getImage(0));
			Assert.Equal(4, hoursHand(reopened).ImagesCount);
			Assert.Equal(7, hoursHand(reopened).Top);
			Assert.Equal(ClockHandFormat.e24Hour, hoursHand(reopened).Format);
			for (int i = 0; i < 4; i++)
				TestApp.AssertSamePixels(hoursHand(project).getImage(i), hoursHand(reopened).getImage(i));
			// The day component was never filled, so it must come back as NotInitialized rather
			// than fail the load.
			Assert.Equal(ProjectComponentState.NotInitialized, day(reopened).State);
		}

		[Fact]
		public void DigitalClockWithOnlyTheAMImageSavesAndOpens()
		{
			Project project = TestApp.NewProject();
			DigitalClock clock = (DigitalClock)project[5];
			for (int i = 0; i < 10; i++)
				clock.ImagesSequence.setImage(i, TestApp.Solid(4, 6, System.Drawing.Color.Red));
			clock.SeparatorImage = TestApp.Solid(2, 6, System.Drawing.Color.Blue);
			// Only the AM image is set, not the PM one. The test expects saving and reopening to
			// work and the clock still to count as Initialized.
			clock.AMImage = TestApp.Solid(5, 3, System.Drawing.Color.Green);
			string file = TestApp.TempFile(".TorreTecProj");
			project.save(file);

			Project reopened = TestApp.NewProject();
			reopened.load(file);

			DigitalClock reopenedClock = (DigitalClock)reopened[5];
			Assert.Equal(ProjectComponentState.Initialized, reopenedClock.State);
			Assert.Equal(10, reopenedClock.ImagesSequence.LoadedImagesCount);
			Assert.Equal(new System.Drawing.Size(2, 6), reopenedClock.SeparatorImage.Size);
		}

		[Fact]
		public void NewGivesAnEmptyUnmodifiedProjectOfTheGivenSize()
		{
			Project project = TestApp.NewProject();
			background(project).ImagesSequence.setImage(0, TestApp.Solid(4, 4, System.Drawing.Color.Red));
			project.SelectedComponent = 0;
			int sizeChanges = 0;
			// create must raise SizeChanged exactly once, reset the selection to -1, and put all
			// ten components back to NotInitialized, discarding the background image set above.
			project.SizeChanged += delegate { sizeChanges++; };

			project.create(640, 480);

			Assert.Equal(640, project.Width);
			Assert.Equal(480, project.Height);
			Assert.Equal(1, sizeChanges);
			Assert.False(project.IsModified);
			Assert.Equal(-1, project.SelectedComponent);
			Assert.Equal(10, project.ComponentsCount);
			for (int i = 0; i < project.ComponentsCount; i++)
				Assert.Equal(ProjectComponentState.NotInitialized, project[i].State);
		}

		[Fact]
		public void DamagedFileFailsToLoadAndLeavesTheProjectUsable()
		{
			Project project = TestApp.NewProject();
			project.create(300, 200);
			day(project).ImagesSequence.setImage(0, TestApp.Solid(8, 8, System.Drawing.Color.Blue));
			for (int i = 1; i < 10; i++)
				day(project).ImagesSequence.setImage(i, TestApp.Solid(8, 8, System.Drawing.Color.Green));
			string file = TestApp.TempFile(".TorreTecProj");
			project.save(file);
			byte[] data = File.ReadAllBytes(file);
			// One file loses its last 10 bytes and the other is plain text. Both loads must throw,
			// and the project must keep its width, its day images and its ability to save.
			File.WriteAllBytes(file, data.Take(data.Length - 10).ToArray());
			string notAProject = TestApp.TempFile(".TorreTecProj");
			File.WriteAllText(notAProject, "not a project");

			Assert.ThrowsAny<Exception>(() => project.load(file));
			Assert.ThrowsAny<Exception>(() => project.load(notAProject));

			Assert.Equal(300, project.Width);
			Assert.Equal(ProjectComponentState.Initialized, day(project).State);
			Assert.Equal(System.Drawing.Color.Blue.ToArgb(), day(project).ImagesSequence.getImage(0).GetPixel(0, 0).ToArgb());
			project.save(TestApp.TempFile(".TorreTecProj"));
		}

		[Fact]
		public void ChangesSetTheModifiedFlagAndRaiseItsEvent()
		{
			Project project = TestApp.NewProject();
			int raised = 0;
			project.ProjectModified += delegate { raised++; };

			// The first change raises ProjectModified once. Saving clears the flag, and setSize
			// sets it again with a second event.
			background(project).Top = 5;

			Assert.True(project.IsModified);
			Assert.Equal(1, raised);
			project.save(TestApp.TempFile(".TorreTecProj"));
			Assert.False(project.IsModified);
			project.setSize(100, 50);
			Assert.True(project.IsModified);
			Assert.Equal(2, raised);
		}

		[Fact]
		public void PartlyFilledComponentMakesThePartiallyInitializedProject()
		{
			Project project = TestApp.NewProject();
			Assert.False(project.isPartiallyInitalized());

			// Filling only slot 3 of the day's ten images gives PartiallyInitialized, which is
			// enough to make the whole project report partial initialization.
			day(project).ImagesSequence.setImage(3, TestApp.Solid(8, 8, System.Drawing.Color.Red));

			Assert.Equal(ProjectComponentState.PartiallyInitialized, day(project).State);
			Assert.True(project.isPartiallyInitalized());
		}

		[Fact]
		public void ImportGivesAModifiedProject()
		{
			Project project = TestApp.NewProject();
			background(project).ImagesSequence.setImage(0, TestApp.Solid(6, 6, System.Drawing.Color.Red));
			string file = TestApp.TempFile(".clc");
			// Saved with the .clc extension. Unlike load, import must leave the project marked
			// modified.
			project.save(file);

			Project imported = TestApp.NewProject();
			imported.import(file);

			Assert.True(imported.IsModified);
			Assert.Equal(ProjectComponentState.Initialized, background(imported).State);
		}

		[Fact]
		public void RecentFilesSurviveARestart()
		{
			MainForm first = new MainForm(null);
			MruStripMenu recent = TestApp.Field<MruStripMenu>(first, "_mruStripMenu");
			// Empties the persisted list first so the expected counts do not depend on earlier
			// runs.
			while (recent.MenuItems.Count > 0)
				recent.RemoveFile(0);
			recent.AddFile("a.TorreTecProj");
			recent.AddFile("b.TorreTecProj");
			// Adding "a" again must not create a duplicate; it must move "a" back to the top,
			// giving the order a, b.
			recent.AddFile("a.TorreTecProj");
			recent.SaveToRegistry();

			// A new form must read the saved list back when it is constructed.
			MainForm second = new MainForm(null);
			ToolStripMenuItem recentFilesMenuItem = TestApp.Field<ToolStripMenuItem>(second, "_recentFilesMenuItem");

			Assert.True(recentFilesMenuItem.Enabled);
			Assert.Equal(2, recentFilesMenuItem.DropDownItems.Count);
			Assert.Equal("a.TorreTecProj", ((MruMenuItem)recentFilesMenuItem.DropDownItems[0]).Filename);
			Assert.Equal("b.TorreTecProj", ((MruMenuItem)recentFilesMenuItem.DropDownItems[1]).Filename);
			// Removes both entries and saves, so the stored list is empty again afterwards.
			TestApp.Field<MruStripMenu>(second, "_mruStripMenu").RemoveFile(0);
			TestApp.Field<MruStripMenu>(second, "_mruStripMenu").RemoveFile(0);
			TestApp.Field<MruStripMenu>(second, "_mruStripMenu").SaveToRegistry();
		}
	}
}
