using Rendanix.Model;

using SqlSugar;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity
{
    #region 第三方平台数据模型实体类 ---- Platform

    ///<summary>
    ///第三方平台数据模型实体类
    ///</summary>
    [Serializable]
    [Description("第三方平台数据模型实体类")]
    [DisplayName("第三方平台数据模型实体类")]
    [SugarTable("Platform", "第三方平台表")]
    [Table("Platform")]
    [SysTable]
    [SugarIndex("index_{table}_providerName", nameof(ProviderName), OrderByType.Asc, true)]
    public class Platform : IDataEntity, IFakeDelete, IModifyTime, IDeleted, IName, ICollectMethod, IRemark, ICreateTime
    {
        ///<summary>
        ///主键Id
        ///</summary>
        [Key]
        [Required]
        [Display(Name = "主键Id")]
        [DisplayName("主键Id")]
        [SugarColumn(ColumnDescription = "主键Id", IsPrimaryKey = true)]
        public virtual long Id { get; set; }

        ///<summary>
        ///平台名称
        ///</summary>
        [Display(Name = "平台名称")]
        [DisplayName("平台名称")]
        [SugarColumn(ColumnDescription = "平台名称", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string Name { get; set; }

        ///<summary>
        ///提供程序名称
        ///</summary>
        [Display(Name = "提供程序名称")]
        [DisplayName("提供程序名称")]
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string ProviderName { get; set; }

        ///<summary>
        ///平台主机地址
        ///</summary>
        [Display(Name = "平台主机地址")]
        [DisplayName("平台主机地址")]
        [SugarColumn(ColumnDescription = "平台主机地址", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string HostUrl { get; set; }

        ///<summary>
        ///适配器 Id
        ///</summary>
        [Display(Name = "适配器 Id")]
        [DisplayName("适配器 Id")]
        [SugarColumn(ColumnDescription = "适配器 Id")]
        public virtual long AdapterId { get; set; }

        ///<summary>
        ///备注
        ///</summary>
        [Display(Name = "备注")]
        [DisplayName("备注")]
        [SugarColumn(ColumnDescription = "备注", DefaultValue = "", Length = 1024)]
        [MaxLength(1024)]
        public virtual string Remark { get; set; }

        ///<summary>
        ///软删除
        ///</summary>
        [Display(Name = "软删除")]
        [DisplayName("软删除")]
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

        ///<summary>
        ///采集方式
        ///</summary>
        [Display(Name = "采集方式")]
        [DisplayName("采集方式")]
        [SugarColumn(ColumnDescription = "采集方式", DefaultValue = "0")]
        public virtual CollectMethod CollectMethod { get; set; } = CollectMethod.AutomaticApplyON;

        ///<summary>
        ///创建时间
        ///</summary>
        [Display(Name = "创建时间")]
        [DisplayName("创建时间")]
        [SugarColumn(ColumnDescription = "创建时间", IsOnlyIgnoreUpdate = true)]
        public virtual DateTime? CreateTime { get; set; } = DateTime.Now;

        ///<summary>
        ///更新时间
        ///</summary>
        [Display(Name = "更新时间")]
        [DisplayName("更新时间")]
        [SugarColumn(ColumnDescription = "更新时间")]
        public virtual DateTime? ModifyTime { get; set; } = DateTime.Now;
    }
    #endregion
}
