using Rendanix.Model;
using Rendanix.Model.Request;

namespace Rendanix.DataSync.Request;

/// <summary>
/// 设置数据拉取/推送适配器请求对象
/// </summary>
public class SetAdaptersRequest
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
    /// 采集方式
    /// </summary>
    public virtual CollectMethod CollectMethod { get; set; } = CollectMethod.AutomaticApplyON;
}

/// <summary>
/// 数据拉取/推送适配器主键请求对象
/// </summary>
public class KeyAdaptersRequest
{
    /// <summary>
    /// 主键Id
    /// </summary>
    public virtual long Id { get; set; }
}

/// <summary>
/// 数据拉取/推送适配器分页请求对象
/// </summary>
public class PageAdaptersRequest : PageRequest
{
}

/// <summary>
/// 数据拉取/推送适配器列表请求对象
/// </summary>
public class ListAdaptersRequest
{
}
