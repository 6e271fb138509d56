using Rendanix.Model;

using Newtonsoft.Json;

using SqlSugar;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity
{
    #region 租户平台关系数据模型实体类 ---- TenantPlatform

    ///<summary>
    ///租户平台关系数据模型实体类
    ///</summary>
    [Serializable]
    [Description("租户平台关系数据模型实体类")]
    [DisplayName("租户平台关系数据模型实体类")]
    [SugarTable("TenantPlatform", "租户平台关系表")]
    [Table("TenantPlatform")]
    [SysTable]
    [SugarIndex("index_{table}_tenant", nameof(TenantId), OrderByType.Asc, nameof(PlatformId), OrderByType.Asc, nameof(AppKey), OrderByType.Asc, true)]
    public class TenantPlatform : IDataEntity, IFakeDelete, IModifyTime, IDeleted, IRemark, ITenantId, ICreateTime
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
        ///租户Id
        ///</summary>
        [Display(Name = "租户Id")]
        [DisplayName("租户Id")]
        [SugarColumn(ColumnDescription = "租户Id", DefaultValue = "0", IsOnlyIgnoreUpdate = true)]
        [System.ForeignKey(nameof(Tenant), nameof(Tenant.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        public virtual long TenantId { get; set; }

        ///<summary>
        ///平台 Id
        ///</summary>
        [Display(Name = "平台 Id")]
        [DisplayName("平台 Id")]
        [SugarColumn(ColumnDescription = "平台 Id", DefaultValue = "0")]
        [System.ForeignKey(nameof(Platform), nameof(Platform.Id), Update = ForeignKeyRule.NoAction, Delete = ForeignKeyRule.NoAction, IsCheck = false, IsReplication = false)]
        public virtual long PlatformId { get; set; }

        ///<summary>
        ///第三方用户唯一凭证
        ///</summary>
        [Display(Name = "第三方用户唯一凭证")]
        [DisplayName("第三方用户唯一凭证")]
        [SugarColumn(ColumnDescription = "第三方用户唯一凭证", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string AppKey { get; set; }

        ///<summary>
        ///第三方用户唯一凭证密钥
        ///</summary>
        [Display(Name = "第三方用户唯一凭证密钥")]
        [DisplayName("第三方用户唯一凭证密钥")]
        [SugarColumn(ColumnDescription = "第三方用户唯一凭证密钥", DefaultValue = "", Length = 128)]
        [MaxLength(128)]
        public virtual string AppSecret { get; set; }

        ///<summary>
        ///已禁用
        ///</summary>
        [Display(Name = "已禁用")]
        [DisplayName("已禁用")]
        [SugarColumn(ColumnDescription = "已禁用", DefaultValue = "0")]
        public virtual bool Disabled { get; set; }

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
        #region 外键实体

        ///<summary>
        ///平台 
        ///</summary>
        [Display(Name = "平台 ")]
        [DisplayName("平台 ")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(PlatformId))]
        public virtual Platform Platform { get; set; }

        ///<summary>
        ///租户
        ///</summary>
        [Display(Name = "租户")]
        [DisplayName("租户")]
        [JsonIgnore]
        [System.Text.Json.Serialization.JsonIgnore]
        [Navigate(NavigateType.OneToOne, nameof(TenantId))]
        public virtual Tenant Tenant { get; set; }
        #endregion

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
