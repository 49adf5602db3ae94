using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

/// <summary>
/// 주식등 양도소득금액 계산명세서 — 표의 한 행이 보유 주식 1건.
/// 페이지마다 머리행(항목명)의 X좌표로 열을 정하고, 그 아래 각 행의 단어를 X가 가장 가까운 열에 넣습니다.
/// </summary>
public static class GyesanJusiksParser
{
    // 머리행 항목명 = GyesanJusiksRecord 속성명 (1번~19번)
    private static readonly string[] Columns =
    [
        "보유번호", "국가명", "국내외구분", "주식종류코드", "양도유형", "취득유형", "양도주식수", "양도일",
        "주당양도가액", "양도가액", "취득일", "주당취득가액", "취득가액", "필요경비", "전체양도소득금액",
        "비과세양도소득금액", "과세대상양도소득금액", "감면소득금액", "과세이연여부"
    ];

    private static readonly System.Reflection.PropertyInfo[] Properties =
        Columns.Select(c => typeof(GyesanJusiksRecord).GetProperty(c)!).ToArray();

    public static List<GyesanJusiksRecord> Parse(string pdfPath)
    {
        var words = PdfCoordDumper.Extract(pdfPath);
        var mgmt = ParseHelper.ManagementNoRx.Match(string.Join(" ", words.Select(w => w.Text)));
        var result = new List<GyesanJusiksRecord>();

        foreach (var page in words.GroupBy(w => w.Page).OrderBy(g => g.Key))
        {
            var pageWords = page.ToList();
            var headerYs = PdfCoordDumper.FindYsOf(pageWords, Columns[0]);
            if (headerYs.Count == 0) continue;
            var headerY = headerYs[0];

            // 열 중심 X (항목명 정확히 일치: 양도가액 ⊂ 주당양도가액)
            var header = PdfCoordDumper.FilterByYRange(pageWords, headerY - 2, headerY + 2);
            var colX = Columns.Select(c => header.FirstOrDefault(w => w.Text == c) is { } h ? h.X + h.Width / 2 : double.NaN).ToArray();

            var rowTop = headerY - 2;
            foreach (var y in pageWords.Select(w => w.Y).Where(y => y < headerY - 2).Distinct().OrderByDescending(y => y))
            {
                if (y >= rowTop - 2) continue; // 이미 읽은 행
                rowTop = y;

                var cells = new string[Columns.Length];
                foreach (var w in PdfCoordDumper.FilterByYRange(pageWords, y - 2, y))
                {
                    var col = Enumerable.Range(0, Columns.Length).Where(i => !double.IsNaN(colX[i]))
                        .OrderBy(i => Math.Abs(w.X + w.Width / 2 - colX[i])).First();
                    cells[col] = cells[col] is null ? w.Text : cells[col] + " " + w.Text;
                }

                // 보유번호가 숫자가 아닌 행(합계, 안내문)은 보유 주식이 아님
                if (!Regex.IsMatch(cells[0] ?? "", @"^\d+$")) continue;

                var rec = new GyesanJusiksRecord { 관리번호 = mgmt.Value, 원본파일 = Path.GetFileName(pdfPath) };
                for (int i = 0; i < Columns.Length; i++)
                    Properties[i].SetValue(rec, cells[i] ?? "");
                result.Add(rec);
            }
        }

        return result;
    }
}
