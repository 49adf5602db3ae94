using UglyToad.PdfPig.Core;
using UglyToad.PdfPig.Writer;

namespace TaxPdfExtractor.Tests;

/// <summary>테스트 PDF를 실행 중에 만듭니다 (NanumGothic, 단어를 x/y 좌표에 배치).</summary>
internal static class TestPdf
{
    /// <summary>
    /// A fixed path: the Hangul text needs this NanumGothic file to be installed there, or
    /// ReadAllBytes throws.
    /// </summary>
    private const string FontPath = "/usr/share/fonts/truetype/nanum/NanumGothic.ttf";

    /// <summary>페이지마다 (텍스트, x, y) 목록.</summary>
    public static string Write(string path, double fontSize, double pageWidth, params (string Text, double X, double Y)[][] pages)
    {
        var builder = new PdfDocumentBuilder();
        var font = builder.AddTrueTypeFont(File.ReadAllBytes(FontPath));
        foreach (var items in pages)
        {
            // Page height is always 842; only the width comes from the caller.
            var page = builder.AddPage(pageWidth, 842);
            foreach (var (text, x, y) in items)
                page.AddText(text, fontSize, new PdfPoint(x, y), font);
        }
        // Creates the customer subfolder, so callers may pass paths whose folder does not exist
        // yet.
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        File.WriteAllBytes(path, builder.Build());
        return path;
    }

    /// <summary>위에서부터 한 줄씩 (x=40, 20pt 간격).</summary>
    public static string Lines(string path, params string[] lines) => Pages(path, lines);

    /// <summary>쪽마다 같은 높이에서 시작해 한 줄씩.</summary>
    public static string Pages(string path, params string[][] pages) =>
        Write(path, 9, 595, pages.Select(lines => lines.Select((l, i) => (l, 40.0, 800.0 - 20 * i)).ToArray()).ToArray());

    /// <summary>새 빈 입력 폴더.</summary>
    public static string NewRoot() =>
        Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), $"TaxPdfTests_{Guid.NewGuid():N}")).FullName;
}
