/*
 * Reads every word of a PDF with PdfPig and records its page, text and bounding box, rounded to
 * two decimals, for studying where values sit on the page. Extract does the reading. DumpToTsv
 * writes its output in reading order. FilterByYRange and FindYsOf work only on a list already
 * returned by Extract. Y is the bottom edge of a word's box, and it grows upward on the page, so a
 * higher Y means a word sits higher up.
 */
using UglyToad.PdfPig;
using UglyToad.PdfPig.Content;

namespace TaxPdfExtractor.Parsers;

/// <summary>
/// PDF 단어와 좌표
/// </summary>
public record PdfWord(int Page, string Text, double X, double Y, double Width, double Height);

/// <summary>
/// 좌표 덤프 & 분석 도구
/// </summary>
public static class PdfCoordDumper
{
    /// <summary>
    /// PDF에서 모든 단어와 좌표 추출
    /// </summary>
    public static List<PdfWord> Extract(string pdfPath)
    {
        var words = new List<PdfWord>();

        // The using declaration keeps the document open until the method returns, after all pages
        // have been read.
        using var doc = PdfDocument.Open(pdfPath);
        // Page numbers come from this counter and start at 1.
        int pageNo = 0;

        foreach (var page in doc.GetPages())
        {
            pageNo++;
            foreach (var word in page.GetWords())
            {
                words.Add(new PdfWord(
                    Page: pageNo,
                    Text: word.Text,
                    X: Math.Round(word.BoundingBox.Left, 2),
                    Y: Math.Round(word.BoundingBox.Bottom, 2),
                    Width: Math.Round(word.BoundingBox.Width, 2),
                    Height: Math.Round(word.BoundingBox.Height, 2)
                ));
            }
        }

        return words;
    }

    /// <summary>
    /// 좌표 덤프를 TSV 파일로 저장
    /// </summary>
    public static void DumpToTsv(string pdfPath, string outputPath)
    {
        var words = Extract(pdfPath);

        var sb = new System.Text.StringBuilder();
        sb.AppendLine("페이지\t텍스트\tX좌표\tY좌표\t폭\t높이");

        // Sorted by page, then from top to bottom (descending Y), then from left to right.
        foreach (var w in words.OrderBy(w => w.Page).ThenByDescending(w => w.Y).ThenBy(w => w.X))
        {
            sb.AppendLine($"{w.Page}\t{w.Text}\t{w.X}\t{w.Y}\t{w.Width}\t{w.Height}");
        }

        File.WriteAllText(outputPath, sb.ToString(), System.Text.Encoding.UTF8);
    }

    /// <summary>
    /// 특정 Y 범위 내 단어들을 X좌표 순으로 반환
    /// </summary>
    public static List<PdfWord> FilterByYRange(List<PdfWord> words, double yMin, double yMax)
    {
        // Both bounds are inclusive, and the result is ordered left to right so that one row reads
        // in order.
        return words
            .Where(w => w.Y >= yMin && w.Y <= yMax)
            .OrderBy(w => w.X)
            .ToList();
    }

    /// <summary>
    /// 특정 키워드의 Y좌표 찾기
    /// </summary>
    public static List<double> FindYsOf(List<PdfWord> words, string keyword)
    {
        // This is a case-insensitive substring match. Repeated Y values are collapsed, and the
        // list runs from the top of the page down.
        return words
            .Where(w => w.Text.Contains(keyword, StringComparison.OrdinalIgnoreCase))
            .Select(w => w.Y)
            .Distinct()
            .OrderByDescending(y => y)
            .ToList();
    }
}
