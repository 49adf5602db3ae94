/*
 * Tests how PDFs are told apart by readability and how words are dumped with coordinates. The
 * first test makes three files: a text PDF, a PDF whose page has no words, and a file that is not
 * a PDF at all. It checks that each gets its own PdfReadResult, then scans the folder and checks
 * that only the last two are logged, each under its customer folder and file name. The second test
 * dumps a single placed word to TSV.
 */
using TaxPdfExtractor.Models;
using TaxPdfExtractor.Parsers;
using TaxPdfExtractor.Services;

namespace TaxPdfExtractor.Tests;

public class CoreTests
{
    [Fact]
    public void CheckReadability_TellsDigitalImageAndUnreadable_AndScanLogsTheLastTwo()
    {
        var root = TestPdf.NewRoot();
        var digital = TestPdf.Lines(Path.Combine(root, "text.pdf"), "양도소득과세표준 신고 및 납부계산서", "관리번호 123-4567-1234567 성 명 홍길동 주민등록번호 900101-1234567");
        var image = TestPdf.Write(Path.Combine(root, "고객A", "scan.pdf"), 9, 595, new (string, double, double)[0]);
        var broken = Path.Combine(root, "고객A", "broken.pdf");
        File.WriteAllText(broken, "이것은 PDF가 아닙니다");

        Assert.Equal(PdfReadResult.Digital, PdfTextExtractor.CheckReadability(digital));
        Assert.Equal(PdfReadResult.ImageBased, PdfTextExtractor.CheckReadability(image));
        Assert.Equal(PdfReadResult.Unreadable, PdfTextExtractor.CheckReadability(broken));

        // The text PDF is deleted first so that the scan's error list holds only the image and
        // broken files.
        File.Delete(digital);
        var result = FolderScanner.Scan(root);
        Assert.Equal(2, result.Errors.Count);
        Assert.Contains("[이미지PDF] 고객A / scan.pdf", result.Errors);
        // The read error is matched only by its prefix, so whatever follows the file name is not
        // pinned down.
        Assert.Contains(result.Errors, e => e.StartsWith("[읽기오류] 고객A / broken.pdf"));
    }

    [Fact]
    public void DumpToTsv_WritesHeaderAndWordsWithPageAndCoordinates()
    {
        var root = TestPdf.NewRoot();
        var pdf = TestPdf.Write(Path.Combine(root, "a.pdf"), 9, 595, new[] { ("홍길동", 100.0, 700.0) });
        var tsv = Path.Combine(root, "a.tsv");

        PdfCoordDumper.DumpToTsv(pdf, tsv);

        var lines = File.ReadAllLines(tsv);
        Assert.Equal("페이지\t텍스트\tX좌표\tY좌표\t폭\t높이", lines[0]);
        // The word comes back with the same X and Y it was placed at; width and height are not
        // checked.
        Assert.StartsWith("1\t홍길동\t100\t700\t", lines[1]);
        Assert.Equal(2, lines.Length);
    }
}
