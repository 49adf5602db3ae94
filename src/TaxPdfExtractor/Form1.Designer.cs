namespace TaxPdfExtractor
{
    partial class Form1
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtFolder = null!;
        private Button btnSelectFolder = null!;
        private Button btnExtract = null!;
        private Button btnOptions = null!;
        private ListBox lstLog = null!;
        private Label lblTitle = null!;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null)) components.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            txtFolder    = new TextBox();
            btnSelectFolder = new Button();
            btnExtract   = new Button();
            btnOptions   = new Button();
            lstLog       = new ListBox();
            lblTitle     = new Label();
            SuspendLayout();

            lblTitle.Text     = "양도소득세 PDF → 엑셀 추출기";
            lblTitle.Font     = new Font("맑은 고딕", 14F, FontStyle.Bold);
            lblTitle.Location = new Point(12, 12);
            lblTitle.Size     = new Size(760, 32);

            txtFolder.Location = new Point(12, 56);
            txtFolder.Size     = new Size(640, 27);
            txtFolder.Font     = new Font("맑은 고딕", 10F);
            txtFolder.ReadOnly = true;

            btnSelectFolder.Text     = "폴더 선택";
            btnSelectFolder.Location = new Point(660, 55);
            btnSelectFolder.Size     = new Size(120, 29);
            btnSelectFolder.Font     = new Font("맑은 고딕", 9F);
            btnSelectFolder.Click   += btnSelectFolder_Click;

            btnExtract.Text      = "엑셀 추출 시작";
            btnExtract.Location  = new Point(12, 92);
            btnExtract.Size      = new Size(652, 40);
            btnExtract.Font      = new Font("맑은 고딕", 11F, FontStyle.Bold);
            btnExtract.BackColor = Color.FromArgb(21, 101, 192);
            btnExtract.ForeColor = Color.White;
            btnExtract.FlatStyle = FlatStyle.Flat;
            btnExtract.Click    += btnExtract_Click;

            btnOptions.Text      = "⚙ 옵션";
            btnOptions.Location  = new Point(672, 92);
            btnOptions.Size      = new Size(108, 40);
            btnOptions.Font      = new Font("맑은 고딕", 10F);
            btnOptions.BackColor = Color.FromArgb(66, 66, 66);
            btnOptions.ForeColor = Color.White;
            btnOptions.FlatStyle = FlatStyle.Flat;
            btnOptions.Click    += btnOptions_Click;

            lstLog.Location        = new Point(12, 144);
            lstLog.Size            = new Size(768, 280);
            lstLog.Font            = new Font("Consolas", 9F);
            lstLog.HorizontalScrollbar = true;

            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode       = AutoScaleMode.Font;
            ClientSize          = new Size(800, 440);
            Text                = "TaxPdfExtractor v1.0";
            Font                = new Font("맑은 고딕", 9F);
            StartPosition       = FormStartPosition.CenterScreen;
            Controls.AddRange(new Control[] { lblTitle, txtFolder, btnSelectFolder, btnExtract, btnOptions, lstLog });
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
