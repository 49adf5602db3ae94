/*
 * Builds one SingoNapbuRecord from a PDF by turning it into text lines with PdfTextExtractor and
 * filling each field through ParseHelper lookups or the local helpers below. Each lookup reads the
 * same lines on its own, and any field that is not found stays "". The amount labels are searched
 * in their letter-spaced form, so those amount lookups skip a line that has only the unspaced
 * label.
 */
using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

public static class SingoNapbuParser
{
    public static SingoNapbuRecord Parse(string pdfPath)
    {
        var lines = PdfTextExtractor.ExtractLines(pdfPath);
        // DetectChecked needs a single string. Joining with newlines lets the \s* in its pattern
        // cross a line break between a check mark and its option.
        var full = string.Join("\n", lines);

        // Only the file name is stored, not the directory. 고객키 is left at its default here.
        var rec = new SingoNapbuRecord { 원본파일 = Path.GetFileName(pdfPath) };

        // 관리번호
        rec.관리번호 = FindManagementNo(lines);

        // 신고유형 (☑ 체크)
        rec.신고유형 = ParseHelper.DetectChecked(full,
            new[] { "예정신고", "확정신고", "수정신고", "기한 후 신고" });

        // 성명
        rec.성명 = FindName(lines);

        // 주민등록번호(뒷자리 마스킹)
        rec.주민등록번호 = ParseHelper.FindJumin(lines);

        // 전화번호
        rec.전화번호 = ParseHelper.FindPhone(lines);

        // 주소
        rec.주소 = ParseHelper.FindAddress(lines, "주 소");

        // 양도소득금액 — "양도소득금액" 키워드 다음 셀
        rec.양도소득금액 = ParseHelper.FindAmountAfter(lines, "양 도 소 득 금 액", 3);

        // 양도소득기본공제
        rec.양도소득기본공제 = ParseHelper.FindAmountAfter(lines, "양 도 소 득 기 본 공 제", 3);

        // 과세표준
        rec.과세표준 = ParseHelper.FindAmountAfter(lines, "과 세 표 준", 3);

        // 세율
        rec.세율 = FindRate(lines);

        // 산출세액
        rec.산출세액 = ParseHelper.FindAmountAfter(lines, "산 출 세 액", 3);

        // 납부할세액
        rec.납부할세액 = ParseHelper.FindAmountAfter(lines, "납 부 할 세 액", 3);

        // 분납할세액
        rec.분납할세액 = ParseHelper.FindAmountAfter(lines, "분 납", 3);

        // 납부세액
        rec.납부세액 = ParseHelper.FindAmountAfter(lines, "납 부 세 액", 3);

        // 세무대리인
        rec.세무대리인 = FindTaxAgent(lines);

        // The record is returned even when every lookup failed, so callers must check the fields
        // for "".
        return rec;
    }

    // ---- helpers ----

    private static string FindManagementNo(List<string> lines)
    {
        foreach (var line in lines)
        {
            // The first match anywhere in the document is used, whatever label is near it.
            var m = ParseHelper.ManagementNoRx.Match(line);
            if (m.Success) return m.Value;
        }
        return "";
    }

    private static string FindName(List<string> lines)
    {
        foreach (var line in lines)
        {
            // NameRx needs whitespace after the label and then 2 to 5 Hangul syllables, so the
            // group captures only the name part of a line that holds more text.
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
        foreach (var line in lines)
        {
            if (line.Contains("세 율") || line.Contains("세율"))
            {
                // Returns the first percentage on a labeled line, e.g. "세율 20%" gives "20%".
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
            if (line.Contains("세무대리인") || line.Contains("세 무 대 리 인"))
            {
                // Captures either a name ending in 세무법인 or a 2 to 5 syllable Hangul name. Either
                // one must be followed by "(" after optional spaces, and the capture is trimmed.
                var m = Regex.Match(line, @"([가-힣A-Za-z()（）]+세무법인|[가-힣]{2,5})\s*\(");
                if (m.Success)
                    return m.Groups[1].Value.Trim();
            }
        }
        return "";
    }
}
