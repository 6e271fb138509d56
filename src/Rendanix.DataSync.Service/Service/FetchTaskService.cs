/*
 * Provides listing, lookup, upsert, soft delete and sync handling for fetch tasks, where one task
 * can have triggers tied to tenant platforms. The read methods build SqlSugar queries that join
 * tasks with their triggers and project the rows into response objects. SetAsync and SyncAsync
 * each decide between update and insert by checking whether the target id already exists, then
 * hand off to the private AddAsync or UpdateAsync. Both of those throw when another task already
 * uses the same adapter assembly and type pair. DeleteAsync marks the row as deleted instead of
 * removing it, and SyncAsync publishes its result through MessageCenter only when the sync
 * succeeded and the request names a result event.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Rendanix.CAP;
using Rendanix.DataAccess;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using DotNetCore.CAP;
using Furion;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 抓取任务服务类
/// </summary>
[Description("抓取任务服务类")]
[DisplayName("抓取任务服务类")]
[ApiDescriptionSettings("DataSyncTask", Module = "dataTask", Order = 903)]
public class FetchTaskService : IDynamicApiController, IFetchTaskService
{
    /// <summary>
    /// Used only in GetTasksAsync, to resolve the FetchTaskTrigger repository at call time.
    /// </summary>
    private readonly IServiceProvider _provider;

    /// <summary>
    /// Repository for FetchTask rows; every insert, update and delete in this class goes through
    /// it.
    /// </summary>
    private readonly ISqlSugarRepository<FetchTask> _repository;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    public FetchTaskService(IServiceProvider provider,
        ISqlSugarRepository<FetchTask> repository)
    {
        _provider = provider;
        _repository = repository;
    }

    /// <summary>
    /// 获取抓取任务分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取抓取任务分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpGet]
    public virtual Task<IPagedList<FetchTaskItemResponse>> PageAsync(
        [FromQuery] PageFetchTaskRequest request,
        CancellationToken cancellationToken = default
    )
    {
        // The left join keeps tasks that have no trigger, with empty trigger columns, and Id
        // carries the trigger id while TaskId carries the task id. The tenant-platform filter
        // applies only when the id is above zero; when it applies, it tests a column of the joined
        // trigger, so tasks with no matching trigger drop out.
        return _repository.AsQueryable()
            .LeftJoin<FetchTaskTrigger>((ft, ftt) => ft.Id == ftt.TaskId)
            .WhereIF(request.TenantPlatformId > 0,
                (ft, ftt) => ftt.TenantPlatformId == request.TenantPlatformId)
            .OrderByDescending(ft => ft.AdapterTypeName)
            .Select((ft, ftt) => new FetchTaskItemResponse
            {
                Id = ftt.Id,
                AdapterAssemblyName = ft.AdapterAssemblyName,
                AdapterTypeName = ft.AdapterTypeName,
                Description = ft.Description,
                TaskId = ft.Id,
                CronExpression = ftt.CronExpression,
                CronStringFormat = ftt.CronStringFormat,
                TimeOffset = ftt.TimeOffset,
                Disabled = ftt.Disabled,
                CreateTime = ftt.CreateTime,
                ModifyTime = ftt.ModifyTime,
                IsDeleted = ftt.IsDeleted
            })
            .ToPagedListAsync(request, cancellationToken);
    }

    /// <summary>
    /// 获取抓取任务列表
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "tasks")]
    [HttpGet]
    [DisplayName("获取抓取任务列表")]
    public virtual async Task<IEnumerable<FetchTaskItem>> GetTasksAsync(CancellationToken cancellationToken = default)
    {
        // Starts from triggers, so each row stands for one enabled trigger. The WHERE tests
        // columns of every left-joined table, so a trigger whose task, tenant platform, tenant or
        // platform is missing, disabled or deleted is excluded. Credentials from the tenant
        // platform win, and the tenant's own AppKey and AppSecret are used only when those are
        // null. AdapterTypeName is joined as "Type,Assembly", for example
        // "Acme.Fetcher,Acme.Adapters", the form a type name takes when it carries its assembly.
        // Rows are sorted by tenant platform and then by task.
        return await _provider.GetRequiredService<ISqlSugarRepository<FetchTaskTrigger>>()
            .AsQueryable()
            .LeftJoin<FetchTask>((ftt, ft) => ftt.TaskId == ft.Id)
            .LeftJoin<TenantPlatform>((ftt, ft, tp) => ftt.TenantPlatformId == tp.Id)
            .LeftJoin<Tenant>((ftt, ft, tp, t) => tp.TenantId == t.Id)
            .LeftJoin<Platform>((ftt, ft, tp, t, p) => tp.PlatformId == p.Id)
            .Where((ftt, ft, tp, t, p) =>
                ftt.IsDeleted == false && ftt.Disabled == false && ft.IsDeleted == false &&
                tp.Disabled == false && tp.IsDeleted == false &&
                t.Disabled == false && t.IsDeleted == false && p.IsDeleted == false)
            .OrderBy((ftt, ft, tp, t, p) => new { ftt.TenantPlatformId, ftt.TaskId })
            .Select((ftt, ft, tp, t, p) => new FetchTaskItem
            {
                Id = ftt.Id,
                TenantId = t.Id,
                ProviderName = p.ProviderName,
                HostUrl = p.HostUrl,
                AppKey = tp.AppKey ?? t.AppKey,
                AppSecret = tp.AppSecret ?? t.AppSecret,
                AdapterTypeName = $"{ft.AdapterTypeName},{ft.AdapterAssemblyName}",
                CronExpression = ftt.CronExpression,
                CronStringFormat = ftt.CronStringFormat,
                TimeOffset = ftt.TimeOffset,
                Description = ft.Description
            })
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取抓取任务列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取抓取任务列表")]
    public virtual async Task<IEnumerable<FetchTaskItemResponse>> GetListAsync(
        [FromQuery] ListFetchTaskRequest request,
        CancellationToken cancellationToken = default
    )
    {
        // Same join, filter, sort and projection as PageAsync, but it returns every matching row
        // without paging.
        return await _repository.AsQueryable()
            .LeftJoin<FetchTaskTrigger>((ft, ftt) => ft.Id == ftt.TaskId)
            .WhereIF(request.TenantPlatformId > 0,
                (ft, ftt) => ftt.TenantPlatformId == request.TenantPlatformId)
            .OrderByDescending(ft => ft.AdapterTypeName)
            .Select((ft, ftt) => new FetchTaskItemResponse
            {
                Id = ftt.Id,
                AdapterAssemblyName = ft.AdapterAssemblyName,
                AdapterTypeName = ft.AdapterTypeName,
                Description = ft.Description,
                TaskId = ft.Id,
                CronExpression = ftt.CronExpression,
                CronStringFormat = ftt.CronStringFormat,
                TimeOffset = ftt.TimeOffset,
                Disabled = ftt.Disabled,
                CreateTime = ftt.CreateTime,
                ModifyTime = ftt.ModifyTime,
                IsDeleted = ftt.IsDeleted
            })
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条抓取任务对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条抓取任务对象实例")]
    public virtual Task<FetchTaskResponse> GetAsync(
        [FromQuery] KeyFetchTaskRequest request,
        CancellationToken cancellationToken = default
    )
    {
        // A null request is rejected with the Params error before any query runs.
        if (request is null) throw Oops.Oh(ErrorCode.Params);
        // The response is filled from FetchTask columns whose names match its properties, taking
        // the first row with the requested id.
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<FetchTaskResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置抓取任务")]
    public virtual async Task<bool> SetAsync(
        SetFetchTaskRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.Params);

        // With no id but a full adapter pair, the existing task for that pair is looked up, so Set
        // works as an upsert keyed on the adapter. If the lookup gives 0, the insert path follows
        // below.
        if (request.Id == 0 && request.AdapterAssemblyName.HasVal() && request.AdapterTypeName.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.AdapterAssemblyName == request.AdapterAssemblyName &&
                            x.AdapterTypeName == request.AdapterTypeName)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        // The Id > 0 test skips the database check for new records.
        var exist = request.Id > 0 &&
                    await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        if (exist)
        {
            return await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // The new id is dropped here; only SyncAsync needs it.
            var (success, _) = await AddAsync(request, cancellationToken);
            return success;
        }
    }

    /// <summary>
    /// 同步抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [NonAction]
    [DisplayName("同步抓取任务")]
    public virtual async Task<bool> SyncAsync(SyncRequest<SetFetchTaskRequest> request,
        CancellationToken cancellationToken = default)
    {
        // Starts as a failure, so a request that is not a delete with a positive BusinessId and
        // carries no Data stays failed and nothing is published.
        var result = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

        //先判断是否为删除动作
        if (request.IsDeleted && request.BusinessId > 0)
        {
            // BusinessId is taken as the FetchTask id. DeleteAsync throws when that row is
            // missing, so the exception reaches the caller instead of a Fail result.
            var isSuccess = await DeleteAsync(new() { Id = request.BusinessId }, cancellationToken);
            result = isSuccess
                ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
        }
        else if (request.Data.HasVal())
        {
            //判断是否为新增还是修改
            if (request.BusinessId > 0) request.Data!.Id = request.BusinessId;

            // Runs after any BusinessId override above, so a known business id sends the request
            // to the update path when that row exists.
            var exist = request.Data!.Id > 0 &&
                        await _repository.IsAnyAsync(x => x.Id == request.Data!.Id, cancellationToken);
            if (exist)
            {
                var isSuccess = await UpdateAsync(request.Data!, cancellationToken);
                result = isSuccess
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else
            {
                var (isSuccess, id) = await AddAsync(request.Data!, cancellationToken);
                // The new row id is written back to BusinessId so that the success result reports
                // the record that was created.
                if (isSuccess) request.BusinessId = id;
                result = isSuccess
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
        }

        //发送同步结果到本系统订阅方
        if (result?.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.ResultEventId))
        {
            // Only successful results are published. The method returns true only when it
            // publishes, so a successful sync without ResultEventId still returns false.
            await MessageCenter.PublishAsync(request.ResultEventId, result, cancellationToken);
            return true;
        }

        return false;
    }

    /// <summary>
    /// 删除抓取任务
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除抓取任务")]
    public virtual async Task<bool> DeleteAsync(
        [FromQuery] KeyFetchTaskRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.Params);

        // Loading the entity first means a missing id raises DataIsLost instead of returning
        // false.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!entity.HasVal()) throw Oops.Oh(ErrorCode.DataIsLost);

        // Soft delete; success means at least one row was affected.
        var result = await _repository.FakeDeleteAsync(entity, cancellationToken);
        return result > 0;
    }

    /// <summary>
    /// Returns whether the insert worked and the new id, or 0 when it did not.
    /// </summary>
    private async Task<(bool success, long id)> AddAsync(SetFetchTaskRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.Params);

        // 判断是否已存在
        var isExists = await _repository.IsAnyAsync(
            x => x.AdapterAssemblyName == request.AdapterAssemblyName
                 && x.AdapterTypeName == request.AdapterTypeName
            , cancellationToken);

        // Any existing row with the same assembly and type pair, which may include soft-deleted
        // ones, makes the insert fail with the Database error.
        if (isExists) throw Oops.Oh(ErrorCode.Database);

        // Mapster copies the request's matching properties onto a new entity.
        var item = request.Adapt<FetchTask>();

        var result = false;

        if (item.HasVal())
        {
            if (await _repository.InsertAsync(item, cancellationToken))
            {
                // Success also requires the insert to have filled in a positive Id on the entity.
                result = item.Id > 0;
            }
        }

        return (result, result ? item.Id : 0);
    }

    /// <summary>
    /// Returns true when the update changed at least one row.
    /// </summary>
    private async Task<bool> UpdateAsync(SetFetchTaskRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null) throw Oops.Oh(ErrorCode.Params);

        // 判断是否已存在
        var isExists = await _repository.IsAnyAsync(
            x => x.AdapterAssemblyName == request.AdapterAssemblyName
                 && x.AdapterTypeName == request.AdapterTypeName
                 && x.Id != request.Id
            , cancellationToken);

        if (isExists) throw Oops.Oh(ErrorCode.Database);

        var item = request.Adapt<FetchTask>();
        var result = false;

        if (item.HasVal())
        {
            // IgnoreColumns(true) leaves out properties that are null, so fields the request omits
            // keep their stored values and the rest are written by primary key.
            var update = _repository.AsUpdateable(item)
                .IgnoreColumns(true);

            result = await update.ExecuteCommandAsync(cancellationToken) > 0;
        }

        return result;
    }
}
