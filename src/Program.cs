using System;
using System.Windows.Forms;
using TrainingSW2019.My;

namespace TrainingSW2019
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form1());
            // Visual Basic's My.Settings saved the settings at shutdown.
            MySettingsProperty.Settings.Save();
        }
    }
}
