/*
 * Turns the six record lists of a FolderScanner.ScanResult into Excel workbooks with ClosedXML, in
 * three layouts. Export writes one file per record kind. ExportByCustomer writes one file per 고객키
 * value, with one sheet per kind and the key column dropped. ExportMerged writes one dated file
 * with a sheet per kind. The nested Schema class pairs each header array with a row builder that
 * returns values in the same column order, and every file is written through SafeSave. RunSelfTest
 * runs generated records through all three exporters in a temporary folder and reports file sizes
 * and timings.
 */
using ClosedXML.Excel;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Services;

/// <summary>
/// 추출 결과를 Excel로 저장 (ClosedXML)
/// </summary>
public static class ExcelExporter
{
    // 각 엑셀의 컬럼 헤더 정의 (매 빌드마다 배열 재생성 방지)
    private static class Schema
    {
        /// <summary>
        /// Each header array pairs with the row builder of the same name below. Position i of the
        /// header labels position i of the row, so adding or reordering a column means changing
        /// both together. Position 0 is always 고객키, and DropKey relies on that.
        /// </summary>
        public static readonly string[] SingoNapbu =
        [
            "고객키", "관리번호", "신고유형", "성명", "주민등록번호", "전화번호", "주소",
            "양도소득금액", "양도소득기본공제", "과세표준", "세율", "산출세액",
            "납부할세액", "분납할세액", "납부세액", "세무대리인", "원본파일"
        ];

        public static readonly string[] GyesanJusiks =
        [
            "고객키", "관리번호", "보유번호", "국가명", "국내외구분", "주식종류코드",
            "양도유형", "취득유형", "양도주식수", "양도일", "주당양도가액", "양도가액",
            "취득일", "주당취득가액", "취득가액", "필요경비",
            "전체양도소득금액", "비과세양도소득금액", "과세대상양도소득금액",
            "감면소득금액", "과세이연여부", "원본파일"
        ];

        public static readonly string[] Jeopsujung =
        [
            "고객키", "사용자ID", "사용자명", "접수번호", "접수일시", "접수결과",
            "성명", "주민등록번호", "신고서종류", "신고구분", "양도연월",
            "과세표준", "납부할세액", "분납할세액", "납부세액", "원본파일"
        ];

        public static readonly string[] Napbuseo =
        [
            "고객키", "전자납부번호", "성명", "주민등록번호", "주소", "연도기분",
            "양도소득세", "합계", "납부기한", "세무서명", "납부구분", "원본파일"
        ];

        public static readonly string[] JibangseeSingo =
        [
            "고객키", "성명", "주민등록번호", "전화번호", "주소", "신고유형",
            "양도일자", "과세표준", "세율", "산출세액", "납부할세액", "세무대리인", "원본파일"
        ];

        public static readonly string[] JibangseeNapbuseo =
        [
            "고객키", "성명", "주민등록번호", "주소", "납부금액", "납부기한", "전자납부번호", "과세기관", "원본파일"
        ];

        // 레코드에서 고객키(첫 번째 값)를 제외한 데이터 행
        public static string[] DropKey(string[] cols) => cols.Skip(1).ToArray(); // 인덱스 1부터 끝까지 (0번은 고객키)
        /// <summary>
        /// Gives the same result as the one-argument overload: a new array without element 0, or an
        /// empty array for empty input.
        /// </summary>
        public static string[] DropKey(string[] row, bool _) => row.Skip(1).ToArray();

        /// <summary>
        /// Row builders copy the record's properties into an array in header order. Values pass
        /// through as strings with no conversion, so the record's text is exactly what lands in
        /// each cell.
        /// </summary>
        public static string[] SingoNapbuRow(SingoNapbuRecord r) =>
            [r.고객키, r.관리번호, r.신고유형, r.성명, r.주민등록번호, r.전화번호, r.주소,
             r.양도소득금액, r.양도소득기본공제, r.과세표준, r.세율, r.산출세액,
             r.납부할세액, r.분납할세액, r.납부세액, r.세무대리인, r.원본파일];

        public static string[] GyesanJusiksRow(GyesanJusiksRecord r) =>
            [r.고객키, r.관리번호, r.보유번호, r.국가명, r.국내외구분, r.주식종류코드,
             r.양도유형, r.취득유형, r.양도주식수, r.양도일, r.주당양도가액, r.양도가액,
             r.취득일, r.주당취득가액, r.취득가액, r.필요경비,
             r.전체양도소득금액, r.비과세양도소득금액, r.과세대상양도소득금액,
             r.감면소득금액, r.과세이연여부, r.원본파일];

        public static string[] JeopsujungRow(JeopsujungRecord r) =>
            [r.고객키, r.사용자ID, r.사용자명, r.접수번호, r.접수일시, r.접수결과,
             r.성명, r.주민등록번호, r.신고서종류, r.신고구분, r.양도연월,
             r.과세표준, r.납부할세액, r.분납할세액, r.납부세액, r.원본파일];

        public static string[] NapbuseoRow(NapbuseoRecord r) =>
            [r.고객키, r.전자납부번호, r.성명, r.주민등록번호, r.주소, r.연도기분,
             r.양도소득세, r.합계, r.납부기한, r.세무서명, r.납부구분, r.원본파일];

        public static string[] JibangseeSingoRow(JibangseeSingoRecord r) =>
            [r.고객키, r.성명, r.주민등록번호, r.전화번호, r.주소, r.신고유형,
             r.양도일자, r.과세표준, r.세율, r.산출세액, r.납부할세액, r.세무대리인, r.원본파일];

        public static string[] JibangseeNapbuseoRow(JibangseeNapbuseoRecord r) =>
            [r.고객키, r.성명, r.주민등록번호, r.주소, r.납부금액, r.납부기한, r.전자납부번호, r.과세기관, r.원본파일];
    }

    // ==================== 일반 추출 (신고종류별 파일) ====================

    public static List<string> Export(FolderScanner.ScanResult result, string outputFolder)
    {
        // Creates the folder if it is absent and does nothing if it exists. It then writes one
        // workbook per non-empty list, so the result holds zero to six paths in the fixed order
        // below.
        Directory.CreateDirectory(outputFolder);
        var outputs = new List<string>();

        if (result.SingoNapbu.Count > 0)
            outputs.Add(ExportList(result.SingoNapbu, outputFolder, "신고납부계산서", Schema.SingoNapbu, Schema.SingoNapbuRow));

        if (result.GyesanJusiks.Count > 0)
            outputs.Add(ExportList(result.GyesanJusiks, outputFolder, "주식계산명세서", Schema.GyesanJusiks, Schema.GyesanJusiksRow));

        if (result.Jeopsujung.Count > 0)
            outputs.Add(ExportList(result.Jeopsujung, outputFolder, "신고서접수증", Schema.Jeopsujung, Schema.JeopsujungRow));

        if (result.Napbuseo.Count > 0)
            outputs.Add(ExportList(result.Napbuseo, outputFolder, "납부서", Schema.Napbuseo, Schema.NapbuseoRow));

        if (result.JibangseeSingo.Count > 0)
            outputs.Add(ExportList(result.JibangseeSingo, outputFolder, "지방세_신고납부계산서", Schema.JibangseeSingo, Schema.JibangseeSingoRow));

        if (result.JibangseeNapbuseo.Count > 0)
            outputs.Add(ExportList(result.JibangseeNapbuseo, outputFolder, "지방세_납부서", Schema.JibangseeNapbuseo, Schema.JibangseeNapbuseoRow));

        return outputs;
    }

    // ==================== 고객명별 그룹 출력 ====================

    public static List<string> ExportByCustomer(FolderScanner.ScanResult result, string outputFolder)
    {
        Directory.CreateDirectory(outputFolder);
        var outputs = new List<string>();

        // 모든 고객 키 수집
        var allCustomers = result.SingoNapbu.Select(r => r.고객키)
            .Concat(result.GyesanJusiks.Select(r => r.고객키))
            .Concat(result.Jeopsujung.Select(r => r.고객키))
            .Concat(result.Napbuseo.Select(r => r.고객키))
            .Concat(result.JibangseeSingo.Select(r => r.고객키))
            .Concat(result.JibangseeNapbuseo.Select(r => r.고객키))
            .ToHashSet()
            .OrderBy(c => c);

        // allCustomers concatenates the 고객키 values of all six lists, removes duplicates through
        // the HashSet and sorts them with the default string comparer. Each distinct key therefore
        // gets exactly one workbook, and the workbooks are written in sorted order.
        foreach (var customer in allCustomers)
        {
            // A new workbook is created for each customer and disposed at the end of the
            // iteration, including when the loop skips the save.
            using var wb = new XLWorkbook();
            var hasSheet = false;

            // 각 레이아웃별 해당 고객 데이터만 필터링해서 시트 추가
            AddCustomerSheet(wb, result.SingoNapbu, "신고납부계산서",
                Schema.DropKey(Schema.SingoNapbu), r => Schema.DropKey(Schema.SingoNapbuRow(r)),
                customer, ref hasSheet);

            AddCustomerSheet(wb, result.GyesanJusiks, "주식계산명세서",
                Schema.DropKey(Schema.GyesanJusiks), r => Schema.DropKey(Schema.GyesanJusiksRow(r)),
                customer, ref hasSheet);

            AddCustomerSheet(wb, result.Jeopsujung, "신고서접수증",
                Schema.DropKey(Schema.Jeopsujung), r => Schema.DropKey(Schema.JeopsujungRow(r)),
                customer, ref hasSheet);

            AddCustomerSheet(wb, result.Napbuseo, "납부서",
                Schema.DropKey(Schema.Napbuseo), r => Schema.DropKey(Schema.NapbuseoRow(r)),
                customer, ref hasSheet);

            AddCustomerSheet(wb, result.JibangseeSingo, "지방세_신고납부",
                Schema.DropKey(Schema.JibangseeSingo), r => Schema.DropKey(Schema.JibangseeSingoRow(r)),
                customer, ref hasSheet);

            AddCustomerSheet(wb, result.JibangseeNapbuseo, "지방세_납부서",
                Schema.DropKey(Schema.JibangseeNapbuseo), r => Schema.DropKey(Schema.JibangseeNapbuseoRow(r)),
                customer, ref hasSheet);

            // hasSheet becomes true only when at least one of the six filters matched, so a
            // workbook without sheets is never saved.
            if (!hasSheet) continue;

            // The raw key becomes the file name, so its characters must be valid in a path. A
            // later run into the same folder replaces that customer's file.
            var fileName = $"{customer}.xlsx";
            var path = Path.Combine(outputFolder, fileName);
            SafeSave(wb, path);
            outputs.Add(path);
        }

        return outputs;
    }

    // ==================== 통합 1파일 출력 (시트별) ====================

    public static string? ExportMerged(FolderScanner.ScanResult result, string outputFolder)
    {
        // Returns null without touching the disk when every list is empty, so callers must handle
        // a null path.
        if (result.SingoNapbu.Count + result.GyesanJusiks.Count + result.Jeopsujung.Count +
            result.Napbuseo.Count + result.JibangseeSingo.Count + result.JibangseeNapbuseo.Count == 0)
            return null;

        Directory.CreateDirectory(outputFolder);
        // The name carries the local date as yyyyMMdd, so a second run on the same day replaces
        // the earlier file through SafeSave.
        var path = Path.Combine(outputFolder, $"통합_{DateTime.Now:yyyyMMdd}.xlsx");

        using var wb = new XLWorkbook();

        if (result.SingoNapbu.Count > 0)
            AddSheet(wb, "신고납부계산서", result.SingoNapbu, Schema.SingoNapbu, Schema.SingoNapbuRow);

        if (result.GyesanJusiks.Count > 0)
            AddSheet(wb, "주식계산명세서", result.GyesanJusiks, Schema.GyesanJusiks, Schema.GyesanJusiksRow);

        if (result.Jeopsujung.Count > 0)
            AddSheet(wb, "신고서접수증", result.Jeopsujung, Schema.Jeopsujung, Schema.JeopsujungRow);

        if (result.Napbuseo.Count > 0)
            AddSheet(wb, "납부서", result.Napbuseo, Schema.Napbuseo, Schema.NapbuseoRow);

        if (result.JibangseeSingo.Count > 0)
            AddSheet(wb, "지방세_신고납부", result.JibangseeSingo, Schema.JibangseeSingo, Schema.JibangseeSingoRow);

        if (result.JibangseeNapbuseo.Count > 0)
            AddSheet(wb, "지방세_납부서", result.JibangseeNapbuseo, Schema.JibangseeNapbuseo, Schema.JibangseeNapbuseoRow);

        SafeSave(wb, path);
        return path;
    }

    // ==================== 공통 시트 추가 로직 ====================

    private static void AddSheet<T>(XLWorkbook wb, string sheetName, List<T> records,
        string[] headers, Func<T, string[]> getRow)
    {
        // Shared by ExportMerged and AddCustomerSheet. Each kind passes its own fixed sheet name,
        // so names never repeat within one workbook.
        var ws = wb.Worksheets.Add(sheetName);

        // 헤더
        for (int c = 0; c < headers.Length; c++)
        {
            // ClosedXML cells are 1-based, so header index c goes to column c + 1. Each header
            // cell gets bold white text on a blue fill.
            var cell = ws.Cell(1, c + 1);
            cell.Value = headers[c];
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#1565C0");
            cell.Style.Font.FontColor = XLColor.White;
        }

        // 데이터
        for (int r = 0; r < records.Count; r++)
        {
            // Record r goes to row r + 2 because row 1 holds the header. The column count comes
            // from the row's length, not from the header count.
            var row = getRow(records[r]);
            for (int c = 0; c < row.Length; c++)
                ws.Cell(r + 2, c + 1).Value = row[c];
        }

        // 컬럼 너비 자동 조정
        ws.Columns().AdjustToContents();
        // AdjustToContents sizes each column to its longest text, and this loop then caps widths
        // at 50 so long values cannot stretch the sheet. FreezeRows keeps the header visible while
        // scrolling.
        foreach (var col in ws.Columns())
            if (col.Width > 50) col.Width = 50;

        // 헤더 고정
        ws.SheetView.FreezeRows(1);
    }

    private static void AddCustomerSheet<T>(XLWorkbook wb, List<T> all, string sheetName,
        string[] headers, Func<T, string[]> getRow, string customer, ref bool hasSheet)
        where T : BaseRecord
    {
        // Keeps only records whose 고객키 equals the customer by ordinal string equality. If none
        // match, no sheet is added and hasSheet is left unchanged, so across the six calls it can
        // only move from false to true.
        var filtered = all.Where(r => r.고객키 == customer).ToList();
        if (filtered.Count == 0) return;

        AddSheet(wb, sheetName, filtered, headers, getRow);
        hasSheet = true;
    }

    private static string ExportList<T>(List<T> records, string outputFolder, string fileName,
        string[] headers, Func<T, string[]> getRow)
    {
        // Used only by Export, and the file name doubles as the sheet name. It repeats AddSheet's
        // header, data, width and freeze steps with one addition: on each data row, column 1,
        // which holds 고객키 in every Schema layout, gets a light blue fill and bold text.
        var path = Path.Combine(outputFolder, $"{fileName}.xlsx");

        using var wb = new XLWorkbook();
        var ws = wb.Worksheets.Add(fileName);

        // 헤더
        for (int c = 0; c < headers.Length; c++)
        {
            var cell = ws.Cell(1, c + 1);
            cell.Value = headers[c];
            cell.Style.Font.Bold = true;
            cell.Style.Fill.BackgroundColor = XLColor.FromHtml("#1565C0");
            cell.Style.Font.FontColor = XLColor.White;
        }

        // 데이터
        for (int r = 0; r < records.Count; r++)
        {
            var row = getRow(records[r]);
            for (int c = 0; c < row.Length; c++)
                ws.Cell(r + 2, c + 1).Value = row[c];

            // 고객키 열 강조
            ws.Cell(r + 2, 1).Style.Fill.BackgroundColor = XLColor.FromHtml("#E3F2FD");
            ws.Cell(r + 2, 1).Style.Font.Bold = true;
        }

        ws.Columns().AdjustToContents();
        foreach (var col in ws.Columns())
            if (col.Width > 50) col.Width = 50;

        ws.SheetView.FreezeRows(1);

        SafeSave(wb, path);
        return path;
    }

    /// <summary>
    /// Saves the workbook to "&lt;name&gt;_~tmp.xlsx" in the target folder. It then deletes any
    /// existing file at the final path and moves the temporary file there, so a failed SaveAs
    /// leaves the previous output in place. On any failure it removes the temporary file, ignoring
    /// errors from that cleanup, and the bare throw rethrows the original exception. For example,
    /// "납부서.xlsx" is written by way of "납부서_~tmp.xlsx".
    /// </summary>
    private static void SafeSave(XLWorkbook wb, string finalPath)
    {
        var dir = Path.GetDirectoryName(finalPath)!;
        var baseName = Path.GetFileNameWithoutExtension(finalPath);
        var tmpPath = Path.Combine(dir, $"{baseName}_~tmp.xlsx");

        try
        {
            wb.SaveAs(tmpPath);
            // File.Move with two arguments throws when the destination exists, so the old file has
            // to be deleted first.
            if (File.Exists(finalPath)) File.Delete(finalPath);
            File.Move(tmpPath, finalPath);
        }
        catch
        {
            try { if (File.Exists(tmpPath)) File.Delete(tmpPath); } catch { }
            throw;
        }
    }

    // ==================== 자체 테스트 ====================

    public static (bool passed, string report) RunSelfTest(int customerCount = 50)
    {
        // Works in a GUID-named folder under the system temp path, which the finally block deletes
        // recursively, ignoring any failure. Any exception is caught and written to the report,
        // and it marks the run as failed instead of propagating.
        var testDir = Path.Combine(Path.GetTempPath(), $"TaxPdfTest_{Guid.NewGuid():N}");
        Directory.CreateDirectory(testDir);
        var report = new System.Text.StringBuilder();
        var allPassed = true;

        try
        {
            // 더미 데이터 생성 (실제 PDF 없이 레코드만 생성)
            var dummyData = CreateTestData(customerCount);
            report.AppendLine($"[테스트] 더미 데이터 생성: 고객 {customerCount}명");
            report.AppendLine($"  신고납부계산서 {dummyData.SingoNapbu.Count}건");
            report.AppendLine($"  접수증 {dummyData.Jeopsujung.Count}건");
            report.AppendLine($"  납부서 {dummyData.Napbuseo.Count}건");
            report.AppendLine($"  지방세신고납부 {dummyData.JibangseeSingo.Count}건");
            report.AppendLine($"  지방세납부서 {dummyData.JibangseeNapbuseo.Count}건");

            // 전체 추출 테스트
            var sw = System.Diagnostics.Stopwatch.StartNew();
            // The generated data has no 주식계산명세서 records, so Export returns five paths. Sizes use
            // integer division, so a file under 1024 bytes shows 0KB.
            var outputs = Export(dummyData, testDir);
            sw.Stop();
            report.AppendLine($"[전체추출] {outputs.Count}개 파일, {sw.ElapsedMilliseconds}ms");
            foreach (var p in outputs)
            {
                var exists = File.Exists(p);
                var size = exists ? new FileInfo(p).Length / 1024 : 0;
                report.AppendLine($"  {(exists ? "OK" : "FAIL")} {Path.GetFileName(p)} ({size}KB)");
                if (!exists) allPassed = false;
            }

            // 고객명별 출력 테스트
            sw.Restart();
            var byCustomerDir = Path.Combine(testDir, "고객별");
            var byCustomer = ExportByCustomer(dummyData, byCustomerDir);
            sw.Stop();
            report.AppendLine($"[고객명별] {byCustomer.Count}개 파일, {sw.ElapsedMilliseconds}ms");
            // Every generated key is unique, so passing requires exactly customerCount files, all
            // present on disk.
            var allExist = byCustomer.Count == customerCount &&
                           byCustomer.All(File.Exists);
            report.AppendLine($"  {(allExist ? "OK" : "FAIL")} 고객 {byCustomer.Count}/{customerCount}개");
            if (!allExist) allPassed = false;

            // 통합 1파일 출력 테스트
            sw.Restart();
            var mergedDir = Path.Combine(testDir, "통합");
            var mergedPath = ExportMerged(dummyData, mergedDir);
            sw.Stop();
            // With customerCount 0 every list is empty and ExportMerged returns null, so the run
            // is reported as failed here.
            var mergedExists = mergedPath != null && File.Exists(mergedPath);
            var mergedSize = mergedExists ? new FileInfo(mergedPath!).Length / 1024 : 0;
            report.AppendLine($"[통합1파일] {(mergedExists ? "OK" : "FAIL")} {mergedSize}KB, {sw.ElapsedMilliseconds}ms");
            if (!mergedExists) allPassed = false;

            report.AppendLine($"\n결과: {(allPassed ? "전체 통과" : "일부 실패")}");
        }
        catch (Exception e)
        {
            report.AppendLine($"[예외] {e.Message}");
            allPassed = false;
        }
        finally
        {
            try { Directory.Delete(testDir, true); } catch { }
        }

        return (allPassed, report.ToString());
    }

    /// <summary>
    /// Builds one record per customer for every kind except 주식계산명세서, with the same 고객키 for each
    /// index, so every customer appears in five lists.
    /// </summary>
    private static FolderScanner.ScanResult CreateTestData(int customerCount)
    {
        var singo = new List<SingoNapbuRecord>();
        var jeop = new List<JeopsujungRecord>();
        var nap = new List<NapbuseoRecord>();
        var singoj = new List<JibangseeSingoRecord>();
        var napj = new List<JibangseeNapbuseoRecord>();

        var names = new[] { "김철수", "이영희", "박민준", "최지수", "정우진", "강서연", "조현우", "윤미래", "임태양", "한소희" };

        for (int i = 0; i < customerCount; i++)
        {
            // Keys cycle through the ten names and append the 1-based index padded to three
            // digits. i = 12 gives names[2] + "_013". i = 999 gives "_1000", because D3 only sets
            // a minimum width.
            var name = $"{names[i % names.Length]}_{i + 1:D3}";
            // Amounts grow with the index and use the current culture's group separator. For i =
            // 2, amt is "3,000,000" and tax is "300,000". The local-tax amounts below use (i + 1)
            // * 10000, which gives "30,000".
            var amt = ((i + 1) * 1000000) .ToString("#,##0");
            var tax = ((i + 1) * 100000).ToString("#,##0");

            singo.Add(new SingoNapbuRecord { 고객키 = name, 관리번호 = $"RN{i:D8}", 성명 = name, 신고유형 = "예정",
                주민등록번호 = "900101-1000000", 전화번호 = "010-0000-0000", 주소 = "서울시 강남구",
                양도소득금액 = amt, 과세표준 = amt, 세율 = "20%", 산출세액 = tax,
                납부할세액 = tax, 납부세액 = tax, 세무대리인 = "가나세무법인", 원본파일 = "test.pdf" });

            jeop.Add(new JeopsujungRecord { 고객키 = name, 성명 = name, 접수번호 = $"202604{i:D4}",
                접수일시 = "2026-04-26 09:00:00", 접수결과 = "접수완료", 신고서종류 = "양도소득세 예정신고",
                신고구분 = "예정", 양도연월 = "202603", 과세표준 = amt, 납부할세액 = tax, 납부세액 = tax, 원본파일 = "test.pdf" });

            nap.Add(new NapbuseoRecord { 고객키 = name, 성명 = name, 전자납부번호 = $"EN{i:D8}",
                주민등록번호 = "900101-1000000", 주소 = "서울시 강남구", 연도기분 = "2026년 1기",
                양도소득세 = tax, 합계 = tax, 납부기한 = "2026-05-31", 세무서명 = "강남세무서", 납부구분 = "1차", 원본파일 = "test.pdf" });

            singoj.Add(new JibangseeSingoRecord { 고객키 = name, 성명 = name,
                주민등록번호 = "900101-1000000", 전화번호 = "010-0000-0000", 주소 = "서울시 강남구",
                신고유형 = "예정", 양도일자 = "2026-03-01",
                과세표준 = amt, 세율 = "10%", 산출세액 = ((i + 1) * 10000).ToString("#,##0"),
                납부할세액 = ((i + 1) * 10000).ToString("#,##0"), 세무대리인 = "가나세무법인", 원본파일 = "test.pdf" });

            napj.Add(new JibangseeNapbuseoRecord { 고객키 = name, 성명 = name,
                주민등록번호 = "900101-1000000", 주소 = "서울시 강남구",
                납부금액 = ((i + 1) * 10000).ToString("#,##0"), 납부기한 = "2026-05-31",
                전자납부번호 = $"LEN{i:D7}", 과세기관 = "서울시", 원본파일 = "test.pdf" });
        }

        // Arguments follow ScanResult's positional order, with an empty 주식계산명세서 list second and an
        // empty string list last.
        return new FolderScanner.ScanResult(singo, new List<GyesanJusiksRecord>(), jeop, nap, singoj, napj,
            new List<string>());
    }
}
