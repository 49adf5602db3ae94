/*
 * Builds a JeopsujungRecord from one PDF by reading it twice: once as positioned words with page,
 * X, Y and width, and once as plain text lines. Most fields are found geometrically: a word
 * matching a label becomes the anchor, and the value is the leftmost qualifying word on the same
 * row (Y within 3 units) or in a band of larger Y. The receipt number and date come from regex
 * scans over the text lines, and the resident number comes from the shared helper. Every lookup
 * returns an empty string, never null, when its label or value is absent.
 */
using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

public static class JeopsujungParser
{
    public static JeopsujungRecord Parse(string pdfPath)
    {
        var words = PdfCoordDumper.Extract(pdfPath);
        var lines = PdfTextExtractor.ExtractLines(pdfPath);

        return new JeopsujungRecord
        {
            원본파일   = Path.GetFileName(pdfPath),
            사용자ID   = NextWord(words, "사용자ID"),
            사용자명   = NextWord(words, "사용자명"),
            접수번호   = FindReceiptNo(lines),
            접수일시   = FindReceiptDate(lines),
            접수결과   = NextWord(words, "접수결과"),
            성명       = FindName(words),
            주민등록번호 = ParseHelper.FindJumin(lines),
            신고서종류 = NextWord(words, "신고서종류"),
            신고구분   = NextWord(words, "신고구분"),
            양도연월   = NextWord(words, "양도연월"),
            과세표준   = FindAmountAtRow(words, "양도소득세과세표준"),
            납부할세액 = FindAmountAboveLabel(words, "납부(환급)할세액"),
            분납할세액 = FindAmountAboveLabel(words, "분납할세액"),
            납부세액   = FindAmountAboveLabel(words, "납부세액"),
        };
    }

    /// <summary>라벨과 같은 Y줄 안에서 라벨 오른쪽에 있는 첫 단어 (본문 값 칸).</summary>
    private static string NextWord(List<PdfWord> words, string label)
    {
        // Exact text equality, so a label that was split into several words or merged with its
        // value is not found; the first occurrence in extraction order is the anchor.
        var lw = words.FirstOrDefault(w => w.Text == label);
        if (lw is null) return "";
        // A candidate must be on the label's page, within 3 units of its Y, and start past the
        // label's right edge with 1 unit of slack; for example, a label at X=100 with width 40
        // accepts words with X > 139.
        return words
            .Where(w => w.Page == lw.Page && Math.Abs(w.Y - lw.Y) < 3 && w.X > lw.X + lw.Width - 1)
            .OrderBy(w => w.X)
            .FirstOrDefault()?.Text ?? "";
    }

    /// <summary>라벨과 같은 줄에 있는 숫자(콤마 포함) 중 X가 가장 왼쪽인 값.</summary>
    private static string FindAmountAtRow(List<PdfWord> words, string label)
    {
        var lw = words.FirstOrDefault(w => w.Text == label);
        if (lw is null) return "";
        // There is no X filter here, so a number on the same row to the left of the label would be
        // chosen over one to its right.
        return words
            .Where(w => w.Page == lw.Page && Math.Abs(w.Y - lw.Y) < 3 && AmountRx.IsMatch(w.Text))
            .OrderBy(w => w.X)
            .FirstOrDefault()?.Text ?? "";
    }

    /// <summary>라벨 셀 내부에서 라벨 바로 아래(Y 증가 방향) yDelta 이내에 있는 숫자 = 해당 칸의 값.</summary>
    private static string FindAmountAboveLabel(List<PdfWord> words, string label, double yDelta = 12)
    {
        // When the label occurs more than once, the leftmost occurrence anchors the search, not
        // the first one extracted.
        var lw = words.Where(w => w.Text == label).OrderBy(w => w.X).FirstOrDefault();
        if (lw is null) return "";
        // Only words with Y greater than the label's and at most yDelta beyond it count: a label
        // at Y=200 with the default 12 accepts Y in (200, 212].
        return words
            .Where(w => w.Page == lw.Page && w.Y > lw.Y && w.Y <= lw.Y + yDelta && AmountRx.IsMatch(w.Text))
            .OrderBy(w => w.X)
            .FirstOrDefault()?.Text ?? "";
    }

    /// <summary>신청인 성명: "성명" 라벨 오른쪽 같은 줄의 2~5자 한글.</summary>
    private static string FindName(List<PdfWord> words)
    {
        // Contains rather than equality, so the first word that merely includes 성명 anchors the
        // row.
        var lw = words.FirstOrDefault(w => w.Text.Contains("성명"));
        if (lw is null) return "";
        // KorNameRx is anchored at both ends, so the whole word must be 2 to 5 Hangul syllables;
        // words with digits or punctuation are skipped.
        return words
            .Where(w => w.Page == lw.Page && Math.Abs(w.Y - lw.Y) < 3 && w.X > lw.X && KorNameRx.IsMatch(w.Text))
            .OrderBy(w => w.X)
            .FirstOrDefault()?.Text ?? "";
    }

    private static string FindReceiptNo(List<string> lines)
    {
        foreach (var line in lines)
        {
            // The first line anywhere in the document that matches the shared pattern wins; no
            // label is required.
            var m = ParseHelper.ReceiptNoRx.Match(line);
            if (m.Success) return m.Value;
        }
        return "";
    }

    private static string FindReceiptDate(List<string> lines)
    {
        foreach (var line in lines)
        {
            if (line.Contains("접수일시"))
            {
                // Only lines that carry the 접수일시 label are searched, and the value must be a full
                // yyyy-MM-dd HH:mm:ss stamp.
                var m = Regex.Match(line, @"\d{4}-\d{2}-\d{2}\s+\d{2}:\d{2}:\d{2}");
                if (m.Success) return m.Value;
            }
        }
        return "";
    }

    /// <summary>
    /// Unanchored, so a word qualifies if it contains comma-grouped digits such as 1,234,000 or a
    /// run of five or more digits; a bare 1234 or 0 does not qualify.
    /// </summary>
    private static readonly Regex AmountRx = new(@"\d{1,3}(?:,\d{3})+|\d{5,}", RegexOptions.Compiled);
    private static readonly Regex KorNameRx = new(@"^[가-힣]{2,5}$", RegexOptions.Compiled);
}
