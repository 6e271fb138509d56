using Rendanix.Model;

using Newtonsoft.Json;

using SqlSugar;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Rendanix.DataSync.DataEntity
{
    #region 同步项数据模型实体类 ---- SyncItems

    ///<summary>
    ///同步项数据模型实体类
    ///</summary>
    [Serializable]
    [Description("同步项数据模型实体类")]
    [DisplayName("同步项数据模型实体类")]
    [SugarTable("SyncItems", "同步项表")]
    [Table("SyncItems")]
    [SysTable]
    [SugarIndex("index_{table}_business", nameof(TableName), OrderByType.Asc, nameof(BusinessId), OrderByType.Asc, false)]
    [SugarIndex("index_{table}_out", nameof(TableName), OrderByType.Asc, nameof(ProviderName), OrderByType.Asc, nameof(OutId), OrderByType.Asc, true)]
    [SugarIndex("index_{table}_table", nameof(TableName), OrderByType.Asc, nameof(TableId), OrderByType.Asc, true)]
    public class SyncItems : IDataEntity
    {
        ///<summary>
        ///主键
        ///</summary>
        [Key]
        [Required]
        [Display(Name = "主键")]
        [DisplayName("主键")]
        [SugarColumn(ColumnDescription = "主键", IsPrimaryKey = true)]
        public virtual long Id { get; set; }

        ///<summary>
        ///对应数据表
        ///</summary>
        [Display(Name = "对应数据表")]
        [DisplayName("对应数据表")]
        [SugarColumn(ColumnDescription = "对应数据表", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string TableName { get; set; }

        ///<summary>
        ///对应数据表中的主键 Id
        ///</summary>
        [Display(Name = "对应数据表中的主键 Id")]
        [DisplayName("对应数据表中的主键 Id")]
        [SugarColumn(ColumnDescription = "对应数据表中的主键 Id", DefaultValue = "0")]
        public virtual long TableId { get; set; }

        ///<summary>
        ///提供程序名称
        ///</summary>
        [Display(Name = "提供程序名称")]
        [DisplayName("提供程序名称")]
        [SugarColumn(ColumnDescription = "提供程序名称", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string ProviderName { get; set; }

        ///<summary>
        ///三方数据唯一标识
        ///</summary>
        [Display(Name = "三方数据唯一标识")]
        [DisplayName("三方数据唯一标识")]
        [SugarColumn(ColumnDescription = "三方数据唯一标识", DefaultValue = "", Length = 64)]
        [MaxLength(64)]
        public virtual string OutId { get; set; }

        ///<summary>
        ///业务平台唯一标识
        ///</summary>
        [Display(Name = "业务平台唯一标识")]
        [DisplayName("业务平台唯一标识")]
        [SugarColumn(ColumnDescription = "业务平台唯一标识", DefaultValue = "0")]
        public virtual long BusinessId { get; set; }

        ///<summary>
        ///数据MD5
        ///</summary>
        [Display(Name = "数据MD5")]
        [DisplayName("数据MD5")]
        [SugarColumn(ColumnDescription = "数据MD5（用于判断数据有无发生变更）", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        public virtual string DataMD5 { get; set; }

        ///<summary>
        ///源数据MD5
        ///</summary>
        [Display(Name = "源数据MD5")]
        [DisplayName("源数据MD5")]
        [SugarColumn(ColumnDescription = "源数据MD5", DefaultValue = "", Length = 32)]
        [MaxLength(32)]
        [OrderIgnore]
        public virtual string OriginMd5 { get; set; }
    }
    #endregion
}
