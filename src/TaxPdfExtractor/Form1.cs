/*
 * This is the main window. The user picks a folder and can change export modes in an options
 * dialog. Extraction then scans the folder with FolderScanner.Scan on a background thread and logs
 * counts per document type. Scan errors are grouped by their leading tag and reported. Each
 * selected ExcelExporter method then writes into a timestamped output folder. Controls stay
 * disabled while a run or the Ctrl+T self-test is in progress, and _options is the only state
 * carried between runs.
 */
using TaxPdfExtractor.Models;
using TaxPdfExtractor.Services;

namespace TaxPdfExtractor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// These export-mode flags are read by btnExtract_Click. The field is replaced by the copy
        /// FormOptions returns, and only when that dialog ends with OK.
        /// </summary>
        private ExtractionOptions _options = new();

        public Form1()
        {
            InitializeComponent();
        }

        private void btnSelectFolder_Click(object sender, EventArgs e)
        {
            using var d = new FolderBrowserDialog
            {
                Description = "PDF 파일이 있는 폴더를 선택하세요 (하위 폴더 포함 처리)"
            };
            if (d.ShowDialog() == DialogResult.OK)
                txtFolder.Text = d.SelectedPath;
        }

        private void btnOptions_Click(object sender, EventArgs e)
        {
            // FormOptions edits its own copy of _options, so cancelling the dialog leaves the
            // current settings unchanged.
            using var f = new FormOptions(_options);
            if (f.ShowDialog(this) == DialogResult.OK)
                _options = f.Options;
        }

        /// <summary>
        /// This handler is async void, so everything after validation sits inside try/catch and no
        /// exception escapes to the message loop.
        /// </summary>
        private async void btnExtract_Click(object sender, EventArgs e)
        {
            string folder = txtFolder.Text.Trim();
            // Directory.Exists is false for an empty string, so pressing the button before
            // choosing a folder lands here.
            if (!Directory.Exists(folder))
            {
                MessageBox.Show("폴더를 먼저 선택하세요.", "알림");
                return;
            }

            // The output folder sits inside the chosen folder and is named with a timestamp to the
            // second, so each run normally gets a fresh folder.
            string outputFolder = Path.Combine(folder, $"엑셀출력_{DateTime.Now:yyyyMMdd_HHmmss}");

            // The buttons are disabled before the first await so the user cannot start a second
            // run or change options mid-run.
            SetControlsEnabled(false);
            lstLog.Items.Clear();
            Log("===== 추출 시작 =====");
            // Each enabled mode becomes a label and disabled modes become null and are dropped.
            // For example, with ExportAll and ExportMerged on, the two labels are joined with " +
            // ".
            Log($"추출 방식: {(new[] { _options.ExportAll ? "전체 추출" : null, _options.ExportByCustomer ? "고객명별" : null, _options.ExportMerged ? "통합 1파일" : null }.Where(x => x != null).Select(x => x!).Join(" + "))}");

            try
            {
                // The scan runs on the thread pool. Its progress callback goes through BeginInvoke
                // so that Log, which touches the ListBox, always runs on the UI thread.
                var result = await Task.Run(() => FolderScanner.Scan(folder, msg =>
                    BeginInvoke(() => Log(msg))));

                Log($"신고납부계산서 {result.SingoNapbu.Count}건");
                Log($"주식등 계산명세서 {result.GyesanJusiks.Count}건");
                Log($"접수증 {result.Jeopsujung.Count}건");
                Log($"납부서 {result.Napbuseo.Count}건");
                Log($"지방세 신고납부 {result.JibangseeSingo.Count}건");
                Log($"지방세 납부서 {result.JibangseeNapbuseo.Count}건");

                // 오류 분류
                var imageErrors   = result.Errors.Where(x => x.StartsWith("[이미지PDF]")).ToList();
                // The tag checks use StartsWith, so a tag only counts at the very start of the
                // message.
                var readErrors    = result.Errors.Where(x => x.StartsWith("[읽기오류]")).ToList();
                // Whatever carries neither tag lands here, so each error message falls into
                // exactly one of the three lists.
                var otherErrors   = result.Errors.Where(x => !x.StartsWith("[이미지PDF]") && !x.StartsWith("[읽기오류]")).ToList();

                if (imageErrors.Count > 0)
                {
                    Log($"⛔ 이미지 PDF {imageErrors.Count}건 (처리 불가):");
                    imageErrors.ForEach(Log);
                    // The tag prefix is stripped so the warning box lists only the file details,
                    // one bullet per line.
                    string fileNames = string.Join("\n", imageErrors.Select(e => "  • " + e.Replace("[이미지PDF] ", "")));
                    MessageBox.Show(
                        $"아래 파일은 이미지 기반 PDF로 텍스트 추출이 불가능합니다.\n" +
                        $"TaxPdfExtractor는 홈택스에서 직접 다운로드한 디지털 PDF만 지원합니다.\n\n{fileNames}\n\n" +
                        $"해당 파일은 건너뜁니다.",
                        "이미지 PDF — 처리 불가", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (readErrors.Count > 0)
                {
                    Log($"⛔ 읽기 오류 {readErrors.Count}건 (파일 손상 또는 접근 불가):");
                    readErrors.ForEach(Log);
                    string fileNames = string.Join("\n", readErrors.Select(e => "  • " + e.Replace("[읽기오류] ", "")));
                    MessageBox.Show(
                        $"아래 파일을 열 수 없습니다.\n" +
                        $"파일이 손상되었거나, 암호화되었거나, 접근 권한이 없습니다.\n\n{fileNames}\n\n" +
                        $"해당 파일은 건너뜁니다.",
                        "파일 읽기 오류", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }

                if (otherErrors.Count > 0)
                {
                    Log($"⚠ 오류 {otherErrors.Count}건:");
                    otherErrors.ForEach(Log);
                }

                // If all six document lists are empty, the run stops before any export. The return
                // still passes through finally, which re-enables the controls.
                if (result.SingoNapbu.Count == 0 && result.GyesanJusiks.Count == 0 &&
                    result.Jeopsujung.Count == 0 && result.Napbuseo.Count == 0 &&
                    result.JibangseeSingo.Count == 0 && result.JibangseeNapbuseo.Count == 0)
                {
                    Log("처리 가능한 PDF가 없습니다.");
                    MessageBox.Show(
                        "처리 가능한 PDF가 없습니다.\n" +
                        "TaxPdfExtractor는 홈택스에서 직접 다운로드한 디지털 PDF만 지원합니다.",
                        "처리 불가", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                Log("엑셀 파일 생성 중...");
                var created = new List<string>();
                // 여러 방식 동시 선택 시 하위 폴더로 구분
                int enabledCount = (_options.ExportAll ? 1 : 0) + (_options.ExportByCustomer ? 1 : 0) + (_options.ExportMerged ? 1 : 0);
                bool multiMode = enabledCount > 1;

                if (_options.ExportAll)
                {
                    string dest = multiMode ? Path.Combine(outputFolder, "유형별") : outputFolder;
                    // The exporters run one after another, each on a background thread, and their
                    // output paths are gathered in created for the final log.
                    var r = await Task.Run(() => ExcelExporter.Export(result, dest));
                    created.AddRange(r);
                }

                if (_options.ExportByCustomer)
                {
                    string dest = multiMode ? Path.Combine(outputFolder, "고객별") : outputFolder;
                    var r = await Task.Run(() => ExcelExporter.ExportByCustomer(result, dest));
                    created.AddRange(r);
                }

                if (_options.ExportMerged)
                {
                    string dest = multiMode ? Path.Combine(outputFolder, "통합") : outputFolder;
                    // ExportMerged yields at most one path, and a null result adds nothing to the
                    // list.
                    string? r = await Task.Run(() => ExcelExporter.ExportMerged(result, dest));
                    if (r != null) created.Add(r);
                }

                Log("===== 완료 =====");
                // Only file names are logged; the shared folder is printed once on the next line.
                created.ForEach(p => Log($"  ✔ {Path.GetFileName(p)}"));
                Log($"저장 위치: {outputFolder}");

                // Explorer opens on outputFolder only when the user answers Yes.
                if (MessageBox.Show($"완료! 출력 폴더를 열까요?",
                    "완료", MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    System.Diagnostics.Process.Start("explorer.exe", outputFolder);
            }
            catch (Exception ex)
            {
                Log($"[오류] {ex.Message}");
                // Any exception from scanning or exporting ends the run here with a log line and
                // an error box.
                MessageBox.Show(ex.Message, "오류", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // This runs on every exit path, including the early return when no usable PDFs are
                // found.
                SetControlsEnabled(true);
            }
        }

        /// <summary>
        /// Only the three buttons are toggled, so the log list stays scrollable during a run.
        /// </summary>
        private void SetControlsEnabled(bool enabled)
        {
            btnSelectFolder.Enabled = enabled;
            btnExtract.Enabled = enabled;
            btnOptions.Enabled = enabled;
        }

        // Ctrl+T 핫키 — 숨겨진 자체 테스트
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // ProcessCmdKey sees the key before the focused control does. Returning true marks
            // Ctrl+T as handled so it goes no further.
            if (keyData == (Keys.Control | Keys.T))
            {
                RunSelfTest();
                return true;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// This calls ExcelExporter.RunSelfTest with 50 and logs the returned report. A pass or
        /// fail box follows, and an exception is only logged.
        /// </summary>
        private async void RunSelfTest()
        {
            SetControlsEnabled(false);
            lstLog.Items.Clear();
            Log("===== 자체 테스트 시작 (더미 50명) =====");
            try
            {
                var (pass, report) = await Task.Run(() => ExcelExporter.RunSelfTest(50));
                // The report is split on '\n' with empty lines dropped. TrimEnd strips a trailing
                // '\r' or trailing spaces from each line.
                foreach (var line in report.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    Log(line.TrimEnd());
                MessageBox.Show(report, pass ? "테스트 통과" : "테스트 실패",
                    MessageBoxButtons.OK,
                    pass ? MessageBoxIcon.Information : MessageBoxIcon.Error);
            }
            catch (Exception ex)
            {
                Log($"[테스트 예외] {ex.Message}");
            }
            finally
            {
                SetControlsEnabled(true);
            }
        }

        private void Log(string msg)
        {
            // Each entry gets a local-time prefix. Setting TopIndex to the last index then scrolls
            // the list to the newest line.
            lstLog.Items.Add($"[{DateTime.Now:HH:mm:ss}] {msg}");
            if (lstLog.Items.Count > 0)
                lstLog.TopIndex = lstLog.Items.Count - 1;
        }
    }

    /// <summary>
    /// This file-local extension provides the Join call used to build the mode label, and it is
    /// visible only inside this file.
    /// </summary>
    file static class StringJoinExtensions { public static string Join(this IEnumerable<string> s, string sep) => string.Join(sep, s); }
}
