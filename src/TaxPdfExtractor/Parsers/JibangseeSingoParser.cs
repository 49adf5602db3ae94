/*
 * Fills a JibangseeSingoRecord from the PDF's text lines, mostly through ParseHelper lookups keyed
 * by labels spelled with the spacing seen in the extracted text, such as "과 세 표 준". The lines are
 * also joined with newlines so the filing type can be detected over the whole text at once. Fields
 * are assigned one by one, and each finder yields an empty string when nothing matches.
 */
using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

public static class JibangseeSingoParser
{
    public static JibangseeSingoRecord Parse(string pdfPath)
    {
        var lines = PdfTextExtractor.ExtractLines(pdfPath);
        var text = string.Join("\n", lines);
        var r = new JibangseeSingoRecord { 원본파일 = Path.GetFileName(pdfPath) };

        r.성명 = FindName(lines);
        r.주민등록번호 = ParseHelper.FindJumin(lines);
        r.전화번호 = ParseHelper.FindPhone(lines);
        r.주소 = ParseHelper.FindAddress(lines, "주 소");
        // DetectChecked receives the four filing types as candidates and works over the joined
        // text rather than single lines.
        r.신고유형 = ParseHelper.DetectChecked(text, new[] { "예정신고", "확정신고", "수정신고", "기한 후 신고" });
        r.양도일자 = ParseHelper.FindValueAfter(lines, "양도일자", 100);

        r.과세표준 = ParseHelper.FindAmountAfter(lines, "과 세 표 준", 3);
        r.세율 = FindRate(lines);
        r.산출세액 = ParseHelper.FindAmountAfter(lines, "산 출 세 액", 3);
        r.납부할세액 = ParseHelper.FindAmountAfter(lines, "납 부(환급) 할 총 세 액", 3);
        r.세무대리인 = FindTaxAgent(lines);

        return r;
    }

    private static string FindName(List<string> lines)
    {
        foreach (var line in lines)
        {
            if (line.Contains("성 명") || line.Contains("성명"))
            {
                var m = ParseHelper.NameRx.Match(line);
                if (m.Success) return m.Groups[1].Value;
            }
        }
        return "";
    }

    private static string FindRate(List<string> lines)
    {
        // "세 율         20 %" 형태 — 라벨 줄에서 퍼센트 찾기
        foreach (var line in lines)
        {
            // The first line containing either spelling of the label and a percent value decides;
            // a label line without one is passed over.
            if (line.Contains("세 율") || line.Contains("세율"))
            {
                var m = ParseHelper.PercentRx.Match(line);
                if (m.Success) return m.Value;
            }
        }
        return "";
    }

    private static string FindTaxAgent(List<string> lines)
    {
        foreach (var line in lines)
        {
            if (line.Contains("세무대리인"))
            {
                // The capture takes Hangul, Latin letters and parentheses and stops at the first
                // space or digit, so only the first word after the label is kept.
                var m = Regex.Match(line, @"세무대리인\s+([가-힣A-Za-z()]+)");
                if (m.Success) return m.Groups[1].Value;
            }
        }
        return "";
    }
}
