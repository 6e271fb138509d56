// Stand-in for the reimbursement service's apply-user client (another service of the platform, not in this repository):
// answers the applicants listed in configuration (ApplyUsers: [{ "IdCardNum": ... }]).
using Furion;
using Furion.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Rendanix.Reimbursement.Response;

namespace Rendanix.Reimbursement.Response
{
    /// <summary>
    /// 报销申请人简要信息
    /// </summary>
    public class SimpleApplyUserResponse
    {
        /// <summary>
        /// 身份证号
        /// </summary>
        public virtual string? IdCardNum { get; set; }
    }
}

namespace Rendanix.Reimbursement.Client
{
    /// <summary>
    /// 报销申请人客户端
    /// </summary>
    public interface IApplyUserClient
    {
        /// <summary>
        /// 获取报销申请人简要信息列表
        /// </summary>
        Task<List<SimpleApplyUserResponse>> GetSimplesAsync(CancellationToken cancellationToken = default);
    }

    /// <summary>
    /// 从配置读取报销申请人
    /// </summary>
    public class ApplyUserClient : IApplyUserClient, ISingleton
    {
        /// <inheritdoc/>
        public Task<List<SimpleApplyUserResponse>> GetSimplesAsync(CancellationToken cancellationToken = default)
            => Task.FromResult(App.Configuration.GetSection("ApplyUsers").Get<List<SimpleApplyUserResponse>>() ?? new());
    }
}
