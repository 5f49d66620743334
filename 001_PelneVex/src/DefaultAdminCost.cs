/*
 * Edits the default paper cost per page, ink cost per page and ink cost per image, which the
 * native EcoPrintConfigDll keeps under the fixed name "Set_Default_Printer_Cost". On load the
 * dialog reads the three values and, if the read fails, fills built-in defaults instead, then
 * hooks key filters to the three boxes. The set button parses the boxes with the invariant
 * culture, writes the values back, and closes the dialog only when the native call returns 0.
 */
namespace PelneVex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    public class DefaultAdminCost : Form
    {
        private Label label4;
        private Label label3;
        private TextBox txtPaperCost;
        private TextBox txtInkCost;
        private Button btnSetCost;
        private Button btnClose;
        private IContainer components;
        private Label label1;
        private TextBox txtInkImgCost;
        /// <summary>
        /// The set handler passes the name's character count as strlen and closes the dialog only
        /// when this returns 0.
        /// </summary>
        [DllImport("EcoPrintConfigDll", EntryPoint="UpdateAdminPrinterCostInfo")]
        public static extern int UpdateAdminPrinterCostInfo([MarshalAs(UnmanagedType.LPWStr)] string PrinterName, int strlen, float fCostPerPage, float fInkCostPerPage, float fInkCostPerImage);
        /// <summary>
        /// The load handler shows the three by-ref values only when this returns 0.
        /// </summary>
        [DllImport("EcoPrintConfigDll", EntryPoint="ReadAdminPrinterCostInfo")]
        public static extern int ReadAdminPrinterCostInfo([MarshalAs(UnmanagedType.LPWStr)] string PrinterName, ref float fCostPerPage, ref float fInkCostPerPage, ref float fInkCostPerImage);

        public DefaultAdminCost()
        {
            // Controls must exist before their captions are set below. Each LoadStringW call fills
            // the single StringBuilder shared through MainConfigForm, so its text is copied with
            // ToString before the next call overwrites it.
            this.InitializeComponent();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300001u, MainConfigForm.wszString, 
                MainConfigForm.wszString.Capacity + 1);
            this.btnSetCost.Text = MainConfigForm.wszString.ToString();

            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300002u, MainConfigForm.wszString,
                MainConfigForm.wszString.Capacity + 1);
            this.btnClose.Text = MainConfigForm.wszString.ToString();

            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300003u, MainConfigForm.wszString,
                MainConfigForm.wszString.Capacity + 1);
            this.label4.Text = MainConfigForm.wszString.ToString();

            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300004u, MainConfigForm.wszString,
                MainConfigForm.wszString.Capacity + 1);
            this.label3.Text = MainConfigForm.wszString.ToString();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300005u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.Text = MainConfigForm.wszString.ToString();
            MainConfigForm.LoadStringW(MainConfigForm.hResDll, 1300075u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
            this.label1.Text = MainConfigForm.wszString.ToString();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DefaultAdminCost));
            this.btnSetCost = new Button();
            this.btnClose = new Button();
            this.label4 = new Label();
            this.label3 = new Label();
            this.txtPaperCost = new TextBox();
            this.txtInkCost = new TextBox();
            this.label1 = new Label();
            this.txtInkImgCost = new TextBox();
            base.SuspendLayout();
            this.btnSetCost.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnSetCost.ForeColor = SystemColors.ActiveCaptionText;
            this.btnSetCost.Image = (Image)resources.GetObject("btnSetCost.Image");
            this.btnSetCost.Location = new Point(10, 0x6c);
            this.btnSetCost.Name = "btnSetCost";
            this.btnSetCost.Size = new Size(0x83, 0x1a);
            this.btnSetCost.TabIndex = 0;
            this.btnSetCost.Click += new EventHandler(this.btnSetCost_Click);
            this.btnClose.DialogResult = DialogResult.Cancel;
            this.btnClose.Font = new Font("Arial", 8.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnClose.ForeColor = SystemColors.ActiveCaptionText;
            this.btnClose.Image = (Image) resources.GetObject("btnClose.Image");
            this.btnClose.Location = new Point(0x90, 0x6c);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new Size(0x83, 0x1a);
            this.btnClose.TabIndex = 3;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            this.label4.Location = new Point(10, 0x2e);
            this.label4.Name = "label4";
            this.label4.Size = new Size(0xae, 0x12);
            this.label4.TabIndex = 5;
            this.label3.Location = new Point(10, 14);
            this.label3.Name = "label3";
            this.label3.Size = new Size(0xae, 0x12);
            this.label3.TabIndex = 4;
            this.txtPaperCost.Location = new Point(0xbb, 14);
            this.txtPaperCost.Name = "txtPaperCost";
            this.txtPaperCost.Size = new Size(0x58, 20);
            this.txtPaperCost.TabIndex = 1;
            this.txtInkCost.Location = new Point(0xbb, 0x2e);
            this.txtInkCost.Name = "txtInkCost";
            this.txtInkCost.Size = new Size(0x58, 20);
            this.txtInkCost.TabIndex = 2;
            this.label1.Location = new Point(10, 0x4d);
            this.label1.Name = "label1";
            this.label1.Size = new Size(0xae, 0x12);
            this.label1.TabIndex = 5;
            this.txtInkImgCost.Location = new Point(0xbb, 0x4d);
            this.txtInkImgCost.Name = "txtInkImgCost";
            this.txtInkImgCost.Size = new Size(0x58, 20);
            this.txtInkImgCost.TabIndex = 2;
            this.AutoScaleBaseSize = new Size(5, 13);
            this.BackColor = Color.FromArgb(0xf7, 0xf7, 0xf7);
            this.CancelButton = this.btnClose;
            base.ClientSize = new Size(0x120, 146);
            this.Controls.Add(this.txtInkImgCost);
            this.Controls.Add(this.txtInkCost);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtPaperCost);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnSetCost);
            this.Controls.Add(this.btnClose);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Icon = (Icon)resources.GetObject("$this.Icon");
            this.MaximizeBox = false;
            base.Name = "DefaultAdminCost";
            base.StartPosition = FormStartPosition.CenterParent;
            base.Load += new EventHandler(this.DefaultAdminCost_Load);
            base.ResumeLayout(false);
            base.PerformLayout();
        }

        /// <summary>
        /// Typed keys are limited to digits, backspace and a single '.'. A second '.' is
        /// dropped while the text already holds one.
        /// </summary>
        private void txtInkCost_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.')
                e.Handled = true;
            else
            {
                if (this.txtInkCost.Text.IndexOf(".", 0, this.txtInkCost.Text.Length) >= 0 &&
                    e.KeyChar == '.')
                    e.Handled = true;
            }
        }

        /// <summary>
        /// This applies the same filter as the ink box to this box's own text. Setting Handled
        /// drops any character that is not a digit, backspace or '.', and drops a '.' once the text
        /// already holds one. For example, with "0.03" a '.' is dropped, but '5' gives "0.035".
        /// </summary>
        private void txtPaperCost_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.')
                e.Handled = true;
            else
            {
                if (this.txtPaperCost.Text.IndexOf(".", 0, this.txtPaperCost.Text.Length) >=0 &&
                    e.KeyChar == '.')
                    e.Handled = true;
            }
        }

        private void DefaultAdminCost_Load(object sender, EventArgs e)
        {
            float fCostPerPage = 0;
            float fInkCostPerPage = 0;
            float fInkCostPerImage = 0;

            int nRet = ReadAdminPrinterCostInfo("Set_Default_Printer_Cost",
                ref fCostPerPage, ref fInkCostPerPage, ref fInkCostPerImage);

            // A nonzero result means nothing was read. If resource string 3000000 equals
            // "JAPANESE", the defaults are 1.0, 3.0 and 30.0; any other text gives 0.035, 0.025
            // and 0.025.
            if (nRet != 0)
            {
                MainConfigForm.LoadStringW(MainConfigForm.hResDll, 3000000u, MainConfigForm.wszString, MainConfigForm.wszString.Capacity + 1);
                if (MainConfigForm.wszString.ToString() == "JAPANESE")
                {
                    this.txtPaperCost.Text = "1.0";
                    this.txtInkCost.Text = "3.0";
                    this.txtInkImgCost.Text = "30.0";
                }
                else
                {
                    this.txtPaperCost.Text = "0.035";
                    this.txtInkCost.Text = "0.025";
                    this.txtInkImgCost.Text = "0.025";
                }

            }
            else
            {
                // Invariant formatting writes '.' as the decimal separator, the one the key
                // filters let through and the invariant parse in the set handler expects; for
                // example, 0.035f shows as "0.035".
                this.txtPaperCost.Text = fCostPerPage.ToString(CultureInfo.InvariantCulture);
                this.txtInkCost.Text = fInkCostPerPage.ToString(CultureInfo.InvariantCulture);
                this.txtInkImgCost.Text = fInkCostPerImage.ToString(CultureInfo.InvariantCulture);
            }
            this.txtPaperCost.KeyPress += new KeyPressEventHandler(this.txtPaperCost_KeyPress);
            this.txtInkCost.KeyPress += new KeyPressEventHandler(this.txtInkCost_KeyPress); 
            this.txtInkImgCost.KeyPress += new KeyPressEventHandler(this.txtInkImgCost_KeyPress);
        }

        /// <summary>
        /// Filters the per-image ink box by the same rules, checked against its own text.
        /// </summary>
        private void txtInkImgCost_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)Keys.Back && e.KeyChar != '.')
                e.Handled = true;
            else
            {
                if (this.txtInkImgCost.Text.IndexOf(".", 0, this.txtInkImgCost.Text.Length) >= 0 &&
                    e.KeyChar == '.')
                    e.Handled = true;
            }
        }

        private void btnSetCost_Click(object sender, EventArgs e)
        {
            float costPerPage = 0;
            float inkCostPerPage = 0;
            float inkCostPerImage = 0;

            // An empty field is saved as 0; a field that is no number saves nothing.
            if (this.txtPaperCost.Text != "" && !float.TryParse(this.txtPaperCost.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out costPerPage))
                return;

            // The boxes are checked in the order paper, ink, image. The first one that fails to
            // parse ends the handler with no message, so none of the three is written, even when
            // the others are valid.
            if (this.txtInkCost.Text != "" && !float.TryParse(this.txtInkCost.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out inkCostPerPage))
                return;

            if (this.txtInkImgCost.Text != "" && !float.TryParse(this.txtInkImgCost.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out inkCostPerImage))
                return;

            int nErrcd;
            // This is the same fixed name the load handler reads, so saved values show the next
            // time the dialog opens.
            string printerName = "Set_Default_Printer_Cost";
            nErrcd = UpdateAdminPrinterCostInfo(printerName, printerName.Length, costPerPage, inkCostPerPage, inkCostPerImage);
            // On a nonzero result the dialog stays open with the entered values.
            if (nErrcd == 0)
                Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            // btnClose is also the form's CancelButton, so pressing Escape runs this handler too.
            Close();
        }
    }
}
