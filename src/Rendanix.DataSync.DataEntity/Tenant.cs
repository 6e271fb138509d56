using Rendanix.Model;

using SqlSugar;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity
{
    #region 租户数据模型实体类 ---- Tenant

    ///<summary>
    ///租户数据模型实体类
    ///</summary>
    [Serializable]
    [Description("租户数据模型实体类")]
    [DisplayName("租户数据模型实体类")]
    [SugarTable("Tenant", "租户表（数据接入企业/医院）表")]
    [Table("Tenant")]
    [SysTable]
    [SugarIndex("index_{table}_name", nameof(Name), OrderByType.Asc, true)]
    public class Tenant : IDataEntity, IFakeDelete, IModifyTime, IDeleted, IName, IRemark, ICreateTime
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
        ///机构名称
        ///</summary>
        [Display(Name = "")]
        [DisplayName("")]
        [SugarColumn(ColumnDescription = "", DefaultValue = "", Length = 256)]
        [MaxLength(256)]
        public virtual string Name { get; set; }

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
        ///业务平台唯一标识
        ///</summary>
        [Display(Name = "业务平台唯一标识")]
        [DisplayName("业务平台唯一标识")]
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        public virtual long BusinessId { get; set; }

        ///<summary>
        ///软删除
        ///</summary>
        [Display(Name = "软删除")]
        [DisplayName("软删除")]
        [SugarColumn(ColumnDescription = "软删除", DefaultValue = "0")]
        public virtual bool IsDeleted { get; set; }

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
