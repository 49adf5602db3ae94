namespace TaxPdfExtractor.Models;

/// <summary>
/// 고객 추출 본 단계 설정
/// </summary>
public class ExtractionOptions
{
    /// <summary>각 양도인별 개별 파일로 출력할지 여부 (기본: false)</summary>
    public bool ExportByCustomer { get; set; }

    /// <summary>모든 양도인을 단일 파일로 합쳐서 생성할지 여부 (기본: false, 의존적 비활성화)</summary>
    public bool ExportMerged { get; set; } = false;

    /// <summary>추출 시 모든 PDF 서류 타입(예정신고, 납부서, 지방세분납)을 포함할지 여부 (기본: true)</summary>
    public bool ExportAll { get; set; } = true;
}

/// <summary>공통 기본 레코드 — 고객 매칭 키와 원본 파일명 포함</summary>
public abstract class BaseRecord
{
    /// <summary>
    /// Every field defaults to an empty string, so a record never holds null; a parser leaves a
    /// field empty when nothing matched.
    /// </summary>
    public string 고객키 { get; set; } = "";   // 주민등록번호 뒷자리 포함 매칭 키
    public string 원본파일 { get; set; } = ""; // 추출된 PDF 원본 파일명
}

/// <summary>
/// 예정신고납부계산서 (양도소득세)
/// </summary>
public class SingoNapbuRecord : BaseRecord
{
    /// <summary>
    /// Values keep the raw matched text, such as "1,234,000" with its commas. Nothing is converted
    /// to a number, so an empty string means not found rather than zero.
    /// </summary>
    public string 관리번호 { get; set; } = "";
    public string 신고유형 { get; set; } = "";   // 예정신고 / 확정신고 / 수정신고 / 기한 후 신고
    public string 성명 { get; set; } = "";
    /// <summary>
    /// May hold either a full or a masked number, because FindJumin accepts both forms.
    /// </summary>
    public string 주민등록번호 { get; set; } = "";
    public string 전화번호 { get; set; } = "";
    public string 주소 { get; set; } = "";

    public string 양도소득금액 { get; set; } = "";   // 1번(1)
    public string 양도소득기본공제 { get; set; } = ""; // 1번(2)
    public string 과세표준 { get; set; } = "";         // 2번
    /// <summary>
    /// Holds the percent text including the % sign, as matched by PercentRx.
    /// </summary>
    public string 세율 { get; set; } = "";             // 2번
    public string 산출세액 { get; set; } = "";          // 3번
    public string 납부할세액 { get; set; } = "";        // 4번
    public string 분납할세액 { get; set; } = "";        // 5번
    public string 납부세액 { get; set; } = "";          // 6번
    public string 세무대리인 { get; set; } = "";
}

/// <summary>
/// 세무사분용 양도소득세 계산서
/// </summary>
public class GyesanJusiksRecord : BaseRecord
{
    public string 관리번호 { get; set; } = "";
    public string 보유번호 { get; set; } = "";       // 1번
    public string 국가명 { get; set; } = "";          // 2번
    public string 국내외구분 { get; set; } = "";      // 3번
    public string 주식종류코드 { get; set; } = "";    // 4번
    public string 양도유형 { get; set; } = "";        // 5번
    public string 취득유형 { get; set; } = "";        // 6번
    public string 양도주식수 { get; set; } = "";      // 7번
    public string 양도일 { get; set; } = "";          // 8번
    public string 주당양도가액 { get; set; } = "";    // 9번
    public string 양도가액 { get; set; } = "";        // 10번
    public string 취득일 { get; set; } = "";          // 11번
    public string 주당취득가액 { get; set; } = "";    // 12번
    public string 취득가액 { get; set; } = "";        // 13번
    public string 필요경비 { get; set; } = "";        // 14번
    public string 전체양도소득금액 { get; set; } = ""; // 15번
    public string 비과세양도소득금액 { get; set; } = ""; // 16번
    public string 과세대상양도소득금액 { get; set; } = ""; // 17번
    public string 감면소득금액 { get; set; } = "";    // 18번
    public string 과세이연여부 { get; set; } = "";    // 19번(해외 등)
}

/// <summary>
/// 접수증(신고 영수증)
/// </summary>
public class JeopsujungRecord : BaseRecord
{
    public string 사용자ID { get; set; } = "";
    public string 사용자명 { get; set; } = "";
    public string 접수번호 { get; set; } = "";
    public string 접수일시 { get; set; } = "";
    public string 접수결과 { get; set; } = "";
    public string 성명 { get; set; } = "";
    public string 주민등록번호 { get; set; } = "";
    public string 신고서종류 { get; set; } = "";  // ex) 2026년 07월 양도소득세
    public string 신고구분 { get; set; } = "";    // ex) 수정신고
    public string 양도연월 { get; set; } = "";
    public string 과세표준 { get; set; } = "";
    public string 납부할세액 { get; set; } = "";
    public string 분납할세액 { get; set; } = "";
    public string 납부세액 { get; set; } = "";
}

/// <summary>
/// 납부서(전자납부)
/// </summary>
public class NapbuseoRecord : BaseRecord
{
    public string 전자납부번호 { get; set; } = "";
    public string 성명 { get; set; } = "";
    public string 주민등록번호 { get; set; } = "";
    public string 주소 { get; set; } = "";
    public string 연도기분 { get; set; } = "";  // ex) 2026년 07월 기분
    public string 양도소득세 { get; set; } = "";
    public string 합계 { get; set; } = "";
    public string 납부기한 { get; set; } = "";
    public string 세무서명 { get; set; } = "";   // ex) 부산강서세무서
    public string 납부구분 { get; set; } = "";    // 예정신고납부 / 확정신고납부 / 수정신고납부
}

/// <summary>
/// 지방소득세 신고서
/// </summary>
public class JibangseeSingoRecord : BaseRecord
{
    public string 성명 { get; set; } = "";
    public string 주민등록번호 { get; set; } = "";
    public string 전화번호 { get; set; } = "";
    public string 주소 { get; set; } = "";
    public string 신고유형 { get; set; } = "";   // 양도소득세 예정신고 / 확정신고 / 수정신고
    public string 양도일자 { get; set; } = "";   // 양도부동산/주식 거래일자
    public string 과세표준 { get; set; } = "";
    public string 세율 { get; set; } = "";
    public string 산출세액 { get; set; } = "";
    public string 납부할세액 { get; set; } = "";
    public string 세무대리인 { get; set; } = "";
}

/// <summary>
/// 지방소득세 납부서
/// </summary>
public class JibangseeNapbuseoRecord : BaseRecord
{
    public string 성명 { get; set; } = "";
    public string 주민등록번호 { get; set; } = "";
    public string 주소 { get; set; } = "";
    public string 납부금액 { get; set; } = "";
    public string 납부기한 { get; set; } = "";
    public string 전자납부번호 { get; set; } = "";
    public string 과세기관 { get; set; } = "";
}

/// <summary>추출 공통 진행 타입</summary>
public enum DocumentType
{
    /// <summary>
    /// First member, so a default DocumentType value is Unknown.
    /// </summary>
    Unknown,
    SingoNapbu,      // 예정신고납부계산서
    GyesanJusiks,    // 양도소득세 계산 서류
    Jeopsujung,      // 접수증
    Napbuseo,        // 납부서
    JibangseeSingo,  // 지방소득세 신고서
    JibangseeNapbuseo, // 지방소득세 납부서
}

/// <summary>
/// PDF 파일이 텍스트가 추출 가능한 디지털인지 아니면 이미지 스캔 본인지, 혹은 열 수 없는지 판별하는 결과
/// </summary>
public enum PdfReadResult
{
    /// <summary>
    /// Returned as soon as the word characters counted across pages reach the threshold.
    /// </summary>
    Digital,     // 추출 가능한 텍스트가 있는 디지털 파일
    /// <summary>
    /// Also returned for a PDF that opens but yields no words at all.
    /// </summary>
    ImageBased,  // 텍스트 정보가 충분치 않은 이미지 페이지
    /// <summary>
    /// Also returned when the path does not exist, and for any exception thrown while opening or
    /// reading.
    /// </summary>
    Unreadable   // 파일이 손상되었거나 암호화되어 열 수 없는 파일
}
