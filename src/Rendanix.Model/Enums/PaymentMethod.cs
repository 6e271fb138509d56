using System.ComponentModel;

namespace Rendanix.Model;

/// <summary>
/// 支付方式
/// </summary>
[Description("支付方式")]
public enum PaymentMethod
{
    /// <summary>
    /// 无
    /// </summary>
    [Description("无")]
    None = 0,

    /// <summary>
    /// 现金
    /// </summary>
    [Description("现金")]
    Cash = 1,

    /// <summary>
    /// 微信
    /// </summary>
    [Description("微信")]
    WeChat = 2,

    /// <summary>
    /// 支付宝
    /// </summary>
    [Description("支付宝")]
    Alipay = 3,

    /// <summary>
    /// 医保
    /// </summary>
    [Description("医保")]
    MedicalInsurance = 4,

    /// <summary>
    /// 银行卡
    /// </summary>
    [Description("银行卡")]
    BankCard = 5
}
