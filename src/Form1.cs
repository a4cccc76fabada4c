/*
 * A Windows Forms lesson player that plays one course's MP4 lessons in an embedded Windows Media
 * Player control. On load it refuses to run a second copy, then reads a saved lesson index and a
 * lesson list from text files under the application folder and selects that lesson. Selecting a
 * lesson builds the movie path from the chosen list entry. Ctrl+Shift hot keys arrive through
 * WndProc and run the same play, next, back and seek routines as the on-screen buttons. On close
 * it unregisters the hot keys and writes the current index back so the next start resumes there.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Xceed.Zip;
using TrainingSW2019.My;
using WMPLib;

namespace TrainingSW2019
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Windows message number posted to this window when a registered hot key is pressed;
        /// WndProc compares each message against it.
        /// </summary>
        private const int WM_HOTKEY = 0x0312;
        /// <summary>
        /// Modifier flags are ORed when registering, so MOD_CONTROL | MOD_SHIFT = 0x6 requires both
        /// Ctrl and Shift to be held.
        /// </summary>
        private const int MOD_CONTROL = 0x2;
        private const int MOD_SHIFT = 0x4;

        /// <summary>
        /// AppPath stays empty until StartTheCourse copies ThisPath into it; the closing handler
        /// uses that emptiness to decide whether the saved index may be written.
        /// </summary>
        private string CADSoftware, CourseAbbriviation, TheAppPathFolder, CADSoftwareRelease, CDCheckFile, ThisPath, AppPath, CommonAppPath;
        private string BundleName1, BundleName2, BundleName3, BundleName4, BundleName5, BundleName6;
        private string SingleCourseName1, SingleCourseName2, SingleCourseName3, SingleCourseName4, SingleCourseName5, SingleCourseName6, SingleCourseName7, SingleCourseName8, SingleCourseName9, SingleCourseName10, SingleCourseName11, SingleCourseName12, SingleCourseName13, SingleCourseName14, SingleCourseName15;
        private string Bundle1, Bundle2, Bundle3, Bundle4, Bundle5, Bundle6;
        private string SingleCourseCode1, SingleCourseCode2, SingleCourseCode3, SingleCourseCode4, SingleCourseCode5, SingleCourseCode6, SingleCourseCode7, SingleCourseCode8, SingleCourseCode9, SingleCourseCode10, SingleCourseCode11, SingleCourseCode12, SingleCourseCode13, SingleCourseCode14, SingleCourseCode15;
        private string TheCourseName, OldCourseName, PotentialCourseName, InstallationCode, AuthorizationCode, TheRegKeyTestCode, TheProductKey, SingleCourseCode, TheDate, FormLocation;
        private string TheRegistrationKey, TheRegistrationKey1, TheRegistrationKey2, TheRegistrationKey3, TheRegistrationKey4, TheRegistrationKey5, TheRegistrationKey6, TheRegistrationKey7, TheRegistrationKey8, TheRegistrationKey9, TheRegistrationKey10, TheRegistrationKey11, TheRegistrationKey12, TheRegistrationKey13, TheRegistrationKey14, TheRegistrationKey15;
        private string CDDrive, ControlVisibility, InstallDriveLetter, ComputerName, CADSoftwareAbbreviation;
        /// <summary>
        /// TheMasterIndex is the zero-based position of the current lesson in the combo box. It is
        /// read from MasterIndex.txt at start, updated on every selection and written back on
        /// close.
        /// </summary>
        private int MaxNumSingle, InstantMovieTimeSliderButton, WatchFromHistoryList, StaticPlay, BackButtonClick, HistoryCount, DeleteCount, TheMasterIndex, TrialMode, StartTheCourseClicked, LLFlag;
        private int SpeedButtonMouseOffset, SpeedBarCursorX, VolumeButtonMouseOffset, VolumeBarCursorX, MovieSliderMouseOffset;
        private double TotalMovieTime, CurrentMovieTime;
        private bool CourseInstalled, WorkOnline, SpeedButtonMouseDown, VolumeButtonMouseDown, MovieSliderButtonMouseDown;
        private bool Course1_OKStatus, Course2_OKStatus, Course3_OKStatus, Course4_OKStatus, Course5_OKStatus, Course6_OKStatus, Course7_OKStatus, Course8_OKStatus, Course9_OKStatus, Course10_OKStatus, Course11_OKStatus, Course12_OKStatus, Course13_OKStatus, Course14_OKStatus, Course15_OKStatus;
        /// <summary>
        /// Backing fields for the m_events and wc properties below; the constructor assigns them
        /// through those properties.
        /// </summary>
        private ZipEvents _m_events;
        private WebClient _wc;

        /// <summary>
        /// Win32 hot key registration. The Boolean result is discarded at every call, so a
        /// combination already taken by another program fails silently.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);

        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        public Form1()
        {
            // Handlers are attached here, but Load runs only when the form is first shown, so
            // every field assigned below is already set by then.
            Load += Form1_Load;
            LocationChanged += Form1_LocationChanged;
            FormClosing += Form1_FormClosing;
            ResizeEnd += Form1_ResizeEnd;
            Resize += Form1_Resize;
            CADSoftware = "SolidWorks";
            CourseAbbriviation = "SW2019";
            TheAppPathFolder = "TrainingSW2019";
            CADSoftwareRelease = "2019";
            BundleName1 = "SolidWorks 2019: Advanced Bundle";
            BundleName2 = "SolidWorks 2019: Expert Bundle";
            BundleName3 = "SolidWorks 2019: Deluxe Bundle";
            BundleName4 = "SolidWorks 2019: All-In-One Bundle";
            BundleName5 = "";
            BundleName6 = "";
            MaxNumSingle = 5;
            SingleCourseName1 = "SolidWorks 2019: Professional Modeling";
            SingleCourseName2 = "SolidWorks 2019: Advanced Parts and Assemblies";
            SingleCourseName3 = "SolidWorks 2019: Mechanical Drawings";
            SingleCourseName4 = "SolidWorks 2019: Sheet Metal Design";
            SingleCourseName5 = "SolidWorks 2019: FEA Made Simple";
            SingleCourseName6 = "";
            SingleCourseName7 = "";
            SingleCourseName8 = "";
            SingleCourseName9 = "";
            SingleCourseName10 = "";
            SingleCourseName11 = "";
            SingleCourseName12 = "";
            SingleCourseName13 = "";
            SingleCourseName14 = "";
            SingleCourseName15 = "";
            Bundle1 = "N2V547GHJ99Kj65F4";
            Bundle2 = "x2Cdxz256Fd22Aas8";
            Bundle3 = "N2nb6777vF54shg3";
            Bundle4 = "Mk8fhu56qJi4k94";
            Bundle5 = "Mnh35Fr25rFkk2g";
            Bundle6 = "Ljfdw1221dFFDe";
            SingleCourseCode1 = "m28chye7UnBg6g5";
            SingleCourseCode2 = "bBgBt5G8ak8qRRti9";
            SingleCourseCode3 = "hBg67HgtrFd43D";
            SingleCourseCode4 = "9k8jH76Yt65F4er3";
            SingleCourseCode5 = "sSp92kUyj83jv64";
            SingleCourseCode6 = "LaJy47Bg39Kj22x";
            SingleCourseCode7 = "nL73bvh18753Ni8";
            SingleCourseCode8 = "Bjk7Hg35FD281K";
            SingleCourseCode9 = "NmnnnBh432rfV";
            SingleCourseCode10 = "AaszZ2Gudu7N";
            SingleCourseCode11 = "Qqwb89Mjk32";
            SingleCourseCode12 = "Ykn354rffcFF";
            SingleCourseCode13 = "2DfrdCdwgFF23";
            SingleCourseCode14 = "VvVbgr54fD2Hgg3";
            SingleCourseCode15 = "LaQwgI8n5SDC1";
            // Concatenation gives "SW2019" + "1001.ENCRYPTED", i.e. "SW20191001.ENCRYPTED".
            CDCheckFile = CourseAbbriviation + "1001.ENCRYPTED";
            m_events = new ZipEvents();
            // ThisPath has no trailing separator, so every later concatenation with a path
            // starting with a backslash yields exactly one separator.
            ThisPath = App_Path();
            AppPath = "";
            CommonAppPath = "";
            CourseInstalled = true;
            TheCourseName = "";
            OldCourseName = "";
            PotentialCourseName = "";
            TotalMovieTime = 0.0;
            CurrentMovieTime = 0.0;
            InstantMovieTimeSliderButton = 0;
            WatchFromHistoryList = 0;
            StaticPlay = 0;
            BackButtonClick = 0;
            HistoryCount = 1000;
            DeleteCount = 1;
            TheMasterIndex = 0;
            InstallationCode = "";
            AuthorizationCode = "";
            TheRegistrationKey = "";
            TheRegistrationKey1 = "";
            TheRegistrationKey2 = "";
            TheRegistrationKey3 = "";
            TheRegistrationKey4 = "";
            TheRegistrationKey5 = "";
            TheRegistrationKey6 = "";
            TheRegistrationKey7 = "";
            TheRegistrationKey8 = "";
            TheRegistrationKey9 = "";
            TheRegistrationKey10 = "";
            TheRegistrationKey11 = "";
            TheRegistrationKey12 = "";
            TheRegistrationKey13 = "";
            TheRegistrationKey14 = "";
            TheRegistrationKey15 = "";
            TheRegKeyTestCode = "";
            TheProductKey = "";
            SingleCourseCode = "";
            // Joins the Visual Basic current time and date strings with a hyphen, time first.
            TheDate = DateAndTime.TimeString + "-" + DateAndTime.DateString;
            FormLocation = "";
            TrialMode = 1;
            wc = new WebClient();
            CDDrive = "";
            ControlVisibility = "Hide Controls";
            StartTheCourseClicked = 0;
            InstallDriveLetter = "";
            LLFlag = 0;
            ComputerName = "";
            Course1_OKStatus = false;
            Course2_OKStatus = false;
            Course3_OKStatus = false;
            Course4_OKStatus = false;
            Course5_OKStatus = false;
            Course6_OKStatus = false;
            Course7_OKStatus = false;
            Course8_OKStatus = false;
            Course9_OKStatus = false;
            Course10_OKStatus = false;
            Course11_OKStatus = false;
            Course12_OKStatus = false;
            Course13_OKStatus = false;
            Course14_OKStatus = false;
            Course15_OKStatus = false;
            WorkOnline = true;
            CADSoftwareAbbreviation = "";
            SpeedButtonMouseDown = false;
            SpeedButtonMouseOffset = 0;
            SpeedBarCursorX = 0;
            VolumeButtonMouseDown = false;
            VolumeButtonMouseOffset = 0;
            VolumeBarCursorX = 0;
            MovieSliderButtonMouseDown = false;
            MovieSliderMouseOffset = 0;

            // This call is required by the designer.
            InitializeComponent();
        }

        /// <summary>
        /// Maps a four-character code to a course title by case-sensitive ordinal comparison (the
        /// false argument selects binary compare). The titles match BundleName1 to BundleName4 and
        /// SingleCourseName1 to SingleCourseName5. A code that matches none leaves
        /// PotentialCourseName at its previous value, which is "" initially.
        /// </summary>
        private void GetPotentialCourseName(string CourseCodeName)
        {
            if (Operators.CompareString(CourseCodeName, "0624", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Advanced Bundle";
            }
            else if (Operators.CompareString(CourseCodeName, "0625", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Expert Bundle";
            }
            else if (Operators.CompareString(CourseCodeName, "0626", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Deluxe Bundle";
            }
            else if (Operators.CompareString(CourseCodeName, "0627", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: All-In-One Bundle";
            }
            else if (Operators.CompareString(CourseCodeName, "0628", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Professional Modeling";
            }
            else if (Operators.CompareString(CourseCodeName, "0701", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Advanced Parts and Assemblies";
            }
            else if (Operators.CompareString(CourseCodeName, "0702", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Mechanical Drawings";
            }
            else if (Operators.CompareString(CourseCodeName, "0703", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: Sheet Metal Design";
            }
            else if (Operators.CompareString(CourseCodeName, "0704", false) == 0)
            {
                PotentialCourseName = "SolidWorks 2019: FEA Made Simple";
            }
        }

        private ZipEvents m_events
        {
            get
            {
                return _m_events;
            }

            // Synchronized makes the setter lock on the form instance; the getter takes no lock.
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _m_events = value;
            }
        }

        private WebClient wc
        {
            get
            {
                return _wc;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _wc = value;
            }
        }

        /// <summary>
        /// Restores the saved window size, then checks for another running copy. GetProcessesByName
        /// counts every process named TrainingSW2019, including this one, so a count above 1 means
        /// another copy is open. That case shows the warning and exits without calling
        /// StartTheCourse, so no files are loaded and no hot keys are registered.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            string WarningMessage = "Only one instance of the Lesson Player\r\ncan be open.\r\n \r\nClick the course icon in the task bar\r\non the bottom of your monitor\r\nscreen to open the course.";
            PurchaseButtonPanel.Visible = false;
            RegisterButtonPanel.Visible = false;
            ComputerName = Dns.GetHostName();
            Size = MySettingsProperty.Settings.Form_Size;

            if (Process.GetProcessesByName(TheAppPathFolder).Length > 1)
            {
                _ = MessageBox.Show(WarningMessage, "The course is already open.");
                Application.Exit();
            }
            else
            {
                StartTheCourse();
            }
        }

        /// <summary>
        /// Every move stores the new position in the settings object, which StartTheCourse reads
        /// back as the starting location.
        /// </summary>
        private void Form1_LocationChanged(object sender, EventArgs e)
        {
            SaveFormLocation();
        }

        /// <summary>
        /// Saves the size and releases the five hot key ids. These are the same ids 100 to 500 that
        /// StartTheCourse registers and WndProc dispatches on.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            MySettingsProperty.Settings.Form_Size = Size;
            _ = UnregisterHotKey(Handle, 100);
            _ = UnregisterHotKey(Handle, 200);
            _ = UnregisterHotKey(Handle, 300);
            _ = UnregisterHotKey(Handle, 400);
            _ = UnregisterHotKey(Handle, 500);

            // Only when StartTheCourse has run; otherwise the path would start with a backslash
            // and point at the drive root.
            if (Operators.CompareString(AppPath, "", false) != 0)
            {
                // Add TheMasterIndex number to the master index so that is the initial position of the combo box for the next start of the course.
                MasterIndexComboBox.Items.Clear();
                // After clearing, the index is the only item, so MasterIndex.txt ends up holding
                // one line with that number, which StartTheCourse reads back as Items[0].
                _ = MasterIndexComboBox.Items.Add(TheMasterIndex);
                SaveComboBox(MasterIndexComboBox, AppPath + @"\Support\Control\MasterIndex.txt");
            }
        }

        /// <summary>
        /// WParam carries the id given to RegisterHotKey, so its string form is "100" to "500". Ids
        /// outside that set are ignored. Every message, hot key or not, is still passed on to
        /// base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_HOTKEY)
            {
                string KeyValue = m.WParam.ToString();

                if (Operators.CompareString(KeyValue, "100", false) == 0)
                {
                    PlayButtonWasClicked();
                }
                else if (Operators.CompareString(KeyValue, "200", false) == 0)
                {
                    NextButtonWasClicked();
                }
                else if (Operators.CompareString(KeyValue, "300", false) == 0)
                {
                    BackButtonWasClicked();
                }
                else if (Operators.CompareString(KeyValue, "400", false) == 0)
                {
                    StepLessonBack();
                }
                else if (Operators.CompareString(KeyValue, "500", false) == 0)
                {
                    StepLessonForward();
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Beeps, then toggles the shortcut key help panel, whose position Form1_Resize keeps
        /// centred.
        /// </summary>
        private void ShortCutKeyButton_Click(object sender, EventArgs e)
        {
            ButtonClick();

            if (ShortCutKeyPanel.Visible == true)
            {
                ShortCutKeyPanel.Visible = false;
            }
            else
            {
                ShortCutKeyPanel.Visible = true;
            }
        }

        private string App_Path()
        {
            // Removes one or more trailing separators from the base directory, which normally ends
            // with one.
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// The order matters. MasterIndex.txt is loaded into the combo box only so its first line
        /// can be read as the saved index, and that must happen before Lessons.txt replaces the
        /// items. A missing file, an empty MasterIndex.txt or a non-numeric first line throws. An
        /// index not below the lesson count makes the SelectedIndex setter throw
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void StartTheCourse()
        {
            // The course is installed with the player (CourseInstalled).
            AppPath = ThisPath;
            Location = MySettingsProperty.Settings.Form_Location;
            LoadComboBox(MasterIndexComboBox, AppPath + @"\Support\Control\MasterIndex.txt");
            TheMasterIndex = Conversions.ToInteger(MasterIndexComboBox.Items[0]);
            LoadComboBox(MasterIndexComboBox, AppPath + @"\Support\Control\Lessons.txt");
            // Loading cleared the selection to -1, so this assignment always changes the index and
            // raises SelectedIndexChanged, which loads the lesson movie.
            MasterIndexComboBox.SelectedIndex = TheMasterIndex;
            // Keys values equal Windows virtual key codes, so Ctrl+Shift+P, N, B, Left and Right
            // map to ids 100 to 500.
            _ = RegisterHotKey(Handle, 100, MOD_CONTROL | MOD_SHIFT, (int)Keys.P);
            _ = RegisterHotKey(Handle, 200, MOD_CONTROL | MOD_SHIFT, (int)Keys.N);
            _ = RegisterHotKey(Handle, 300, MOD_CONTROL | MOD_SHIFT, (int)Keys.B);
            _ = RegisterHotKey(Handle, 400, MOD_CONTROL | MOD_SHIFT, (int)Keys.Left);
            _ = RegisterHotKey(Handle, 500, MOD_CONTROL | MOD_SHIFT, (int)Keys.Right);
        }

        /// <summary>
        /// Replaces all items with one item per file line. An empty file leaves the box empty, and
        /// a missing file throws FileNotFoundException.
        /// </summary>
        private void LoadComboBox(ComboBox TheComboBox, string TheFile)
        {
            TheComboBox.Items.Clear();
            foreach (string TheLine in File.ReadAllLines(TheFile))
            {
                _ = TheComboBox.Items.Add(TheLine);
            }
        }

        private void SaveComboBox(ComboBox TheComboBox, string TheFile)
        {
            // false overwrites the file; the using block closes the writer even if a write throws.
            using (StreamWriter TheWriter = new StreamWriter(TheFile, false))
            {
                foreach (object TheItem in TheComboBox.Items)
                {
                    // Writes each item's string form on its own line.
                    TheWriter.WriteLine(TheItem);
                }
            }
        }

        private void MasterIndexComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            TheMasterIndex = MasterIndexComboBox.SelectedIndex;
            // Builds the movie path from the selected text. For example, the item "Lesson01" gives
            // AppPath\Lessons\Lesson01.mp4. Next, back, the hot keys and startup all change
            // lessons through this handler.
            MoviePlayer.URL = AppPath + @"\Lessons\" + Conversions.ToString(MasterIndexComboBox.SelectedItem) + ".mp4";
        }

        private void SaveFormLocation()
        {
            MySettingsProperty.Settings.Form_Location = Location;
        }

        private void Form1_Resize(object sender, EventArgs e)
        {
            // Centres the panel with integer division. For example, a client area of 800×600 and a
            // panel of 400×200 give (200, 200).
            ShortCutKeyPanel.Location = new Point((ClientSize.Width - ShortCutKeyPanel.Width) / 2, (ClientSize.Height - ShortCutKeyPanel.Height) / 2);
        }

        private void Form1_ResizeEnd(object sender, EventArgs e)
        {
            // ResizeEnd fires once when the user finishes a drag. The size is also saved again on
            // closing.
            MySettingsProperty.Settings.Form_Size = Size;
        }

        private void ButtonClick()
        {
            // Plays the system beep as click feedback; the hot key paths do not call it.
            System.Media.SystemSounds.Beep.Play();
        }

        private void PlayButtonWasClicked()
        {
            // Any state other than playing, such as paused, stopped or ready, leads to play, so
            // the same key toggles in both directions.
            if (MoviePlayer.playState == WMPPlayState.wmppsPlaying)
            {
                MoviePlayer.Ctlcontrols.pause();
            }
            else
            {
                MoviePlayer.Ctlcontrols.play();
            }
        }

        private void NextButtonWasClicked()
        {
            // Stops at the last item. With 10 lessons, index 9 stays 9. An increment raises
            // SelectedIndexChanged and loads the next movie.
            if (MasterIndexComboBox.SelectedIndex < MasterIndexComboBox.Items.Count - 1)
            {
                MasterIndexComboBox.SelectedIndex += 1;
            }
        }

        private void BackButtonWasClicked()
        {
            // Stops at index 0, so pressing back on the first lesson does nothing.
            if (MasterIndexComboBox.SelectedIndex > 0)
            {
                MasterIndexComboBox.SelectedIndex -= 1;
            }
        }

        private void StepLessonBack()
        {
            // currentPosition is in seconds, so each press seeks five seconds back;
            // StepLessonForward seeks the same amount forward.
            MoviePlayer.Ctlcontrols.currentPosition -= 5;
        }

        private void StepLessonForward()
        {
            MoviePlayer.Ctlcontrols.currentPosition += 5;
        }

        /// <summary>
        /// The on-screen buttons beep and then share the hot key routines, so the button and hot
        /// key behaviour stays the same.
        /// </summary>
        private void PlayButton_Click(object sender, EventArgs e)
        {
            ButtonClick();
            PlayButtonWasClicked();
        }

        private void NextButton_Click(object sender, EventArgs e)
        {
            ButtonClick();
            NextButtonWasClicked();
        }

        private void BackButton_Click(object sender, EventArgs e)
        {
            ButtonClick();
            BackButtonWasClicked();
        }
    }
}
