/*
 * Serves tenant records through one SqlSugar repository: paging, listing, single fetch, upsert,
 * delete, and a non-action sync entry for third-party data. Tenant names are kept unique: AddAsync
 * rejects any existing name, and UpdateAsync rejects a name held by a different Id, both with
 * D0009. SetAsync resolves a missing Id from the name before choosing update or add. SyncAsync
 * uses the same update-or-add choice and publishes a SyncResult through MessageCenter only on
 * success. New or emptied AppKey and AppSecret values are filled with GUID strings in both write
 * paths.
 */
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using SqlSugar;
using System.ComponentModel;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 租户服务类
/// </summary>
[Description("租户服务类"), DisplayName("租户服务类")]
[ApiDescriptionSettings(new string[] { "DataSyncTask" }, Module = "dataTask", Order = 900)]
public class TenantService : ITenantService
{
    /// <summary>
    /// _provider
    /// </summary>
    private readonly IServiceProvider _provider;

    /// <summary>
    /// _repository
    /// </summary>
    private readonly ISqlSugarRepository<Tenant> _repository;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public TenantService(IServiceProvider provider, ISqlSugarRepository<Tenant> repository)
    {
        _provider = provider;
        _repository = repository;
    }
    /// <summary>
    /// 获取租户分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取租户分页列表"), ApiDescriptionSettings(Name = "page"), HttpGet]
    public virtual async Task<IPagedList<TenantItemResponse>> PageAsync([FromQuery] PageTenantRequest request, CancellationToken cancellationToken = default)
    {

        // OrderBuilder applies the request's ordering with "Id" passed as orderBy.
        // ToPagedListAsync pages with the request and maps rows to TenantItemResponse.
        return await _repository.AsQueryable().OrderBuilder(request, orderBy: "Id").ToPagedListAsync<Tenant, TenantItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取租户列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取租户列表")]
    public virtual async Task<IEnumerable<TenantItemResponse>> GetListAsync([FromQuery] ListTenantRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every tenant, latest ModifyTime first.
        return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<TenantItemResponse>().ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取租户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取单条租户对象实例"), ApiDescriptionSettings(Name = "Get"), HttpGet]
    public virtual Task<TenantResponse> GetAsync([FromQuery] KeyTenantRequest request, CancellationToken cancellationToken = default)
    {
        // A null request fails with D0001 before querying.
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // The FirstAsync task is handed back without awaiting.
        return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<TenantResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置租户
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置租户"), ApiDescriptionSettings(Name = "Set"), HttpPost]
    public virtual async Task<bool> SetAsync(SetTenantRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        var rs = false;

        // 如果指定了名称，找到对应的 ID
        if (request.Id == 0 && request.Name.HasVal())
        {
            // The name acts as a natural key. With Id 0 and a name given, an existing tenant of
            // that name is updated, where AddAsync would reject it with D0009.
            request.Id = await _repository.AsQueryable().Where(x => x.Name == request.Name).Select(x => x.Id).FirstAsync(cancellationToken);
        }

        // Even a supplied Id is confirmed to exist; otherwise the request is treated as a new
        // tenant.
        if (request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
        {
            rs = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is returned to the caller.
            rs = (await AddAsync(request, cancellationToken)).Item1;
        }

        return rs;
    }

    #region 第三方系统同步数据
    /// <summary>
    /// 第三方系统同步数据(结果队列投递)
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步租户"), NonAction]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetTenantRequest> request, CancellationToken cancellationToken = default)
    {
        // Defaults to failure, which stands when IsDeleted has BusinessId 0 or when Data is
        // absent.
        var result = SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
        // 是否云端触发删除
        if (request.IsDeleted && request.BusinessId > 0)
        {
            // DeleteAsync throws D0006 for an unknown BusinessId, so that case ends SyncAsync with
            // an exception instead of a failure result.
            result = await DeleteAsync(new KeyTenantRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
        }
        else if (request.Data.HasVal())
        {
            if (request.BusinessId > 0)
            {
                // A positive BusinessId replaces the payload's Id so the data targets that local
                // row.
                request.Data.Id = request.BusinessId;
            }

            if (request.Data.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken))
            {
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var rs = await AddAsync(request.Data, cancellationToken);
                if (rs.Item1)
                {
                    // The new tenant's Id goes into BusinessId so the published result reports it.
                    request.BusinessId = rs.Item2;
                }
                result = rs.Item1 ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
            }
        }
        // Only successful results with a non-blank ResultEventId are published. A D0009 from
        // AddAsync or UpdateAsync propagates out of this method.
        if (result != null && result.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            await MessageCenter.PublishAsync(request.ResultEventId, result, cancellationToken);
            return true;
        }
        return false;
    }
    #endregion

    #region 删除
    /// <summary>
    /// 删除
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("删除租户"), ApiDescriptionSettings(Name = "Delete"), HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyTenantRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // Loads the entity because FakeDeleteAsync works on an entity; true means at least one row
        // was affected.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!entity.HasVal())
        {
            throw Oops.Oh(ErrorCode.D0006); // 数据不存在
        }

        return await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
    }

    #endregion

    /// <summary>
    /// 添加
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<(bool, long)> AddAsync(SetTenantRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // 判断租户名否重复
        if (await _repository.IsAnyAsync(x => x.Name == request.Name, cancellationToken))
        {
            // Any existing row with the same name blocks the insert; adding "A" while a tenant
            // named "A" exists throws here.
            throw Oops.Oh(ErrorCode.D0009); // 租户名已存在
        }

        // Mapster maps the request's matching properties onto a new Tenant.
        var item = request.Adapt<Tenant>();
        var rs = false;
        if (item.HasVal())
        {
            if (item.AppKey.IsEmpty())
            {
                // A 32-hex-digit GUID without hyphens; AppSecret gets a separate one.
                item.AppKey = Guid.NewGuid().ToString("N");
            }

            if (item.AppSecret.IsEmpty())
            {
                item.AppSecret = Guid.NewGuid().ToString("N");
            }

            if (await _repository.InsertAsync(item, cancellationToken))
            {
                // Success also requires a positive Id on the entity after the insert, not just a
                // true insert flag.
                rs = item.Id > 0;
            }
        }

        // Returns (false, 0) when mapping or the insert fails.
        return new(rs, rs ? item.Id : 0);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetTenantRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // 排除自身判断租户名否重复
        if (await _repository.IsAnyAsync(x => x.Name == request.Name && x.Id != request.Id, cancellationToken))
        {
            // The row's own Id is excluded, so keeping the current name passes, while taking
            // another tenant's name throws.
            throw Oops.Oh(ErrorCode.D0009); // 租户名已存在
        }

        var entity = await _repository.GetFirstAsync(x => x.Id == request.Id);
        var rs = false;
        // A missing row returns false here instead of throwing.
        if (entity.HasVal())
        {
            // Adapt copies the request over the loaded entity; AppKey and AppSecret are
            // regenerated if left empty.
            entity = request.Adapt(entity);
            if (entity.AppKey.IsEmpty())
            {
                entity.AppKey = Guid.NewGuid().ToString("N");
            }

            if (entity.AppSecret.IsEmpty())
            {
                entity.AppSecret = Guid.NewGuid().ToString("N");
            }
            // True when at least one row changed; IgnoreColumns(true, …) keeps null properties out
            // of the UPDATE.
            rs = await _repository.AsUpdateable(entity).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken) > 0; // 按主键更新
        }

        return rs;
    }
}
