using TaxPdfExtractor.Models;
using TaxPdfExtractor.Parsers;

namespace TaxPdfExtractor.Services;

public static class FolderScanner
{
    /// <summary>
    /// Scans each customer folder's top-level PDFs and sorts the parsed records into one list per
    /// document type. Only per-file failures are caught and recorded in Errors. An exception from
    /// listing the root or a folder goes to the caller.
    /// </summary>
    public static ScanResult Scan(string rootFolder, Action<string>? progress = null)
    {
        var singo     = new List<SingoNapbuRecord>();
        var gyesan    = new List<GyesanJusiksRecord>();
        var jeopsujung = new List<JeopsujungRecord>();
        var napbuseo  = new List<NapbuseoRecord>();
        var jibanSingo  = new List<JibangseeSingoRecord>();
        var jibanNapbuseo = new List<JibangseeNapbuseoRecord>();
        var errors    = new List<string>();

        // 처리할 폴더 목록 구성: 루트 폴더 자체(PDF가 있으면) + 하위 폴더들
        var folders = GetCustomerFolders(rootFolder);

        progress?.Invoke($"고객 폴더 {folders.Count}개 발견");

        foreach (var (folderPath, folderKey) in folders)
        {
            // Only files directly in the folder are read. Deeper subfolders are not scanned.
            var pdfs = Directory.GetFiles(folderPath, "*.pdf", SearchOption.TopDirectoryOnly);

            progress?.Invoke($"  [{folderKey}] PDF {pdfs.Length}개");

            foreach (var pdf in pdfs)
            {
                try
                {
                    progress?.Invoke($"    처리 중: {Path.GetFileName(pdf)}");

                    // 이미지 PDF / 읽기 불가 PDF 검사
                    var readResult = PdfTextExtractor.CheckReadability(pdf, 50);
                    if (readResult == PdfReadResult.ImageBased)
                    {
                        errors.Add($"[이미지PDF] {folderKey} / {Path.GetFileName(pdf)}");
                        continue;
                    }
                    if (readResult == PdfReadResult.Unreadable)
                    {
                        errors.Add($"[읽기오류] {folderKey} / {Path.GetFileName(pdf)} — 파일 손상 또는 접근 불가");
                        continue;
                    }

                    var pdfText = PdfTextExtractor.ExtractAll(pdf);
                    // Detection uses the extracted text, but each parser below reopens the file by
                    // path.
                    var docType = DocumentTypeDetector.Detect(pdfText);

                    switch (docType)
                    {
                        case DocumentType.SingoNapbu:
                        {
                            var rec = SingoNapbuParser.Parse(pdf);
                            rec.고객키 = folderKey;
                            singo.Add(rec);
                            break;
                        }
                        case DocumentType.GyesanJusiks:
                        {
                            foreach (var rec in GyesanJusiksParser.Parse(pdf))
                            {
                                rec.고객키 = folderKey;
                                gyesan.Add(rec);
                            }
                            break;
                        }
                        case DocumentType.Jeopsujung:
                        {
                            var rec = JeopsujungParser.Parse(pdf);
                            rec.고객키 = folderKey;
                            jeopsujung.Add(rec);
                            break;
                        }
                        case DocumentType.Napbuseo:
                        {
                            var rec = NapbuseoParser.Parse(pdf);
                            rec.고객키 = folderKey;
                            napbuseo.Add(rec);
                            break;
                        }
                        case DocumentType.JibangseeSingo:
                        {
                            var rec = JibangseeSingoParser.Parse(pdf);
                            rec.고객키 = folderKey;
                            jibanSingo.Add(rec);
                            break;
                        }
                        case DocumentType.JibangseeNapbuseo:
                        {
                            var rec = JibangseeNapbuseoParser.Parse(pdf);
                            rec.고객키 = folderKey;
                            jibanNapbuseo.Add(rec);
                            break;
                        }
                        default:
                            errors.Add($"[알 수 없는 문서] {folderKey} / {Path.GetFileName(pdf)}");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    errors.Add($"[파싱 오류] {folderKey} / {Path.GetFileName(pdf)}: {ex.Message}");
                }
            }
        }

        return new ScanResult(singo, gyesan, jeopsujung, napbuseo, jibanSingo, jibanNapbuseo, errors);
    }

    /// <summary>
    /// 처리할 고객 폴더 목록 반환.
    /// 1) rootFolder 바로 아래 하위 폴더들을 고객 폴더로 처리
    /// 2) 루트 폴더 자체에 PDF가 있으면 루트도 처리 대상에 추가
    /// 폴더명 중복 시 폴더키에 _002, _003 … 접미사 부여
    /// </summary>
    private static List<(string path, string key)> GetCustomerFolders(string rootFolder)
    {
        var subDirs = Directory.GetDirectories(rootFolder);
        var rootPdfs = Directory.GetFiles(rootFolder, "*.pdf", SearchOption.TopDirectoryOnly);

        var result = new List<(string path, string key)>();
        // The root's own key is never counted here. A subfolder with the root's name still gets
        // the bare name.
        var keyCount = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        // 루트 폴더 자체를 처리 (PDF가 있을 때)
        if (rootPdfs.Length > 0)
            result.Add((rootFolder, Path.GetFileName(rootFolder))); // 폴더키 = 폴더명

        // 하위 폴더들 (PDF가 있는 폴더만)
        foreach (var sub in subDirs.OrderBy(d => d))
        {
            var pdfs = Directory.GetFiles(sub, "*.pdf", SearchOption.TopDirectoryOnly);
            if (pdfs.Length == 0) continue;

            var baseName = Path.GetFileName(sub);
            keyCount.TryGetValue(baseName, out var cnt);
            cnt++;
            keyCount[baseName] = cnt;

            // Subfolder names are counted case-insensitively, so "Kim" and "kim" become "Kim" and
            // "kim_002" (or the reverse, by sort order). The third one gets "_003".
            var key = cnt == 1 ? baseName : $"{baseName}_{cnt:D3}";
            result.Add((sub, key));
        }

        return result;
    }

    public record ScanResult(
        List<SingoNapbuRecord>      SingoNapbu,
        List<GyesanJusiksRecord>    GyesanJusiks,
        List<JeopsujungRecord>      Jeopsujung,
        List<NapbuseoRecord>        Napbuseo,
        List<JibangseeSingoRecord>  JibangseeSingo,
        List<JibangseeNapbuseoRecord> JibangseeNapbuseo,
        List<string>                Errors);
}
