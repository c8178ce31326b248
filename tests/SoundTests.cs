/*
 * Tests the sound component and its players against small WAV files written on the fly. Covered
 * are cutting a sound to a slot's maximum duration, refusing non-PCM or non-WAV input, keeping
 * sounds through a project save and reopen, starting the seconds sound on ticks, and handing a new
 * device to loaded players. Sample bytes are read straight from the files' data chunks and
 * compared.
 */
using System;
using System.IO;
using SoftLab.DirectSound;
using Xunit;

namespace TVClockDesigner.Tests
{
	public class SoundTests
	{
		/// <summary>
		/// A mono 16-bit WAV of the given length at 8000 samples per second; its samples count up.
		/// </summary>
		private static string waveFile(double seconds, short formatTag = 1)
		{
			string fileName = TestApp.TempFile(".wav");
			// Two bytes per mono 16-bit sample, so 2.5 seconds gives 20000 samples and 40000
			// bytes.
			int dataSize = 2 * (int)(8000 * seconds);
			using (BinaryWriter writer = new BinaryWriter(File.Create(fileName)))
			{
				writer.Write(new[] { 'R', 'I', 'F', 'F' });
				// The RIFF size counts everything after this field: the 4-byte WAVE tag, the
				// 24-byte fmt chunk and the 8-byte data header make 36, plus the samples.
				writer.Write(36 + dataSize);
				writer.Write(new[] { 'W', 'A', 'V', 'E', 'f', 'm', 't', ' ' });
				writer.Write(16);
				writer.Write(formatTag);
				writer.Write((short)1);
				writer.Write(8000);
				// Byte rate 16000 and block align 2 follow from 8000 samples a second, one channel
				// and two bytes each.
				writer.Write(16000);
				writer.Write((short)2);
				writer.Write((short)16);
				writer.Write(new[] { 'd', 'a', 't', 'a' });
				writer.Write(dataSize);
				// Counting samples make any shift or reordering in a copy show up as a byte
				// mismatch.
				for (int i = 0; i < dataSize / 2; i++)
					writer.Write((short)i);
			}
			return fileName;
		}

		private static byte[] samples(string waveFileName)
		{
			byte[] file = File.ReadAllBytes(waveFileName);
			// Chunks start after the 12-byte RIFF header, and each is skipped by its 8-byte header
			// plus its stated size until the data chunk is reached.
			int data = 12;
			while (System.Text.Encoding.ASCII.GetString(file, data, 4) != "data")
				data += 8 + BitConverter.ToInt32(file, data + 4);
			byte[] result = new byte[BitConverter.ToInt32(file, data + 4)];
			Array.Copy(file, data + 8, result, 0, result.Length);
			return result;
		}

		private static SoundComponent soundComponent(Project project)
		{
			project.SoundDevice = new Device(Guid.Empty);
			return (SoundComponent)project[9];
		}

		[Fact]
		public void LoadedSoundIsCutToItsSlotAndSavesTheSameSamples()
		{
			SoundComponent sound = soundComponent(TestApp.NewProject());
			string file = waveFile(2.5);

			// MainForm.Project is the project just made, so both players share its device.
			sound.setPlayer(0, new SoundPlayer(MainForm.Project.SoundDevice, file, sound.getMaxSoundDuration(0)));
			sound.setPlayer(1, new SoundPlayer(MainForm.Project.SoundDevice, file, sound.getMaxSoundDuration(1)));
			string saved = TestApp.TempFile(".wav");
			sound.getPlayer(0).saveToFile(saved);

			Assert.Equal(1.0, sound.getSoundDuration(0));
			Assert.Equal(2.5, sound.getSoundDuration(1));
			Assert.Equal(ProjectComponentState.Initialized, sound.State);
			byte[] original = samples(file);
			byte[] cut = samples(saved);
			// One second at 8000 samples of 2 bytes is 16000 bytes, and they must be the first
			// 16000 bytes of the source.
			Assert.Equal(16000, cut.Length);
			Assert.Equal(new ArraySegment<byte>(original, 0, 16000), new ArraySegment<byte>(cut));
		}

		[Fact]
		public void NonPcmAndNonWaveFilesAreRefused()
		{
			string notWave = TestApp.TempFile(".wav");
			File.WriteAllText(notWave, "no sound here");

			// Format tag 3 is not PCM (tag 1), so it must be refused with the user-facing PCM
			// message.
			ExceptionForUser refused = Assert.Throws<ExceptionForUser>(() => new SoundPlayer(new Device(Guid.Empty), waveFile(0.5, 3), 1));

			Assert.Equal(Resources.Messages.AudioFormatIsNotPCM, refused.Message);
			Assert.ThrowsAny<Exception>(() => new SoundPlayer(new Device(Guid.Empty), notWave, 1));
		}

		[Fact]
		public void ProjectKeepsItsSoundsThroughSaveAndOpen()
		{
			Project project = TestApp.NewProject();
			SoundComponent sound = soundComponent(project);
			sound.setPlayer(2, new SoundPlayer(project.SoundDevice, waveFile(0.75), sound.getMaxSoundDuration(2)));
			string file = TestApp.TempFile(".TorreTecProj");
			project.save(file);

			Project reopened = TestApp.NewProject();
			reopened.SoundDevice = project.SoundDevice;
			reopened.load(file);
			SoundComponent reopenedSound = (SoundComponent)reopened[9];
			string before = TestApp.TempFile(".wav"), after = TestApp.TempFile(".wav");
			sound.getPlayer(2).saveToFile(before);
			reopenedSound.getPlayer(2).saveToFile(after);

			// Only slot 2 was filled, so slot 0 must come back empty after the reopen.
			Assert.Null(reopenedSound.getPlayer(0));
			Assert.Equal(0.75, reopenedSound.getSoundDuration(2));
			Assert.Equal(samples(before), samples(after));
			Assert.True(reopenedSound.getPlayer(2).IsInitialized);
		}

		[Fact]
		public void SecondsSoundPlaysOnceAtTheTurnOfEachSecond()
		{
			SoundComponent sound = soundComponent(TestApp.NewProject());
			sound.setPlayer(0, new SoundPlayer(MainForm.Project.SoundDevice, waveFile(1), 1));
			SoundPlayer player = sound.getPlayer(0);
			DateTime second = new DateTime(2030, 1, 1, 12, 0, 0);
			sound.onStart();
			sound.onTick(second.AddMilliseconds(100));
			sound.onStop();

			// After the stop, the 300 ms tick must leave the player silent, while the 600 ms tick
			// starts it.
			sound.onTick(second.AddMilliseconds(300));
			Assert.False(player.IsPlaying);
			sound.onTick(second.AddMilliseconds(600));
			Assert.True(player.IsPlaying);
			sound.onStop();
			// After stopping again, the 700 and 1400 ms ticks must leave it silent and the 1500 ms
			// tick starts it.
			sound.onTick(second.AddMilliseconds(700));
			sound.onTick(second.AddMilliseconds(1400));
			Assert.False(player.IsPlaying);
			sound.onTick(second.AddMilliseconds(1500));
			Assert.True(player.IsPlaying);
		}

		[Fact]
		public void NewDeviceIsHandedToEveryLoadedSound()
		{
			Project project = TestApp.NewProject();
			project.SoundDevice = null;
			SoundComponent sound = (SoundComponent)project[9];
			// With no device, the player is built with null and must not be playing.
			sound.setPlayer(1, new SoundPlayer(null, waveFile(0.2), 10));
			Assert.False(sound.getPlayer(1).IsPlaying);

			// This needs at least one audio device on the machine; UpdateSounds must pass the
			// device to the existing player so that play works.
			project.SoundDevice = new Device(new DevicesCollection()[0].DriverGuid);
			project.UpdateSounds();
			sound.getPlayer(1).play();

			Assert.True(sound.getPlayer(1).IsPlaying);
		}
	}
}
