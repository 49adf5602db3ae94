using System.Text.RegularExpressions;
using TaxPdfExtractor.Models;

namespace TaxPdfExtractor.Parsers;

/// <summary>
/// PDF 전체 텍스트에서 서류 제목을 찾아 문서 유형 판별.
/// 제목은 자간이 벌어져 인쇄되므로 공백을 지우고 비교하며, 본문이 다른 서류의 낱말을 담아도
/// 위쪽(제목) 줄부터 먼저 판정합니다.
/// </summary>
public static class DocumentTypeDetector
{
    public static DocumentType Detect(string text)
    {
        var lines = Regex.Replace(text, @"[^\S\n]+", "").Split('\n');
        var hasTaxOffice = lines.Any(l => l.Contains("세무서"));

        foreach (var line in lines)
        {
            if (line.Contains("접수증")) return DocumentType.Jeopsujung;   // 접수증은 본문에 양도소득세 신고서를 적음
            if (line.Contains("지방소득세"))
            {
                if (line.Contains("신고서")) return DocumentType.JibangseeSingo;
                if (line.Contains("납부서")) return DocumentType.JibangseeNapbuseo;
            }
            if (line.Contains("계산명세서")) return DocumentType.GyesanJusiks;
            if (line.Contains("납부계산서")) return DocumentType.SingoNapbu;
            if (line.Contains("납부서") && hasTaxOffice) return DocumentType.Napbuseo;
        }
        return DocumentType.Unknown;
    }
}
