/*
 * Builds a two-page 주식등 양도소득금액 계산명세서 whose cells sit on a fixed x grid. It scans the file and
 * checks that every holding row comes back, in order, with all 19 columns, and then that the
 * export writes them. The header row is repeated on each page because the parser finds its columns
 * per page from the 보유번호 header. The 합계 row and the page footer must be dropped because their
 * first cell is not a number.
 */
using ClosedXML.Excel;
using TaxPdfExtractor.Services;

namespace TaxPdfExtractor.Tests;

public class GyesanJusiksTests
{
    private static readonly string[] Header =
    [
        "보유번호", "국가명", "국내외구분", "주식종류코드", "양도유형", "취득유형", "양도주식수", "양도일",
        "주당양도가액", "양도가액", "취득일", "주당취득가액", "취득가액", "필요경비", "전체양도소득금액",
        "비과세양도소득금액", "과세대상양도소득금액", "감면소득금액", "과세이연여부"
    ];

    private static readonly string[] Row1 =
        ["1", "미국", "국외", "31", "일반", "매매", "100", "2026-03-02", "150,000", "15,000,000", "2025-01-10", "100,000", "10,000,000", "50,000", "4,950,000", "0", "4,950,000", "0", "N"];
    private static readonly string[] Row2 = // 국가명 칸이 빈 국내 주식
        ["2", "", "국내", "11", "일반", "매매", "10", "2026-04-01", "60,000", "600,000", "2024-05-20", "50,000", "500,000", "1,000", "99,000", "0", "99,000", "0", "N"];
    private static readonly string[] Row3 =
        ["3", "일본", "국외", "31", "일반", "상속", "5", "2026-06-30", "20,000", "100,000", "2023-02-01", "10,000", "50,000", "0", "50,000", "0", "50,000", "0", "Y"];

    // 2쪽짜리 계산명세서: 1쪽 보유 2건, 2쪽 보유 1건 + 합계 행. 쪽마다 머리행.
    private static string WriteStatement(string customerFolder)
    {
        // Column i goes to x = 20 + 62i, so the last column, i=18, sits at 1136 on the 1200-wide
        // page. Empty strings are dropped, so no word is written for an empty cell.
        static IEnumerable<(string, double, double)> Cells(string[] cells, double y) =>
            cells.Select((c, i) => (c, 20.0 + 62 * i, y)).Where(c => c.c != "");

        // The title contains 계산명세서, which selects this parser. The 관리번호 line supplies the
        // management number that every record carries.
        var page1 = new[] { ("주식등 양도소득금액 계산명세서", 500.0, 800.0), ("관리번호 123-4567-1234567", 20, 780) }
            .Concat(Cells(Header, 700)).Concat(Cells(Row1, 680)).Concat(Cells(Row2, 660)).ToArray();
        // 합계 fails the all-digits test on 보유번호, so this row yields no record.
        var total = new[] { "합계", "", "", "", "", "", "115", "", "", "15,700,000", "", "", "10,550,000", "51,000", "5,099,000", "0", "5,099,000", "0", "" };
        var page2 = Cells(Header, 760).Concat(Cells(Row3, 740)).Concat(Cells(total, 720))
            .Append(("1 / 2", 600, 40)).ToArray();
        return TestPdf.Write(Path.Combine(customerFolder, "주식명세.pdf"), 5.5, 1200, page1, page2);
    }

    private static string[] Values(Models.GyesanJusiksRecord r) =>
    [
        r.보유번호, r.국가명, r.국내외구분, r.주식종류코드, r.양도유형, r.취득유형, r.양도주식수, r.양도일,
        r.주당양도가액, r.양도가액, r.취득일, r.주당취득가액, r.취득가액, r.필요경비, r.전체양도소득금액,
        r.비과세양도소득금액, r.과세대상양도소득금액, r.감면소득금액, r.과세이연여부
    ];

    [Fact]
    public void Scan_ReadsEveryHoldingOfATwoPageStatement()
    {
        var root = TestPdf.NewRoot();
        WriteStatement(Path.Combine(root, "김철수"));

        var result = FolderScanner.Scan(root);

        Assert.Empty(result.Errors);
        // Values lists the properties in header order, so each record compares as an array with
        // its source row. Row2's missing 국가명 comes back as "".
        Assert.Equal(new[] { Row1, Row2, Row3 }, result.GyesanJusiks.Select(Values));
        Assert.All(result.GyesanJusiks, r => Assert.Equal(("김철수", "123-4567-1234567", "주식명세.pdf"), (r.고객키, r.관리번호, r.원본파일)));
    }

    [Fact]
    public void Export_WritesTheHoldingsToTheStatementFile()
    {
        var root = TestPdf.NewRoot();
        WriteStatement(Path.Combine(root, "김철수"));
        var result = FolderScanner.Scan(root);

        // Only the GyesanJusiks list is filled, so the export yields a single file.
        var file = Assert.Single(ExcelExporter.Export(result, Path.Combine(root, "out")));

        Assert.Equal("주식계산명세서.xlsx", Path.GetFileName(file));
        using var wb = new XLWorkbook(file);
        var ws = wb.Worksheet("주식계산명세서");
        Assert.Equal(new[] { "고객키", "관리번호", "보유번호", "국가명" }, Enumerable.Range(1, 4).Select(c => ws.Cell(1, c).GetString()));
        // 고객키 and 관리번호 take the first two columns, so 보유번호 starts at column 3 and the 19th field,
        // 과세이연여부, lands in column 21.
        Assert.Equal(new[] { "김철수", "123-4567-1234567", "2", "", "국내" }, Enumerable.Range(1, 5).Select(c => ws.Cell(3, c).GetString()));
        Assert.Equal("Y", ws.Cell(4, 21).GetString());
        // The three holdings fill rows 2 to 4, and row 5 stays empty because the 합계 row was never
        // read.
        Assert.True(ws.Cell(5, 1).IsEmpty());
    }
}
