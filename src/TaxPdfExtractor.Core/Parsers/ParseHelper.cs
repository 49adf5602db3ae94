/*
 * Static helpers that pull field values out of the text lines built from a PDF, by finding a label
 * and then matching a regex on that line or a few lines after it. Each Find method scans the lines
 * from top to bottom and returns the first match, or "" when nothing matches, so callers get empty
 * strings rather than null. The only state is the readonly compiled regexes, several of which are
 * public so that parsers such as SingoNapbuParser can reuse them.
 */
using System.Text.RegularExpressions;

namespace TaxPdfExtractor.Parsers;

/// <summary>
/// PDF 표 파싱 공통 유틸 (PDF 텍스트 추출은 PdfTextExtractor가 담당)
/// </summary>
public static class ParseHelper
{
    /// <summary>
    /// Matches comma-grouped numbers such as "1,234,000" or runs of five or more digits such as
    /// "12345"; a bare "2026" or "15" does not match, because it has no comma group and fewer than
    /// five digits.
    /// </summary>
    private static readonly Regex AmountRx = new(@"\d{1,3}(?:,\d{3})+|\d{5,}", RegexOptions.Compiled);
    public static readonly Regex ManagementNoRx = new(@"\d{3}-\d{4}-\d{7}", RegexOptions.Compiled);
    public static readonly Regex JuminFullRx = new(@"\d{6}-\d{7}", RegexOptions.Compiled);
    /// <summary>
    /// Accepts '*' or digits after the dash, so both masked and full forms match.
    /// </summary>
    public static readonly Regex JuminMaskedRx = new(@"\d{6}-[\*\d]{6,7}", RegexOptions.Compiled);
    public static readonly Regex PhoneRx = new(@"0\d{1,2}[-–]\d{3,4}[-–]\d{4}", RegexOptions.Compiled);
    public static readonly Regex NameRx = new(@"성\s*명\s+([가-힣]{2,5})", RegexOptions.Compiled);
    public static readonly Regex PercentRx = new(@"[\d.]+%", RegexOptions.Compiled);
    public static readonly Regex DateDotRx = new(@"\d{4}\.\d{2}\.\d{2}", RegexOptions.Compiled);
    public static readonly Regex DateDashRx = new(@"\d{4}-\d{2}-\d{2}", RegexOptions.Compiled);
    public static readonly Regex DateKorRx = new(@"\d{4}년\s*\d{1,2}월\s*\d{1,2}일", RegexOptions.Compiled);
    public static readonly Regex ReceiptNoRx = new(@"\d{3}-\d{4}-\d{1,2}-\d{12,}", RegexOptions.Compiled);
    public static readonly Regex ElecNoDashRx = new(@"\(전자납부번호:([0-9\-]+)\)", RegexOptions.Compiled);
    /// <summary>
    /// The match runs from the first listed region name or syllable to the end of the line, so any
    /// text after the region prefix is kept as part of the address.
    /// </summary>
    public static readonly Regex AddressPrefixRx = new(@"(서울|부산|대구|인천|광주|대전|울산|세종|경기|강원|충|전|경|제주).+", RegexOptions.Compiled);

    /// <summary>키워드 이후 range 줄 안에서 첫 번째 금액 찾기</summary>
    public static string FindAmountAfter(List<string> lines, string keyword, int searchRange = 3)
    {
        for (int i = 0; i < lines.Count; i++)
        {
            if (lines[i].Contains(keyword))
            {
                for (int j = i; j < Math.Min(i + searchRange + 1, lines.Count); j++)
                {
                    var m = AmountRx.Match(lines[j]);
                    if (m.Success)
                        return m.Value;
                }
            }
        }
        return "";
    }

    /// <summary>키워드 다음 셀 값 찾기 (같은 줄에서 키워드 이후 텍스트)</summary>
    public static string FindValueAfter(List<string> lines, string keyword, int maxLen = 100)
    {
        foreach (var line in lines)
        {
            var idx = line.IndexOf(keyword, StringComparison.Ordinal);
            if (idx >= 0)
            {
                // Only the first line containing the keyword is used. The text after the keyword
                // is trimmed and cut to maxLen characters, so "관리번호  123" with keyword "관리번호"
                // gives "123". A keyword at the end of the line gives "".
                return line[(idx + keyword.Length)..].Trim()[..Math.Min(maxLen, line[(idx + keyword.Length)..].Trim().Length)];
            }
        }
        return "";
    }

    /// <summary>체크박스 감지 (☑/✓/√ 또는 [√]/[✓]; 빈 [ ]/[]는 체크 아님)</summary>
    public static string DetectChecked(string text, string[] options)
    {
        foreach (var option in options)
        {
            // Matches a check mark before the option (optionally inside brackets) or a mark right
            // after it. Options are tried in array order, so the first marked option wins. An
            // empty "[ ]" has no mark character and never matches.
            var pattern = @"((?:\[\s*)?[☑✓√]\s*\]?\s*" + Regex.Escape(option) + "|" + Regex.Escape(option) + @"\s*[☑✓√])";
            if (Regex.IsMatch(text, pattern))
                return option;
        }
        return "";
    }

    public static string ExtractDate(string line)
    {
        // Formats are tried in a fixed order: dotted, then dashed, then Korean. A dotted date wins
        // even if a dashed date appears earlier in the line.
        var m = DateDotRx.Match(line);
        if (m.Success) return m.Value;
        m = DateDashRx.Match(line);
        if (m.Success) return m.Value;
        m = DateKorRx.Match(line);
        return m.Success ? m.Value.Trim() : "";
    }

    /// <summary>
    /// Only lines containing the keyword are checked. A keyword line with no date is skipped, and
    /// the search moves on to later lines.
    /// </summary>
    public static string FindDueDate(List<string> lines, string keyword = "납부기한")
    {
        foreach (var line in lines)
        {
            if (line.Contains(keyword))
            {
                var date = ExtractDate(line);
                if (!string.IsNullOrEmpty(date)) return date;
            }
        }
        return "";
    }

    public static string FindJumin(List<string> lines)
    {
        foreach (var line in lines)
        {
            // Each line is tried with the full pattern and then the masked pattern before the
            // search moves to the next line, so the earliest line with either form wins.
            var m = JuminFullRx.Match(line);
            if (m.Success) return m.Value;
            m = JuminMaskedRx.Match(line);
            if (m.Success) return m.Value;
        }
        return "";
    }

    public static string FindPhone(List<string> lines)
    {
        foreach (var line in lines)
        {
            // Both the spaced and unspaced labels are accepted. Phone numbers on lines without the
            // label are ignored.
            if (line.Contains("전 화") || line.Contains("전화"))
            {
                var m = PhoneRx.Match(line);
                if (m.Success) return m.Value;
            }
        }
        return "";
    }

    public static string FindAddress(List<string> lines, string addressKeyword = "주 소")
    {
        for (int i = 0; i < lines.Count; i++)
        {
            // Starting at the label line, up to four lines are searched in total, for address text
            // that follows on a later line.
            if (lines[i].Contains(addressKeyword) || lines[i].Contains("주소"))
            {
                for (int j = i; j < Math.Min(i + 4, lines.Count); j++)
                {
                    var m = AddressPrefixRx.Match(lines[j]);
                    if (m.Success) return m.Value.Trim();
                }
            }
        }
        return "";
    }
}
