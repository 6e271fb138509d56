using Rendanix.Model;

// 多个实体共用的枚举设置请求对象（Set<枚举>Request）。
// SetBedStatusRequest 与 SetCollectMethodRequest 放在 Rendanix.Model.Request：
// BedInfoSubscriberService 以 Rendanix.Model.Request.SetBedStatusRequest、PlatformSubscriberService 以 Model.Request.SetCollectMethodRequest 全名引用它们。

namespace Rendanix.DataSync.Request
{
    /// <summary>
    /// 设置性别请求对象
    /// </summary>
    public class SetGenderRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 性别
        /// </summary>
        public virtual Gender Gender { get; set; }
    }

    /// <summary>
    /// 设置证件类型请求对象
    /// </summary>
    public class SetCardTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 证件类型
        /// </summary>
        public virtual CardType CardType { get; set; }
    }

    /// <summary>
    /// 设置文化程度请求对象
    /// </summary>
    public class SetCultureLevelRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 文化程度
        /// </summary>
        public virtual CultureLevel CultureLevel { get; set; }
    }

    /// <summary>
    /// 设置政治面貌请求对象
    /// </summary>
    public class SetPoliticalStatusRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 政治面貌
        /// </summary>
        public virtual PoliticalStatus PoliticalStatus { get; set; }
    }

    /// <summary>
    /// 设置在职状态请求对象
    /// </summary>
    public class SetWorkStatusRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 在职状态
        /// </summary>
        public virtual WorkStatus WorkStatus { get; set; }
    }

    /// <summary>
    /// 设置操作员类型请求对象
    /// </summary>
    public class SetUserTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 操作员类型
        /// </summary>
        public virtual UserType UserType { get; set; }
    }

    /// <summary>
    /// 设置护理级别请求对象
    /// </summary>
    public class SetNurseLevelRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 护理级别
        /// </summary>
        public virtual NurseLevel NurseLevel { get; set; }
    }

    /// <summary>
    /// 设置病情状态请求对象
    /// </summary>
    public class SetPathosisStatusRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 病情状态
        /// </summary>
        public virtual PathosisStatus PathosisStatus { get; set; }
    }

    /// <summary>
    /// 设置病人类别请求对象
    /// </summary>
    public class SetPatientTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 病人类别
        /// </summary>
        public virtual PatientType PatientType { get; set; }
    }

    /// <summary>
    /// 设置报告文件数据方式请求对象
    /// </summary>
    public class SetReportFileTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 报告文件数据方式
        /// </summary>
        public virtual ReportFileType ReportFileType { get; set; }
    }

    /// <summary>
    /// 设置高低标识请求对象
    /// </summary>
    public class SetHighLowFlagRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 高低标识
        /// </summary>
        public virtual HighLowFlag HighLowFlag { get; set; }
    }

    /// <summary>
    /// 设置麻醉方式请求对象
    /// </summary>
    public class SetNarcosisTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 麻醉方式
        /// </summary>
        public virtual NarcosisType NarcosisType { get; set; }
    }

    /// <summary>
    /// 设置血液种类请求对象
    /// </summary>
    public class SetBloodKindRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 血液种类
        /// </summary>
        public virtual BloodKind BloodKind { get; set; }
    }

    /// <summary>
    /// 设置血型请求对象
    /// </summary>
    public class SetBloodTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 血型
        /// </summary>
        public virtual BloodType BloodType { get; set; }
    }

    /// <summary>
    /// 设置输血途径请求对象
    /// </summary>
    public class SetBloodWayRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 输血途径
        /// </summary>
        public virtual BloodWay BloodWay { get; set; }
    }

    /// <summary>
    /// 设置医嘱周期类别请求对象
    /// </summary>
    public class SetAdvicePeriodTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 医嘱周期类别
        /// </summary>
        public virtual DoctorAdvicePeriodType AdvicePeriodType { get; set; }
    }

    /// <summary>
    /// 设置频次周期单位请求对象
    /// </summary>
    public class SetFreqIntervalUnitRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 频次周期单位
        /// </summary>
        public virtual FreqIntervalUnit FreqIntervalUnit { get; set; }
    }

    /// <summary>
    /// 设置医保类别请求对象
    /// </summary>
    public class SetMedicareTypeRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 医保类别
        /// </summary>
        public virtual MedicareType MedicareType { get; set; }
    }

    /// <summary>
    /// 设置支付方式请求对象
    /// </summary>
    public class SetPaymentMethodRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public virtual PaymentMethod PaymentMethod { get; set; }
    }

    /// <summary>
    /// 设置费用来源请求对象
    /// </summary>
    public class SetCostsRootInRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 费用来源
        /// </summary>
        public virtual CostsRootIn CostsRootIn { get; set; }
    }

    /// <summary>
    /// 设置Cron 表达式格式化类型请求对象
    /// </summary>
    public class SetCronStringFormatRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// Cron 表达式格式化类型
        /// </summary>
        public virtual Furion.TimeCrontab.CronStringFormat CronStringFormat { get; set; }
    }

    /// <summary>
    /// 设置启/禁用状态请求对象
    /// </summary>
    public class SetStatusRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 启/禁用状态
        /// </summary>
        public virtual BaseStatus Status { get; set; }
    }
}

namespace Rendanix.Model.Request
{
    /// <summary>
    /// 设置床位状态请求对象
    /// </summary>
    public class SetBedStatusRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 床位状态
        /// </summary>
        public virtual BedStatus BedStatus { get; set; }
    }

    /// <summary>
    /// 设置采集方式请求对象
    /// </summary>
    public class SetCollectMethodRequest
    {
        /// <summary>
        /// 主键Id
        /// </summary>
        public virtual long Id { get; set; }

        /// <summary>
        /// 采集方式
        /// </summary>
        public virtual CollectMethod CollectMethod { get; set; }
    }
}
