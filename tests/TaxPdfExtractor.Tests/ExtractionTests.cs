/*
 * Each test writes one PDF into a customer folder, scans the root and checks the single record
 * that lands in the list for its type. The folder name becomes 고객키 and the file name becomes 원본파일.
 * Lines made by TestPdf sit at x=40, 20pt apart from the top. This lets spaced-out titles and
 * labels check the space stripping in DocumentTypeDetector and the parsers' reading of split
 * labels.
 */
using TaxPdfExtractor.Services;

namespace TaxPdfExtractor.Tests;

/// <summary>고객 폴더 하나에 서류 1장: FolderScanner.Scan이 유형을 판별하고 그 파서로 읽습니다.</summary>
public class ExtractionTests
{
    /// <summary>
    /// ScanOne treats its lines as a single page.
    /// </summary>
    private static FolderScanner.ScanResult ScanOne(params string[] lines) => ScanPages(lines);

    private static FolderScanner.ScanResult ScanPages(params string[][] pages)
    {
        var root = TestPdf.NewRoot();
        TestPdf.Pages(Path.Combine(root, "홍길동", "doc.pdf"), pages);
        return FolderScanner.Scan(root);
    }

    [Fact]
    public void SingoNapbu_OfTwoPagesWithLinesAtTheSameHeights_IsReadIntoItsList()
    {
        // The title loses its spaces to become 양도소득과세표준신고및납부계산서. It holds none of 접수증, 지방소득세 or
        // 계산명세서, but it does hold 납부계산서, so it is detected as SingoNapbu. Both pages start at the
        // same height, so the second page's lines share Y values with the first page's lines. The
        // test checks that values from both pages still go into their own fields.
        var result = ScanPages(new[] {
            "양도소득과세표준 신고 및 납부계산서",
            "관리번호 123-4567-1234567",
            "[√] 예정신고",
            "성 명 홍길동 주민등록번호 900101-1234567",
            "전 화 010-1234-5678",
            "주 소 서울특별시 강남구 테헤란로 1" }, new[] {
            "양 도 소 득 금 액 50,000,000",
            "양 도 소 득 기 본 공 제 2,500,000",
            "과 세 표 준 47,500,000",
            "세 율 20%",
            "산 출 세 액 9,500,000",
            "납 부 할 세 액 9,400,000",
            "분 납 할 세 액 4,000,000",
            "납 부 세 액 5,400,000",
            "세무대리인 가나세무법인 (123-45-67890)" });

        var r = Assert.Single(result.SingoNapbu);
        Assert.Empty(result.Errors);
        // Tuples let one assertion compare several fields at once, and the message shows every
        // mismatch together.
        Assert.Equal(("홍길동", "doc.pdf", "123-4567-1234567", "예정신고", "홍길동", "900101-1234567", "010-1234-5678"),
            (r.고객키, r.원본파일, r.관리번호, r.신고유형, r.성명, r.주민등록번호, r.전화번호));
        Assert.Equal("서울특별시 강남구 테헤란로 1", r.주소);
        Assert.Equal(("50,000,000", "2,500,000", "47,500,000", "20%", "9,500,000", "9,400,000", "4,000,000", "5,400,000", "가나세무법인"),
            (r.양도소득금액, r.양도소득기본공제, r.과세표준, r.세율, r.산출세액, r.납부할세액, r.분납할세액, r.납부세액, r.세무대리인));
    }

    [Fact]
    public void Jeopsujung_IsReadByWordCoordinates_OfItsOwnPage()
    {
        var root = TestPdf.NewRoot();
        // The bottom line on page 1 contains 납부계산서. A Jeopsujung result therefore shows that the
        // title line, with 접수증, is judged before it. Page 2 puts words at 760, 680 and 600, the
        // same heights as page 1 labels. The record must take none of them.
        TestPdf.Write(Path.Combine(root, "홍길동", "receipt.pdf"), 9, 595, new[]
        {
            ("신고서 접수증", 250.0, 800.0),
            ("사용자ID", 40, 760), ("hong123", 140, 760), ("사용자명", 300, 760), ("홍길동", 400, 760),
            ("접수번호", 40, 740), ("123-2026-7-123456789012", 140, 740),
            ("접수일시", 40, 720), ("2026-08-31 14:05:33", 140, 720),
            ("접수결과", 40, 700), ("정상", 140, 700),
            ("성명", 40, 680), ("홍길동", 140, 680), ("주민등록번호", 300, 680), ("900101-1234567", 400, 680),
            ("신고서종류", 40, 660), ("양도소득세", 140, 660),
            ("신고구분", 40, 640), ("예정신고", 140, 640),
            ("양도연월", 40, 620), ("2026년07월", 140, 620),
            ("양도소득세과세표준", 40, 600), ("47,500,000", 200, 600), ("9,500,000", 300, 600),
            // 금액은 라벨 칸 안, 라벨 바로 위
            ("9,400,000", 200, 568), ("납부(환급)할세액", 40, 560),
            ("4,000,000", 200, 538), ("분납할세액", 40, 530),
            ("5,400,000", 200, 508), ("납부세액", 40, 500),
            ("첨부 양도소득과세표준 신고 및 납부계산서", 40, 470),
        }, new[] { ("첨부서류 목록", 60.0, 760.0), ("담당 김철수", 60, 680), ("수수료 1,000", 60, 600) });

        var r = Assert.Single(FolderScanner.Scan(root).Jeopsujung);

        Assert.Equal(("홍길동", "receipt.pdf", "hong123", "홍길동", "123-2026-7-123456789012", "2026-08-31 14:05:33", "정상"),
            (r.고객키, r.원본파일, r.사용자ID, r.사용자명, r.접수번호, r.접수일시, r.접수결과));
        Assert.Equal(("홍길동", "900101-1234567", "양도소득세", "예정신고", "2026년07월"),
            (r.성명, r.주민등록번호, r.신고서종류, r.신고구분, r.양도연월));
        // Two amounts follow the 과세표준 label. The expected value is the nearer one at x=200, not
        // the one at x=300.
        Assert.Equal(("47,500,000", "9,400,000", "4,000,000", "5,400,000"), (r.과세표준, r.납부할세액, r.분납할세액, r.납부세액));
    }

    [Fact]
    public void Napbuseo_OfATaxOffice_IsReadIntoItsList()
    {
        // The title line holds 납부서, and the last line holds 세무서, which sets hasTaxOffice. That
        // makes it Napbuseo. 납부구분 "1차" appears nowhere in the input, so the parser produces it
        // itself.
        var result = ScanOne(
            "납부서",
            "(전자납부번호:0126-2608-1-1234567)",
            "성명(상호) 홍길동 주민등록번호 900101-1234567",
            "사업장 부산광역시 강서구 명지동 1",
            "연도/기분 2026년 08월 기분",
            "양도소득세 5,000,000",
            "농어촌특별세 500,000",
            "계 5,500,000",
            "납부기한 2026.08.31",
            "부산강서세무서");

        var r = Assert.Single(result.Napbuseo);
        Assert.Equal(("홍길동", "doc.pdf", "0126-2608-1-1234567", "홍길동", "900101-1234567", "부산광역시 강서구 명지동 1"),
            (r.고객키, r.원본파일, r.전자납부번호, r.성명, r.주민등록번호, r.주소));
        Assert.Equal(("2026년 08월 기분", "5,000,000", "5,500,000", "2026.08.31", "부산강서세무서", "1차"),
            (r.연도기분, r.양도소득세, r.합계, r.납부기한, r.세무서명, r.납부구분));
    }

    [Fact]
    public void JibangseeSingo_ThatSpeaksOfPayment_IsReadIntoItsList()
    {
        // The line 납부서는 세무서가 아닌 구청에 냅니다 contains both 납부서 and 세무서. The title line comes first,
        // though, and holds 지방소득세 plus 신고서, so detection returns JibangseeSingo before reaching
        // it. The later Empty check on Napbuseo confirms this.
        var result = ScanOne(
            "양도소득에 대한 지방소득세 과세표준 및 세액신고서",
            "[ ] 예정신고 [√] 확정신고",
            "성 명 홍길동 주민등록번호 900101-1234567",
            "전 화 010-1234-5678",
            "주 소 서울특별시 강남구 테헤란로 1",
            "양도일자 2026-07-15",
            "과 세 표 준 47,500,000",
            "세 율 2%",
            "산 출 세 액 950,000",
            "납 부(환급) 할 총 세 액 940,000",
            "납부서는 세무서가 아닌 구청에 냅니다",
            "세무대리인 가나세무법인");

        var r = Assert.Single(result.JibangseeSingo);
        Assert.Empty(result.Napbuseo);
        Assert.Equal(("홍길동", "doc.pdf", "홍길동", "900101-1234567", "010-1234-5678", "서울특별시 강남구 테헤란로 1"),
            (r.고객키, r.원본파일, r.성명, r.주민등록번호, r.전화번호, r.주소));
        Assert.Equal(("확정신고", "2026-07-15", "47,500,000", "2%", "950,000", "940,000", "가나세무법인"),
            (r.신고유형, r.양도일자, r.과세표준, r.세율, r.산출세액, r.납부할세액, r.세무대리인));
    }

    [Fact]
    public void JibangseeNapbuseo_IsReadIntoItsList_WithALabelledPaymentNumber()
    {
        // The title has 지방소득세 and 납부서 but no 신고서, so it is JibangseeNapbuseo. Its payment number
        // follows a plain label instead of the parenthesised form used on Napbuseo.
        var result = ScanOne(
            "지방소득세 납부서",
            "납세자 홍길동 주민등록번호 900101-1234567",
            "주 소 서울특별시 강남구 테헤란로 1",
            "납부세액 940,000",
            "납부기한 2026-08-31",
            "전자납부번호 11680-1-26-08-123456789",
            "강남구청장");

        var r = Assert.Single(result.JibangseeNapbuseo);
        Assert.Equal(("홍길동", "doc.pdf", "홍길동", "900101-1234567", "서울특별시 강남구 테헤란로 1"),
            (r.고객키, r.원본파일, r.성명, r.주민등록번호, r.주소));
        Assert.Equal(("940,000", "2026-08-31", "11680-1-26-08-123456789", "강남구청장"),
            (r.납부금액, r.납부기한, r.전자납부번호, r.과세기관));
    }

    [Fact]
    public void TextPdfOfNoKnownType_IsLoggedAsUnknown()
    {
        // No line contains any title word the detector looks for, so detection falls through to
        // Unknown.
        var result = ScanOne("부동산 임대차 계약서", "임대인 홍길동 임차인 김철수", "보증금 100,000,000 월세 1,000,000 계약기간 2년");

        Assert.Equal(new[] { "[알 수 없는 문서] 홍길동 / doc.pdf" }, result.Errors);
        // Cast<object> lets the differently typed record lists be joined into one sequence, so a
        // single check covers all six.
        Assert.Empty(result.SingoNapbu.Cast<object>().Concat(result.GyesanJusiks).Concat(result.Jeopsujung)
            .Concat(result.Napbuseo).Concat(result.JibangseeSingo).Concat(result.JibangseeNapbuseo));
    }
}
