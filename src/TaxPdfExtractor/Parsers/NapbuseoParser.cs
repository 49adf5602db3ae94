/*
 * Builds a NapbuseoRecord from the PDF's text lines. The electronic payment number, name and tax
 * office come from local first-match scans, the remaining fields from ParseHelper lookups, and
 * 납부구분 from keyword tests on the lines joined into one text. Every finder returns an empty string
 * when nothing matches, and DetermineType falls back to "1차".
 */
using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

public static class NapbuseoParser
{
    public static NapbuseoRecord Parse(string pdfPath)
    {
        var lines = PdfTextExtractor.ExtractLines(pdfPath);
        var text = string.Join("\n", lines);

        return new NapbuseoRecord
        {
            원본파일 = Path.GetFileName(pdfPath),
            전자납부번호 = FindElecNo(lines),
            성명 = FindName(lines),
            주민등록번호 = ParseHelper.FindJumin(lines),
            주소 = ParseHelper.FindAddress(lines, "사업장"),
            연도기분 = ParseHelper.FindValueAfter(lines, "연도/기분", 100),
            양도소득세 = ParseHelper.FindAmountAfter(lines, "양도소득세", 3),
            합계 = ParseHelper.FindAmountAfter(lines, "계", 3),
            납부기한 = ParseHelper.FindDueDate(lines, "납부기한"),
            세무서명 = FindTaxOffice(lines),
            납부구분 = DetermineType(text)
        };
    }

    private static string FindElecNo(List<string> lines)
    {
        foreach (var line in lines)
        {
            // ElecNoDashRx is tried first on each line, then the label form, where only a colon or
            // whitespace may follow the unspaced 전자납부번호 label.
            var m = ParseHelper.ElecNoDashRx.Match(line);
            if (m.Success) return m.Groups[1].Value;

            m = Regex.Match(line, @"전자납부번호[:\s]*([0-9\-]+)");
            if (m.Success) return m.Groups[1].Value;
        }
        return "";
    }

    private static string FindName(List<string> lines)
    {
        foreach (var line in lines)
        {
            if (line.Contains("상호") || line.Contains("성명"))
            {
                // Accepts 상호 or 성명, an optional parenthesised label such as "(성명)", then skips
                // non-Hangul characters and captures the first 2 to 5 Hangul syllables; the
                // capture is not anchored, so a longer run is cut at five.
                var m = Regex.Match(line, @"(?:상호|성명)(?:\s*\((?:상호|성명)\))?[^가-힣]*([가-힣]{2,5})");
                if (m.Success) return m.Groups[1].Value;
            }
        }
        return "";
    }

    private static string FindTaxOffice(List<string> lines)
    {
        foreach (var line in lines)
        {
            if (line.Contains("세무서"))
            {
                // m.Value is the whole match, so the result keeps the 세무서 suffix and any spaces
                // before it, not just the captured name.
                var m = Regex.Match(line, @"([가-힣]+)\s*세무서");
                if (m.Success) return m.Value;
            }
        }
        return "";
    }

    /// <summary>
    /// "분납" is returned only when the text contains both a month marker (08월 or 8월) and the word
    /// 분납; any other text yields "1차".
    /// </summary>
    private static string DetermineType(string text)
    {
        // "08월 28 일" 같은 날짜가 분납기한에만 있는 표시
        if (text.Contains("08월") || text.Contains("8월"))
        {
            if (text.Contains("분납")) return "분납";
        }
        return "1차";
    }
}
