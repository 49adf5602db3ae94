/*
 * Checks the three Excel layouts against one scan result, plus the built-in self test.
 * TwoCustomers fills only the first of the seven record lists (신고납부계산서) and the fourth (납부서), so
 * output is expected only for those two types, in that order. The per-type and merged layouts
 * start with 고객키 and then 관리번호. The per-customer layout drops the key column, because the file
 * name already names the customer.
 */
using ClosedXML.Excel;
using TaxPdfExtractor.Models;
using TaxPdfExtractor.Services;

namespace TaxPdfExtractor.Tests;

public class ExcelExporterTests
{
    // 고객 2명: 김철수(신고납부계산서), 이영희(신고납부계산서 + 납부서)
    private static FolderScanner.ScanResult TwoCustomers() => new(
        [
            new SingoNapbuRecord { 고객키 = "김철수", 관리번호 = "111-2222-3333333", 성명 = "김철수", 원본파일 = "a.pdf" },
            new SingoNapbuRecord { 고객키 = "이영희", 관리번호 = "444-5555-6666666", 성명 = "이영희", 원본파일 = "b.pdf" },
        ],
        [], [],
        [new NapbuseoRecord { 고객키 = "이영희", 전자납부번호 = "0126-2608-1-1234567", 세무서명 = "부산강서세무서" }],
        [], [], []);

    [Fact]
    public void Export_WritesOneFilePerDocumentType()
    {
        var dir = TestPdf.NewRoot();

        // The five empty lists produce no file, so exactly two paths are returned.
        var files = ExcelExporter.Export(TwoCustomers(), dir);

        Assert.Equal(new[] { "신고납부계산서.xlsx", "납부서.xlsx" }, files.Select(Path.GetFileName));
        using var wb = new XLWorkbook(files[0]);
        var ws = wb.Worksheet("신고납부계산서");
        Assert.Equal("고객키", ws.Cell(1, 1).GetString());
        Assert.Equal("관리번호", ws.Cell(1, 2).GetString());
        // Row 1 holds the headers, so row 3 is the second record.
        Assert.Equal("이영희", ws.Cell(3, 1).GetString());
        Assert.Equal("444-5555-6666666", ws.Cell(3, 2).GetString());
    }

    [Fact]
    public void ExportByCustomer_WritesOneFilePerCustomerWithoutKeyColumn()
    {
        var dir = TestPdf.NewRoot();

        var files = ExcelExporter.ExportByCustomer(TwoCustomers(), dir);

        // One workbook per distinct 고객키, named after it, in the order the customers first appear.
        Assert.Equal(new[] { "김철수.xlsx", "이영희.xlsx" }, files.Select(Path.GetFileName));
        using var wb = new XLWorkbook(files[1]);
        Assert.Equal(new[] { "신고납부계산서", "납부서" }, wb.Worksheets.Select(s => s.Name));
        var ws = wb.Worksheet("신고납부계산서");
        Assert.Equal("관리번호", ws.Cell(1, 1).GetString());
        Assert.Equal("444-5555-6666666", ws.Cell(2, 1).GetString());
        // Row 3 is empty because this customer's file holds only their own record, not the other
        // customer's.
        Assert.True(ws.Cell(3, 1).IsEmpty());
        Assert.Equal("0126-2608-1-1234567", wb.Worksheet("납부서").Cell(2, 1).GetString());
    }

    [Fact]
    public void ExportMerged_WritesOneFileWithASheetPerType_AndNothingForNoRecords()
    {
        var dir = TestPdf.NewRoot();

        var path = ExcelExporter.ExportMerged(TwoCustomers(), dir);

        // The merged file name carries the current date in yyyyMMdd form.
        Assert.Equal($"통합_{DateTime.Now:yyyyMMdd}.xlsx", Path.GetFileName(path));
        using var wb = new XLWorkbook(path);
        Assert.Equal(new[] { "신고납부계산서", "납부서" }, wb.Worksheets.Select(s => s.Name));
        var ws = wb.Worksheet("신고납부계산서");
        Assert.Equal("고객키", ws.Cell(1, 1).GetString());
        Assert.Equal("김철수", ws.Cell(2, 1).GetString());
        Assert.Equal("이영희", ws.Cell(3, 1).GetString());

        // A scan result with all seven lists empty returns null instead of a path.
        Assert.Null(ExcelExporter.ExportMerged(new FolderScanner.ScanResult([], [], [], [], [], [], []), dir));
    }

    [Fact]
    public void RunSelfTest_Passes()
    {
        var (passed, report) = ExcelExporter.RunSelfTest(3);

        // The report is passed as the failure message, so a failing run prints it.
        Assert.True(passed, report);
        Assert.Contains("전체 통과", report);
    }
}
