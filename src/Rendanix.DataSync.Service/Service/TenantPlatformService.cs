/*
 * Serves tenant-platform relation records through one SqlSugar repository: paging, listing, single
 * fetch, upsert, enable/disable, delete, and a non-action sync entry for third-party data.
 * SetAsync and SyncAsync both choose between the private UpdateAsync and AddAsync by first
 * checking whether the target Id exists. Both helpers fill an empty AppKey or AppSecret with a
 * fresh GUID string before writing. SyncAsync wraps the outcome in a SyncResult and publishes it
 * through MessageCenter only when it succeeded and a result event id is given.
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
/// 租户平台关系服务类
/// </summary>
[Description("租户平台关系服务类"), DisplayName("租户平台关系服务类")]
[ApiDescriptionSettings(new string[] { "DataSyncTask" }, Module = "dataTask", Order = 902)]
public class TenantPlatformService : ITenantPlatformService
{
    /// <summary>
    /// _provider
    /// </summary>
    private readonly IServiceProvider _provider;

    /// <summary>
    /// _repository
    /// </summary>
    private readonly ISqlSugarRepository<TenantPlatform> _repository;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public TenantPlatformService(IServiceProvider provider, ISqlSugarRepository<TenantPlatform> repository)
    {
        _provider = provider;
        _repository = repository;
    }
    /// <summary>
    /// 获取租户平台分页关系列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取租户平台关系分页列表"), ApiDescriptionSettings(Name = "page"), HttpGet]
    public virtual async Task<IPagedList<TenantPlatformItemResponse>> PageAsync([FromQuery] PageTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        
        // OrderBuilder takes its ordering from the request, with "Id" passed as orderBy.
        // ToPagedListAsync then pages with the same request and maps each TenantPlatform row to
        // TenantPlatformItemResponse.
        return await _repository.AsQueryable().OrderBuilder(request,orderBy: "Id").ToPagedListAsync<TenantPlatform, TenantPlatformItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取租户平台列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取租户平台关系列表")]
    public virtual async Task<IEnumerable<TenantPlatformItemResponse>> GetListAsync([FromQuery] ListTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        // Returns all rows, most recently modified first, projected to TenantPlatformItemResponse.
        return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<TenantPlatformItemResponse>().ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取租户平台
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取单条租户平台关系对象实例"), ApiDescriptionSettings(Name = "Get"), HttpGet]
    public virtual Task<TenantPlatformResponse> GetAsync([FromQuery] KeyTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        // A null request is rejected with D0001 before any query runs, the same guard used by
        // SetAsync, SetStatusAsync and DeleteAsync.
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // The FirstAsync task is returned directly without awaiting, which is why this method is
        // not async.
        return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<TenantPlatformResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置租户平台
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置租户平台关系"), ApiDescriptionSettings(Name = "Set"), HttpPost]
    public virtual async Task<bool> SetAsync(SetTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        var rs = false;

        // 如果指定了租户、平台、应用 KEY，找到对应的 ID
        if (request.Id == 0 && request.TenantId.HasVal() && request.PlatformId.HasVal() && request.AppKey.HasVal())
        {
            // Resolves the Id from the tenant/platform/AppKey triple, so a caller without an Id
            // updates the matching row instead of inserting a second one. For example, Id 0 with
            // TenantId 5, PlatformId 2 and an AppKey picks up that row's Id. With no match, Id
            // stays 0 and the request goes to AddAsync.
            request.Id = await _repository.AsQueryable().Where(x => x.TenantId == request.TenantId && x.PlatformId == request.PlatformId && x.AppKey == request.AppKey).Select(x => x.Id).FirstAsync(cancellationToken);
        }

        // Existence is checked even for a caller-supplied Id, so an Id that points at no row is
        // added rather than sent to UpdateAsync, which would throw D0006.
        if (request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
        {
            rs = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is kept; AddAsync has already written the new Id back into
            // request.Id.
            rs = (await AddAsync(request, cancellationToken)).Item1;
        }

        return rs;
    }

    /// <summary>
    /// 设置租户平台启/禁用状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置租户平台启/禁用状态"), ApiDescriptionSettings(Name = "SetStatus"), HttpPost]
    public virtual async Task<bool> SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // Enum.IsDefined rejects an integer cast to BaseStatus that has no named member, raising
        // D3000.
        if (!Enum.IsDefined(typeof(BaseStatus), request.Status))
        {
            throw Oops.Oh(ErrorCode.D3000); // 指定启禁用状态无效
        }

        // Starts as true, so an Id with no matching row reports success without writing anything.
        var rs = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Disabled is a bool, so every defined status other than Disabled becomes Disabled =
            // false.
            var disabled = (request.Status == BaseStatus.Disabled);
            // ReSetValue changes only Disabled on the loaded entity. IgnoreColumns(true, …) leaves
            // null-valued properties out of the UPDATE, and the result is true only if a row
            // actually changed.
            rs = await _repository.AsUpdateable(entity).ReSetValue(x =>
            {
                x.Disabled = disabled;
            }).IgnoreColumns(true, false, false).ExecuteCommandHasChangeAsync(cancellationToken); // 按主键更新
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
    [DisplayName("同步租户平台关系"), NonAction]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetTenantPlatformRequest> request, CancellationToken cancellationToken = default)
    {
        // Starts as a failure, which stands when neither branch runs, e.g. IsDeleted with
        // BusinessId 0, or no Data.
        var result = SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
        // 是否云端触发删除
        if (request.IsDeleted && request.BusinessId> 0)
        {
            // BusinessId is used as the local row Id. DeleteAsync throws D0006 when that row is
            // absent, and the exception leaves SyncAsync before anything is published.
            result = await DeleteAsync(new KeyTenantPlatformRequest { Id = request.BusinessId }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
        }
        else if (request.Data.HasVal())
        {
            if (request.BusinessId > 0)
            {
                // A positive BusinessId overrides the Id carried in the payload, so the incoming
                // data is matched to that row.
                request.Data.Id = request.BusinessId;
            }

            if (request.Data.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken))
            {
                result = await UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
            }
            else
            {
                var rs = await AddAsync(request.Data, cancellationToken);
                if (rs.Item1)
                {
                    // The inserted row's Id is stored in BusinessId so the published SyncResult
                    // carries it; an insert that gets Id 42 publishes BusinessId 42.
                    request.BusinessId = rs.Item2;
                }
                result = rs.Item1 ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName,request.Id,request.BusinessId);
            }
        }
        // Failures are never published. The method returns true only after a successful result has
        // been sent under ResultEventId.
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
    [DisplayName("删除租户平台关系"), ApiDescriptionSettings(Name = "Delete"), HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.D0001);
        }

        // The full entity is loaded because FakeDeleteAsync takes an entity, not an Id. Success
        // means at least one affected row.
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
    private async Task<(bool, long)> AddAsync(SetTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        var rs = false;
        // Mapster copies matching properties from the request into a new TenantPlatform.
        var item = request.Adapt<TenantPlatform>();
        if (item.HasVal())
        {
            if (item.AppKey.IsEmpty())
            {
                // Format "N" gives 32 hex digits with no hyphens; AppSecret below gets its own
                // separate GUID.
                item.AppKey = Guid.NewGuid().ToString("N");
            }

            if (item.AppSecret.IsEmpty())
            {
                item.AppSecret = Guid.NewGuid().ToString("N");
            }
            rs = await _repository.InsertAsync(item, cancellationToken);
            if(rs)
            {
                // The Id on item after the insert is copied back so callers of SetAsync can read
                // it from request.Id.
                request.Id = item.Id;
            }
        }

        // Returns (false, 0) when mapping yields nothing or the insert fails.
        return new(rs, rs ? item.Id : 0);
    }

    /// <summary>
    /// 更新
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetTenantPlatformRequest request, CancellationToken cancellationToken = default)
    {
        // Callers check existence first, so this throw only happens if the row disappears between
        // that check and this read.
        var entity = await _repository.GetFirstAsync(x => x.Id == request.Id);

        if (!entity.HasVal())
        {
            throw Oops.Oh(ErrorCode.D0006); // 数据不存在
        }

        // Adapt overlays the request onto the loaded entity. An AppKey or AppSecret left empty
        // after mapping is regenerated below.
        entity = request.Adapt(entity);
        if (entity.AppKey.IsEmpty())
        {
            entity.AppKey = Guid.NewGuid().ToString("N");
        }

        if (entity.AppSecret.IsEmpty())
        {
            entity.AppSecret = Guid.NewGuid().ToString("N");
        }
        // True when at least one row is affected; null properties are skipped by
        // IgnoreColumns(true, …).
        return await _repository.AsUpdateable(entity).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken) > 0; // 按主键更新
    }
}
