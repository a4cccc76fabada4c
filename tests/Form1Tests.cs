/*
 * Drives Form1 end to end. Each test writes a lesson index into MasterIndex.txt and shows a fresh
 * form so that Load reads it. It then acts through buttons, property setters or WM_HOTKEY
 * messages, and checks the selected lesson, the movie URL, play state, position and stored
 * settings. The index file and the settings object are shared by all tests.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using TrainingSW2019.My;
using WMPLib;
using Xunit;

namespace TrainingSW2019.Tests
{
    public class Form1Tests
    {
        private static readonly string MasterIndexFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Support", "Control", "MasterIndex.txt");

        // Form1 as Program creates it, shown so that Load runs; WndProc is open to the tests.
        private class Player : Form1
        {
            /// <summary>
            /// Delivers WM_HOTKEY (0x0312) with the hotkey id in wParam straight to WndProc, so
            /// hotkeys are tested without pressing keys.
            /// </summary>
            public void Hotkey(int id)
            {
                Message m = Message.Create(Handle, 0x0312, (IntPtr)id, IntPtr.Zero);
                WndProc(ref m);
            }
        }

        private static Player Start(int lesson)
        {
            // The form reads this index when Load runs and opens that lesson, 0 being the first.
            File.WriteAllText(MasterIndexFile, lesson + "\n");
            Player form = new Player();
            // Show creates the window and raises Load; a form that was only constructed would not
            // yet have read the index or the settings.
            form.Show();
            return form;
        }

        [Fact]
        public void LoadHidesThePanelsAndTakesTheSavedSize()
        {
            // Set before Start, because the form applies the saved size in Load.
            MySettingsProperty.Settings.Form_Size = new Size(640, 480);
            using (Player form = Start(0))
            {
                Assert.False(form.PurchaseButtonPanel.Visible);
                Assert.False(form.RegisterButtonPanel.Visible);
                Assert.Equal(new Size(640, 480), form.Size);
            }
        }

        [Fact]
        public void StartOpensOnTheSavedLesson()
        {
            using (Player form = Start(1))
            {
                Assert.Equal("Extruding Features", form.MasterIndexComboBox.SelectedItem);
                Assert.EndsWith(@"\Lessons\Extruding Features.mp4", form.MoviePlayer.URL);
                Assert.Equal(WMPPlayState.wmppsPlaying, form.MoviePlayer.playState);
            }
        }

        [Fact]
        public void ClosingSavesTheSelectedLesson()
        {
            Player form = Start(0);
            form.MasterIndexComboBox.SelectedIndex = 2;
            form.Close();
            // Closing writes the selected index back to the file; Trim drops any surrounding
            // whitespace.
            Assert.Equal("2", File.ReadAllText(MasterIndexFile).Trim());
        }

        [Fact]
        public void MovingTheWindowStoresItsLocation()
        {
            using (Player form = Start(0))
            {
                form.Location = new Point(123, 45);
                // The location is stored as soon as the window moves, with no explicit save.
                Assert.Equal(new Point(123, 45), MySettingsProperty.Settings.Form_Location);
            }
        }

        [Fact]
        public void ShortCutKeyButtonShowsThenHidesThePanel()
        {
            using (Player form = Start(0))
            {
                form.ShortCutKeyButton.PerformClick();
                Assert.True(form.ShortCutKeyPanel.Visible);
                form.ShortCutKeyButton.PerformClick();
                Assert.False(form.ShortCutKeyPanel.Visible);
            }
        }

        [Fact]
        public void HotkeysPlayPauseChangeAndStepTheLesson()
        {
            using (Player form = Start(0))
            {
                AxWMPLib.AxWindowsMediaPlayer player = form.MoviePlayer;
                // Ids traced here: 200 moves to the next lesson, 300 moves back one, 100 toggles
                // play and pause, and 500 and 400 step forward and back.
                form.Hotkey(200);
                Assert.Equal(1, form.MasterIndexComboBox.SelectedIndex);
                Assert.EndsWith(@"\Extruding Features.mp4", player.URL);
                form.Hotkey(300);
                Assert.Equal(0, form.MasterIndexComboBox.SelectedIndex);
                Assert.EndsWith(@"\Sketching Basics.mp4", player.URL);
                form.Hotkey(100);
                Assert.Equal(WMPPlayState.wmppsPaused, player.playState);
                double position = player.Ctlcontrols.currentPosition;
                form.Hotkey(500);
                // Pause stopped the clock, so the position cannot drift and the step is exactly 5
                // seconds, for example from 0 to 5.
                Assert.Equal(position + 5, player.Ctlcontrols.currentPosition);
                form.Hotkey(400);
                Assert.Equal(position, player.Ctlcontrols.currentPosition);
                // Id 600 changes nothing here: position, play state and lesson all stay as they
                // were.
                form.Hotkey(600);
                Assert.Equal(position, player.Ctlcontrols.currentPosition);
                Assert.Equal(WMPPlayState.wmppsPaused, player.playState);
                Assert.Equal(0, form.MasterIndexComboBox.SelectedIndex);
                form.Hotkey(100);
                Assert.Equal(WMPPlayState.wmppsPlaying, player.playState);
            }
        }

        [Fact]
        public void NextAtTheLastLessonAndBackAtTheFirstStayPut()
        {
            // Index 2 is the last lesson, so next (200) leaves it unchanged, as back (300) does at
            // index 0 below.
            using (Player form = Start(2))
            {
                form.Hotkey(200);
                Assert.Equal(2, form.MasterIndexComboBox.SelectedIndex);
            }

            using (Player form = Start(0))
            {
                form.Hotkey(300);
                Assert.Equal(0, form.MasterIndexComboBox.SelectedIndex);
            }
        }
    }
}
