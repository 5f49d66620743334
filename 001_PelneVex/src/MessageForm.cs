/*
 * Shows a fixed-size message dialog with up to two buttons and a check box, and reports the user's
 * choice through public int fields. Five constructor flags, each meaning "on" when set to 1, pick
 * the buttons: OK and Yes share the left button, and Cancel, Close and No share the right one.
 * Message must be set before the form loads, because the label copies it then. After the dialog
 * closes, the caller reads OkClicked, CancelClicked and DontShow.
 */
namespace PelneVex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class MessageForm : Form
    {
        private Label label1;
        private string m_message;
        private Button bTnOk;
        private Button bTnCancel;
        private CheckBox checkBoxDontShow;
        private IContainer components;
        /// <summary>
        /// These hold the constructor's button flags. Only the value 1 has any effect.
        /// </summary>
        public int mOk;
        public int mCancel;
        public int mClose;
        public int mYes;
        public int mNo;
        /// <summary>
        /// These are reset to 0 at each load. A click sets one clicked flag to 1, and DontShow
        /// becomes 1 only if the box is ticked at that moment. Closing by the title bar leaves all
        /// three at 0.
        /// </summary>
        public int OkClicked;
        public int CancelClicked;
        public int DontShow;
        public int bTnOkLeft;
        public int bTnCancelLeft;
        public MessageForm(int Ok, int Cancel, int Close, int Yes, int No)
        {
            this.InitializeComponent();
            // These default captions are replaced at load for any button whose flag is on.
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300056u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.bTnOk.Text = MainConfigForm.wszString.ToString();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300057u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.bTnCancel.Text = MainConfigForm.wszString.ToString();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300080u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.checkBoxDontShow.Text = MainConfigForm.wszString.ToString();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300060u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.Text = MainConfigForm.wszString.ToString();
            this.mOk = Ok;
            this.mCancel = Cancel;
            // Inside this constructor the Close parameter hides the inherited Close method, so
            // this line stores the flag.
            this.mClose = Close;
            this.mYes = Yes;
            this.mNo = No;
        }

        public string Message
        {
            get
            {
                return this.m_message;
            }
            set
            {
                this.m_message = value;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MessageForm));
            this.label1 = new Label();
            this.bTnOk = new Button();
            this.bTnCancel = new Button();
            this.checkBoxDontShow = new CheckBox();
            base.SuspendLayout();
            this.label1.Location = new Point(0x10, 8);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0x108, 0x30);
            this.label1.TabIndex = 0;
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            this.bTnOk.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bTnOk.ForeColor = SystemColors.ActiveCaptionText;
            this.bTnOk.Image = (Image)resources.GetObject("bTnOk.Image");
            this.bTnOk.Location = new Point(0x70, 0x43);
            this.bTnOk.Name = "bTnOk";
            this.bTnOk.Size = new Size(0x4b, 0x17);
            this.bTnOk.TabIndex = 1;
            this.bTnOk.Click += new EventHandler(this.bTnOk_Click);
            this.bTnCancel.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.bTnCancel.ForeColor = SystemColors.ActiveCaptionText;
            this.bTnCancel.Image = (Image) resources.GetObject("bTnCancel.Image");
            this.bTnCancel.Location = new Point(200, 0x43);
            this.bTnCancel.Name = "bTnCancel";
            this.bTnCancel.Size = new Size(0x4b, 0x17);
            this.bTnCancel.TabIndex = 2;
            this.bTnCancel.Click += new EventHandler(this.bTnCancel_Click);
            this.checkBoxDontShow.Location = new Point(0x10, 0x5f);
            this.checkBoxDontShow.Name = "checkBoxDontShow";
            this.checkBoxDontShow.Size = new Size(0x108, 0x15);
            this.checkBoxDontShow.TabIndex = 3;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
            base.ClientSize = new Size(290, 0x77);
            base.Controls.Add(this.checkBoxDontShow);
            base.Controls.Add(this.bTnCancel);
            base.Controls.Add(this.bTnOk);
            base.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            this.MaximumSize = new Size(0x128, 0x90);
            this.MinimizeBox = false;
            this.MinimumSize = new Size(0x128, 0x90);
            base.Name = "MessageForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.MessageForm_Load);
            base.ResumeLayout(false);
        }

        private void MessageForm_Load(object sender, EventArgs e)
        {
            this.label1.Text = this.m_message;
            // Both buttons start hidden and are shown only when one of their flags is 1, so with
            // all flags 0 the dialog has no button.
            this.bTnOk.Visible = false;
            this.bTnCancel.Visible = false;
            this.OkClicked = 0;
            this.CancelClicked = 0;
            this.DontShow = 0;
            this.bTnOkLeft = this.bTnOk.Left;
            this.bTnCancelLeft = this.bTnCancel.Left;

            if (this.mOk == 1)
            {
                this.bTnOk.Visible = true;
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300056u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                this.bTnOk.Text = MainConfigForm.wszString.ToString();
            }
            // Cancel, Close and No all write the right button's caption, tested in that order, so
            // the last flag set wins; for example, Cancel=1 and No=1 shows the No caption. In the
            // same way, Yes overrides OK on the left button.
            if (this.mCancel == 1)
            {
                this.bTnCancel.Visible = true;
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300057u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                this.bTnCancel.Text = MainConfigForm.wszString.ToString();
            }
            if (this.mClose == 1)
            {
                this.bTnCancel.Visible = true;
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300002u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                this.bTnCancel.Text = MainConfigForm.wszString.ToString();
            }
            if (this.mYes == 1)
            {
                this.bTnOk.Visible = true;
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300082u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                this.bTnOk.Text = MainConfigForm.wszString.ToString();
            }
            if (this.mNo == 1)
            {
                this.bTnCancel.Visible = true;
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1500001u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                this.bTnCancel.Text = MainConfigForm.wszString.ToString();
            }
            // With Yes and No both on, the buttons shift left from the positions recorded above:
            // with the designer layout, 112 becomes 67 and 200 becomes 147.
            if (this.mYes == 1 && this.mNo == 1)
            {
                this.bTnOk.Left = bTnOkLeft - 45;
                this.bTnCancel.Left = bTnCancelLeft - 53; 
            }
        }

        /// <summary>
        /// The check box is read only at click time, so ticking it and then closing by the title
        /// bar leaves DontShow at 0.
        /// </summary>
        private void bTnOk_Click(object sender, EventArgs e)
        {
            if (checkBoxDontShow.Checked == true)
                this.DontShow = 1;
            this.OkClicked = 1;
            Close();
            bTnOk.Left = bTnOkLeft - 20;
            bTnCancel.Left = bTnCancelLeft - 20; 
        }

        private void bTnCancel_Click(object sender, EventArgs e)
        {
            if (checkBoxDontShow.Checked == true)
                this.DontShow = 1;
            this.CancelClicked = 1;
            Close();
            bTnOk.Left = bTnOkLeft - 20;
            bTnCancel.Left = bTnCancelLeft - 20;
        }
    }
}
