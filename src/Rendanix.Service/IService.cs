namespace Rendanix.Service;

/// <summary>
/// 服务标记
/// </summary>
public interface IService
{
}
