using Rendanix.Model;

namespace Rendanix.DataSync.Response;

/// <summary>
/// 数据拉取/推送适配器响应对象
/// </summary>
public class AdaptersResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 适配器名称
    /// </summary>
    public virtual string Name { get; set; } = null!;

    /// <summary>
    /// 适配器程序集名
    /// </summary>
    public virtual string AssemblyName { get; set; } = null!;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int OrderNo { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}

/// <summary>
/// 数据拉取/推送适配器列表项响应对象
/// </summary>
public class AdaptersItemResponse
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }

    /// <summary>
    /// 适配器名称
    /// </summary>
    public virtual string Name { get; set; } = null!;

    /// <summary>
    /// 适配器程序集名
    /// </summary>
    public virtual string AssemblyName { get; set; } = null!;

    /// <summary>
    /// 备注
    /// </summary>
    public virtual string? Remark { get; set; }

    /// <summary>
    /// 排序
    /// </summary>
    public virtual int OrderNo { get; set; }

    /// <summary>
    /// 软删除
    /// </summary>
    public virtual bool IsDeleted { get; set; }

    /// <summary>
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; }

    /// <summary>
    /// 创建时间
    /// </summary>
    public virtual DateTime? CreateTime { get; set; }

    /// <summary>
    /// 更新时间
    /// </summary>
    public virtual DateTime? ModifyTime { get; set; }
}
