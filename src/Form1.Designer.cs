using System.Drawing;
using System.Windows.Forms;
using AxWMPLib;

namespace TrainingSW2019
{
    public partial class Form1
    {
        internal AxWindowsMediaPlayer MoviePlayer;
        internal FlowLayoutPanel ControlsPanel;
        internal Button BackButton;
        internal Button PlayButton;
        internal Button NextButton;
        internal ComboBox MasterIndexComboBox;
        internal Button ShortCutKeyButton;
        internal Panel ShortCutKeyPanel;
        internal Label ShortCutKeyLabel;
        internal Panel PurchaseButtonPanel;
        internal Panel RegisterButtonPanel;

        private void InitializeComponent()
        {
            MoviePlayer = new AxWindowsMediaPlayer();
            ControlsPanel = new FlowLayoutPanel();
            BackButton = new Button();
            PlayButton = new Button();
            NextButton = new Button();
            MasterIndexComboBox = new ComboBox();
            ShortCutKeyButton = new Button();
            ShortCutKeyPanel = new Panel();
            ShortCutKeyLabel = new Label();
            PurchaseButtonPanel = new Panel();
            RegisterButtonPanel = new Panel();

            MoviePlayer.Name = "MoviePlayer";
            MoviePlayer.Dock = DockStyle.Fill;
            MoviePlayer.BackColor = Color.Black;
            MoviePlayer.ForeColor = Color.White;

            ControlsPanel.Name = "ControlsPanel";
            ControlsPanel.Dock = DockStyle.Bottom;
            ControlsPanel.AutoSize = true;
            ControlsPanel.Controls.AddRange(new Control[] { BackButton, PlayButton, NextButton, MasterIndexComboBox, ShortCutKeyButton });

            BackButton.Name = "BackButton";
            BackButton.Text = "Back";
            BackButton.Click += BackButton_Click;
            PlayButton.Name = "PlayButton";
            PlayButton.Text = "Play / Pause";
            PlayButton.AutoSize = true;
            PlayButton.Click += PlayButton_Click;
            NextButton.Name = "NextButton";
            NextButton.Text = "Next";
            NextButton.Click += NextButton_Click;

            MasterIndexComboBox.Name = "MasterIndexComboBox";
            MasterIndexComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            MasterIndexComboBox.Width = 250;
            MasterIndexComboBox.SelectedIndexChanged += MasterIndexComboBox_SelectedIndexChanged;

            ShortCutKeyButton.Name = "ShortCutKeyButton";
            ShortCutKeyButton.Text = "Shortcut Keys";
            ShortCutKeyButton.AutoSize = true;
            ShortCutKeyButton.Click += ShortCutKeyButton_Click;

            ShortCutKeyPanel.Name = "ShortCutKeyPanel";
            ShortCutKeyPanel.Size = new Size(280, 110);
            ShortCutKeyPanel.BorderStyle = BorderStyle.FixedSingle;
            ShortCutKeyPanel.BackColor = SystemColors.Info;
            ShortCutKeyPanel.Visible = false;
            ShortCutKeyPanel.Controls.Add(ShortCutKeyLabel);

            ShortCutKeyLabel.Name = "ShortCutKeyLabel";
            ShortCutKeyLabel.Dock = DockStyle.Fill;
            ShortCutKeyLabel.Text = "Ctrl+Shift+P\tPlay / Pause\nCtrl+Shift+N\tNext lesson\nCtrl+Shift+B\tPrevious lesson\nCtrl+Shift+Left\tStep back 5 s\nCtrl+Shift+Right\tStep forward 5 s";

            PurchaseButtonPanel.Name = "PurchaseButtonPanel";
            RegisterButtonPanel.Name = "RegisterButtonPanel";

            Name = "Form1";
            Text = "Lesson Player";
            StartPosition = FormStartPosition.Manual;
            ClientSize = new Size(800, 600);
            Controls.AddRange(new Control[] { ShortCutKeyPanel, MoviePlayer, ControlsPanel, PurchaseButtonPanel, RegisterButtonPanel });
        }
    }
}
