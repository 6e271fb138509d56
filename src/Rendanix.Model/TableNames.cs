/*
 * Holds a closed set of table names as typed constants. Each static field is built with nameof, so
 * renaming a field changes the string it yields. Instances convert implicitly to string, so they
 * can be passed wherever a table-name string is expected.
 */
namespace Rendanix.Model;

/// <summary>
/// 数据表名
/// </summary>
public sealed class TableNames
{
    /// <summary>
    /// Set once by the constructor. Both the string conversion and ToString return it; for example,
    /// UserInfo yields "UserInfo", and a null instance converts to null.
    /// </summary>
    private readonly string _name;

    /// <summary>
    /// Private, so the static fields below are the only instances. Equality is by reference, and
    /// that still tells the tables apart.
    /// </summary>
    private TableNames(string name) => _name = name;

    /// <summary>床位信息</summary>
    public static readonly TableNames BedInfo = new(nameof(BedInfo));

    /// <summary>医嘱</summary>
    public static readonly TableNames DoctorAdvice = new(nameof(DoctorAdvice));

    /// <summary>结算信息</summary>
    public static readonly TableNames FinalStatementInfo = new(nameof(FinalStatementInfo));

    /// <summary>频次信息</summary>
    public static readonly TableNames FrequencyInfo = new(nameof(FrequencyInfo));

    /// <summary>频次执行时间节点</summary>
    public static readonly TableNames FrequencyTime = new(nameof(FrequencyTime));

    /// <summary>医院机构</summary>
    public static readonly TableNames Organization = new(nameof(Organization));

    /// <summary>病人住院信息</summary>
    public static readonly TableNames PatientBeHospitalized = new(nameof(PatientBeHospitalized));

    /// <summary>病人检验信息</summary>
    public static readonly TableNames PatientCheckout = new(nameof(PatientCheckout));

    /// <summary>病人检验明细</summary>
    public static readonly TableNames PatientCheckoutDetail = new(nameof(PatientCheckoutDetail));

    /// <summary>病人分娩信息</summary>
    public static readonly TableNames PatientChildbirth = new(nameof(PatientChildbirth));

    /// <summary>病人信息</summary>
    public static readonly TableNames PatientInfo = new(nameof(PatientInfo));

    /// <summary>病人手术记录</summary>
    public static readonly TableNames PatientOperation = new(nameof(PatientOperation));

    /// <summary>操作员（用户）信息</summary>
    public static readonly TableNames UserInfo = new(nameof(UserInfo));

    /// <summary>
    /// 转换为表名字符串
    /// </summary>
    public static implicit operator string(TableNames? tableName) => tableName?._name!;

    /// <inheritdoc/>
    public override string ToString() => _name;
}
