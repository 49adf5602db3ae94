/*
 * Builds a JibangseeNapbuseoRecord from the PDF's text lines alone, with no coordinates. Each
 * field comes from a top-to-bottom scan that stops at the first regex hit, some through
 * ParseHelper lookups and the rest through the local finders below, and absent values come back as
 * empty strings.
 */
using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

public static class JibangseeNapbuseoParser
{
    public static JibangseeNapbuseoRecord Parse(string pdfPath)
    {
        var lines = PdfTextExtractor.ExtractLines(pdfPath);
        return new JibangseeNapbuseoRecord
        {
            원본파일 = Path.GetFileName(pdfPath),
            성명     = FindName(lines),
            주민등록번호 = ParseHelper.FindJumin(lines),
            주소     = ParseHelper.FindAddress(lines, "주 소"),
            납부금액 = ParseHelper.FindAmountAfter(lines, "납부세액", 3),
            납부기한 = ParseHelper.FindDueDate(lines, "납부기한"),
            전자납부번호 = FindElecNo(lines),
            과세기관 = FindTaxOffice(lines),
        };
    }

    private static string FindName(List<string> lines)
    {
        // "납세자" 라벨 뒤에 이름
        foreach (var line in lines)
        {
            // Both spaced and unspaced label forms are checked, and the regex allows whitespace
            // between syllables; within one line the 납세자 form is tried before the 성명 form, while
            // across lines the earliest hit wins.
            if (line.Contains("납 세 자") || line.Contains("납세자"))
            {
                var m = Regex.Match(line, @"납\s*세\s*자[:\s]+([가-힣]{2,5})");
                if (m.Success) return m.Groups[1].Value;
            }
            if (line.Contains("성 명") || line.Contains("성명"))
            {
                var m = ParseHelper.NameRx.Match(line);
                if (m.Success) return m.Groups[1].Value;
            }
        }
        return "";
    }

    private static string FindElecNo(List<string> lines)
    {
        foreach (var line in lines)
        {
            // The fixed dashed layout is tried first on each line; the label fallback accepts any
            // run of digits and dashes, so both checks run per line before moving to the next.
            var m = Regex.Match(line, @"\d{5}-\d-\d{2}-\d{2}-\d-\d{7}-\d");
            if (m.Success) return m.Value;

            // 자릿수가 다른 전자납부번호도 있으므로 "전자납부번호" 라벨 뒤 값 허용
            m = Regex.Match(line, @"전자납\s*부\s*번\s*호\s*([\d\-]+)");
            if (m.Success) return m.Groups[1].Value;
        }
        return "";
    }

    private static string FindTaxOffice(List<string> lines)
    {
        foreach (var line in lines)
        {
            // Returns the first Hangul run ending in 구청장 found on any line; m.Value equals the
            // captured group here.
            var m = Regex.Match(line, @"([가-힣]+구청장)");
            if (m.Success) return m.Value;
        }
        return "";
    }
}
