/*
 * Builds the tool's main window, with one button that opens the DefaultAdminCost dialog and one
 * that closes the window. Every caption comes from a resource DLL that is loaded once from beside
 * the executable. Captions and the closing question all pass through one shared StringBuilder. A
 * MessageForm question guards closing until its box has been ticked once.
 */
namespace PelneVex
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Main window of the configuration tool. It also holds the resource DLL and the string
    /// buffer through which every dialog loads its captions.
    /// </summary>
    public class MainConfigForm : Form
    {
        private Button btnDefaultCost;
        private Button btnClose;
        private int dontAsk;

        [DllImport("kernel32.dll", EntryPoint="LoadLibraryW", CharSet=CharSet.Unicode)]
        public static extern IntPtr LoadLibraryW(string lpFileName);
        [DllImport("user32.dll", EntryPoint="LoadStringW", CharSet=CharSet.Unicode)]
        public static extern int LoadStringW(IntPtr hInstance, uint uID, StringBuilder lpBuffer, int nBufferMax);

        /// <summary>
        /// The field is public and writable, so caption loading can be pointed at another resource
        /// DLL; the tests swap it to change language.
        /// </summary>
        public static IntPtr hResDll = LoadLibraryW(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "PelneVexRes.dll"));
        public static StringBuilder wszString = new StringBuilder(256);

        public MainConfigForm()
        {
            this.InitializeComponent();
            // Each load overwrites wszString, so its text is copied out with ToString before the
            // next load.
            LoadStringW(hResDll, 1300005u, wszString, wszString.Capacity + 1);
            this.btnDefaultCost.Text = wszString.ToString();
            LoadStringW(hResDll, 1300002u, wszString, wszString.Capacity + 1);
            this.btnClose.Text = wszString.ToString();
        }

        private void InitializeComponent()
        {
            this.btnDefaultCost = new Button();
            this.btnClose = new Button();
            base.SuspendLayout();
            this.btnDefaultCost.Location = new Point(10, 10);
            this.btnDefaultCost.Name = "btnDefaultCost";
            this.btnDefaultCost.Size = new Size(0x83, 0x1a);
            this.btnDefaultCost.TabIndex = 0;
            this.btnDefaultCost.Click += new EventHandler(this.btnDefaultCost_Click);
            this.btnClose.Location = new Point(0x90, 10);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x83, 0x1a);
            this.btnClose.TabIndex = 1;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
            base.ClientSize = new Size(0x120, 0x2e);
            this.Controls.Add(this.btnDefaultCost);
            this.Controls.Add(this.btnClose);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            base.Name = "MainConfigForm";
            base.FormClosing += new FormClosingEventHandler(this.MainConfigForm_FormClosing);
            base.ResumeLayout(false);
        }

        private void btnDefaultCost_Click(object sender, EventArgs e)
        {
            using (DefaultAdminCost dialog = new DefaultAdminCost())
                dialog.ShowDialog(this);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Closing asks first, Yes to close and No to stay, until the question's box was ticked.
        /// </summary>
        private void MainConfigForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.dontAsk == 1)
                return;
            using (MessageForm question = new MessageForm(0, 0, 0, 1, 1))
            {
                LoadStringW(hResDll, 1300083u, wszString, wszString.Capacity + 1);
                question.Message = wszString.ToString();
                question.ShowDialog(this);
                // The box is kept whatever the answer. Ticking it and answering No keeps the
                // window open, yet every later close goes through unasked.
                this.dontAsk = question.DontShow;
                e.Cancel = question.OkClicked == 0;
            }
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainConfigForm());
        }
    }
}
