/*
 * This dialog edits a private copy of the export flags. Its check-change handlers keep at least
 * one mode checked when the user unchecks boxes. On OK it writes the checkbox states into Options,
 * which the caller reads only after an OK result.
 */
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor
{
    public partial class FormOptions : Form
    {
        public ExtractionOptions Options { get; private set; }

        public FormOptions(ExtractionOptions current)
        {
            InitializeComponent();
            // Copying the flags means changes made before Cancel never reach the caller's object.
            Options = new ExtractionOptions
            {
                ExportAll = current.ExportAll,
                ExportByCustomer = current.ExportByCustomer,
                ExportMerged = current.ExportMerged
            };
            chkExportAll.Checked = Options.ExportAll;
            chkExportByCustomer.Checked = Options.ExportByCustomer;
            chkExportMerged.Checked = Options.ExportMerged;
        }

        // 1개 이상 반드시 선택
        private bool AnyChecked() =>
            chkExportAll.Checked || chkExportByCustomer.Checked || chkExportMerged.Checked;

        private void chkExportAll_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the last checked box re-checks it, so the user cannot leave all modes
            // off. The other two handlers do the same for their own boxes.
            if (!AnyChecked()) chkExportAll.Checked = true;
        }
        private void chkExportByCustomer_CheckedChanged(object sender, EventArgs e)
        {
            if (!AnyChecked()) chkExportByCustomer.Checked = true;
        }
        private void chkExportMerged_CheckedChanged(object sender, EventArgs e)
        {
            if (!AnyChecked()) chkExportMerged.Checked = true;
        }

        /// <summary>
        /// The OK button's DialogResult closes the dialog with OK after this handler has copied the
        /// states.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            Options.ExportAll = chkExportAll.Checked;
            Options.ExportByCustomer = chkExportByCustomer.Checked;
            Options.ExportMerged = chkExportMerged.Checked;
        }
    }
}
