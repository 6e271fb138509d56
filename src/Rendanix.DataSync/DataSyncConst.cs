namespace Rendanix.DataSync;

/// <summary>
/// 数据同步常量
/// </summary>
public static class DataSyncConst
{
    /// <summary>
    /// 应用标识（接口分组）
    /// </summary>
    public const string AppId = "DataSync";

    /// <summary>
    /// 路由模块
    /// </summary>
    public const string Module = "data";
}
