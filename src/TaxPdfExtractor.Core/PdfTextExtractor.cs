using UglyToad.PdfPig;
using TaxPdfExtractor.Models;
using Page = UglyToad.PdfPig.Content.Page;

namespace TaxPdfExtractor.Parsers;

/// <summary>
/// PDF에서 텍스트를 추출하고 줄 단위로 정리하는 공통 유틸리티.
/// </summary>
public static class PdfTextExtractor
{
    /// <summary>
    /// PDF 파일에서 단어들을 추출하여 Y좌표 기준 줄 단위로 조립한 후 반환합니다.
    /// </summary>
    public static List<string> ExtractLines(string pdfPath)
    {
        // Words are copied out before the using block disposes the document; grouping happens
        // afterwards.
        var rawWords = new List<(int Page, double X, double Y, string Text)>();

        using (var doc = PdfDocument.Open(pdfPath))
        {
            foreach (Page page in doc.GetPages())
            {
                foreach (var word in page.GetWords())
                {
                    rawWords.Add((page.Number, word.BoundingBox.Left, word.BoundingBox.Bottom, word.Text));
                }
            }
        }

        return rawWords.GroupBy(w => (w.Page, Y: Math.Round(w.Y, 0)))
                       .OrderBy(g => g.Key.Page).ThenByDescending(g => g.Key.Y)
                       .Select(g => string.Join(" ", g.OrderBy(w => w.X).Select(w => w.Text)))
                       .ToList();
    }

    /// <summary>
    /// 줄 단위로 조립된 PDF의 전체 텍스트를 단일 문자열로 반환합니다.
    /// </summary>
    public static string ExtractAll(string pdfPath)
    {
        var lines = ExtractLines(pdfPath);
        return string.Join("\n", lines);
    }

    /// <summary>
    /// PDF 파일이 디지털(텍스트 기반)인지 이미지 스캔 본인지, 아니면 읽을 수 없는지 판정합니다.
    /// 보안/암호화로 열 수 없는 파일은 읽을 수 없음으로 판정합니다.
    /// </summary>
    /// <param name="pdfPath">PDF 파일 경로</param>
    /// <param name="threshold">텍스트 판정 기준값 (기본값: 50자)</param>
    /// <returns>PdfReadResult</returns>
    public static PdfReadResult CheckReadability(string pdfPath, int threshold = 50)
    {
        // A missing file is reported as unreadable instead of letting PdfDocument.Open throw.
        if (!File.Exists(pdfPath))
            return PdfReadResult.Unreadable;

        try
        {
            using var doc = PdfDocument.Open(pdfPath);
            int totalCharCount = 0;

            foreach (Page page in doc.GetPages())
            {
                foreach (var word in page.GetWords())
                {
                    // Counts word characters only, not the spaces between words. With the default
                    // of 50, reading stops at the 50th character rather than scanning the whole
                    // file.
                    totalCharCount += word.Text.Length;
                    
                    // Exit early if we exceed threshold
                    if (totalCharCount >= threshold)
                        return PdfReadResult.Digital;
                }
            }

            // Reached only when the running total never met the threshold during the loop.
            return totalCharCount < threshold ? PdfReadResult.ImageBased : PdfReadResult.Digital;
        }
        catch (IOException)
        {
            // File access error (허용되지 않음/중첩 사용 등)
            return PdfReadResult.Unreadable;
        }
        catch (UnauthorizedAccessException)
        {
            return PdfReadResult.Unreadable;
        }
        catch (Exception)
        {
            // PdfPig 암호화 또는 파싱 오류 시 열 수 없는 PDF로 판정
            return PdfReadResult.Unreadable;
        }
    }
}
