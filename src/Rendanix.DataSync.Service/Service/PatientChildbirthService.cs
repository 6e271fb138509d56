/*
 * Stores and queries patient childbirth records through a SqlSugar repository and publishes them
 * to a subscriber through MessageCenter, but only when the sync setting keyed "PatientChildbirth"
 * exists and is valid. SetAsync is the write entry point. It resolves the row id from
 * ProviderName/OutId, then hands off to UpdateAsync or AddAsync. Each of those persists the row,
 * records its hashes with ISyncItemsClient through SetSyncItemAsync, and then calls PushSyncAsync.
 * PushSyncAsync swaps foreign keys for business ids before publishing and names SetSyncResult as
 * the result event. SetSyncResultAsync stores the returned business id both locally and in the
 * sync items client. SyncUnfinishedAsync re-pushes rows whose status is not Synced.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Linq.Expressions;
using Rendanix.DataSync;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.Model;
using Microsoft.AspNetCore.Mvc;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Mapster;
using Rendanix.DataAccess.SqlSugar;
using Microsoft.Extensions.Options;
using Rendanix.Model.Request;
using SqlSugar;
using Rendanix.DataSync.Options;
using System.Threading;
using Rendanix.CAP;
using Furion.FriendlyException;
using Furion.DatabaseAccessor;


namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人分娩信息服务类
/// </summary>
[Description("病人分娩信息服务类")]
[DisplayName("病人分娩信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class PatientChildbirthService : IPatientChildbirthService
{
    /// <summary>
    /// 依赖注入服务提供器
    /// </summary>
    private readonly IServiceProvider _provider;
    /// <summary>
    /// 数据库操作客户端
    /// </summary>
    private readonly ISqlSugarRepository<PatientChildbirth> _repository;
    /// <summary>
    /// 数据同步辅助客户端接口
    /// </summary>
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// 数据同步设置
    /// </summary>
    private readonly SysncSetting _syncSetting;
    /// <summary>
    /// 数据源类型
    /// </summary>
    private readonly Type _sourceType;
    /// <summary>
    /// 目标请求类型
    /// </summary>
    private readonly Type _destinationType;
    /// <summary>
    /// 事件编号
    /// </summary>
    private readonly string _syncEventId;
    /// <summary>
    /// 批量数量
    /// </summary>
    private readonly int _batchSize;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider">依赖注入服务提供器</param>
    /// <param name="repository">数据库操作客户端</param>
    public PatientChildbirthService(
            IServiceProvider provider,
            ISqlSugarRepository<PatientChildbirth> repository,
            ISyncItemsClient syncItemsClient,
            IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientChildbirth);
        _batchSize = syncOptions.Value.BatchSize;
        // The settings entry keyed "PatientChildbirth" decides whether pushing happens at all.
        // When it is null or IsValid fails, _destinationType and _syncEventId stay null.
        // PushSyncAsync and SyncUnfinishedAsync check the same condition and return before using
        // them.
        _syncSetting = syncOptions.Value?["PatientChildbirth"];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 获取病人分娩信息分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [DisplayName("获取病人分娩信息分页列表")]
    [HttpGet, ApiDescriptionSettings(Name = "page")]
    public virtual async Task<IPagedList<PatientChildbirthItemResponse>> PageAsync([FromQuery] PagePatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        // Ordering comes from the request through OrderBuilder, and ToPagedListAsync pages the
        // query with the same request while mapping each row to the item response.
        var query = _repository.AsQueryable().OrderBuilder(request);
        return await query.ToPagedListAsync<PatientChildbirth, PatientChildbirthItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取病人分娩信息列表
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [DisplayName("获取病人分娩信息列表")]
    public virtual async Task<IEnumerable<PatientChildbirthItemResponse>> GetListAsync([FromQuery] ListPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        // Every row is returned, most recently modified first, projected straight to the item
        // response type.
        return await _repository.AsQueryable()
                       .OrderByDescending(x => x.ModifyTime)
                       .Select<PatientChildbirthItemResponse>()
                       .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条病人分娩信息对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [HttpGet, ApiDescriptionSettings(Name = "Get")]
    [DisplayName("获取单条病人分娩信息对象实例")]
    public virtual Task<PatientChildbirthResponse> GetAsync([FromQuery] KeyPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        // A null request is reported as NoEntity rather than a null reference error.
        if (request == null)
            throw Oops.Oh(ErrorCode.NoEntity);

        // The lookup is by primary key only. Other methods in this class test the result of the
        // same FirstAsync pattern with HasVal before using it.
        return _repository.AsQueryable()
            .Where(x => x.Id == request.Id)
            .Select<PatientChildbirthResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置病人分娩信息
    /// </summary>
    /// <param name="request">请求参数对象</param>
    /// <returns></returns>
    [HttpPost, ApiDescriptionSettings(Name = "Set")]
    [DisplayName("设置病人分娩信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.NoEntity);

        var result = false;
        // This turns an upsert keyed by external identity into one keyed by Id. Example: Id 0,
        // ProviderName "HIS", OutId "A1" matching row 42 sets request.Id to 42, so the update path
        // runs. If the lookup yields 0, the add path runs.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        // 查询病人分娩信息是否存在
        bool isExisted = request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        // A caller-supplied Id that is not in the table also falls through to AddAsync. AddAsync
        // then still rejects a ProviderName/OutId pair that is already taken.
        if (isExisted)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            (result, _) = await AddAsync(request, cancellationToken);
        }
        return result;
    }


    /// <summary>
    /// 设置病人分娩信息同步状态
    /// </summary>
    /// <param name="request">同步成功请求参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [HttpPost, ApiDescriptionSettings(Name = "SetSyncStatus")]
    [DisplayName("设置病人分娩信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.NoEntity);
        }
        // Enum.IsDefined rejects numeric values that are not named members of SyncStatus, for
        // example an integer cast outside the enum, with F00011.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.F00011);
        }
        // Starting at true means an Id with no matching row returns true rather than an error.
        var result = true;
        var entity = await _repository.AsQueryable()
            .FirstAsync(x => x.Id == request.Id, cancellationToken);

        if (entity.HasVal())
        {
            // ReSetValue changes only SyncStatus on the loaded entity. IgnoreColumns with its
            // first argument true skips null-valued columns in the UPDATE.
            int n = await _repository.AsUpdateable(entity)
                .ReSetValue((x) =>
                {
                    x.SyncStatus = request.SyncStatus;
                })
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken);
            // Success means at least one row was affected.
            result = n > 0;
        }

        return result;
    }

    /// <summary>
    /// 设置病人分娩信息同步结果
    /// </summary>
    /// <param name="request">同步成功请求参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [HttpPost, ApiDescriptionSettings(Name = "SetSyncResult")]
    [DisplayName("设置病人分娩信息同步结果")]
    [UnitOfWork]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.NoEntity);
        }
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.F00011);
        }
        var result = true;
        var entity = await _repository.AsQueryable()
            .FirstAsync(x => x.Id == request.Id, cancellationToken);

        if (entity.HasVal())
        {
            // This works like SetSyncStatusAsync, but also stores the subscriber's BusinessId and
            // the time it reported.
            int n = await _repository.AsUpdateable(entity)
                .ReSetValue((x) =>
                {
                    x.SyncStatus = request.SyncStatus;
                    x.BusinessId = request.BusinessId;
                    x.SyncBusinessTime = request.SyncTime;
                })
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken);
            result = n > 0;
            if (result)
            {
                // The business id is also registered in the sync items client under this table
                // name and row id. PushSyncAsync resolves related rows' business ids the same way,
                // through GetBusinessIdAsync. This call runs only when the local update succeeded.
                result = result && await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest
                {
                    TableName = nameof(TableNames.PatientChildbirth),
                    TableId = request.Id,
                    BusinessId = request.BusinessId
                }, cancellationToken);
            }
        }

        return result;
    }

    /// <summary>
    /// 同步病人分娩信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步时间，表中记录小于该时间的都属于</param>
    /// <param name="cancellationToken">取消标记</param>
    /// <returns></returns>
    [HttpPost, ApiDescriptionSettings(Name = "SyncUnfinished")]
    [DisplayName("同步病人分娩信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // Without a usable sync setting there is nothing to publish, so the call reports success
        // without touching any rows.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return true;
        }
        var result = false;
        try
        {
            // Example: dateTime 10:00 with BatchSize 100 selects up to 100 rows that are not
            // Synced and have LatestTime at or before 10:00, oldest first. A null dateTime drops
            // the time bound.
            var query = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Synced)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, OrderByType.Asc);
            // A BatchSize of zero or less means no limit, so all matching rows are loaded at once.
            if (_batchSize > 0)
            {
                query = query.Take(_batchSize);
            }
            var items = await query.ToListAsync(cancellationToken);
            foreach (var item in items)
            {
                // Records are pushed one at a time. PushSyncAsync may return without publishing
                // when a related business id is missing. Such a row keeps its status and is
                // selected again on the next run.
                await PushSyncAsync(item, cancellationToken);
            }
            result = true;

        }
        catch (Exception)
        {
            // Any failure in the query or a push, cancellation included, surfaces as this fixed
            // message. The original exception is not passed along.
            throw Oops.Oh("同步病人分娩信息未完成的任务失败");
        }
        return result;
    }

    /// <summary>
    /// 删除病人分娩信息
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [HttpDelete, ApiDescriptionSettings(Name = "Delete")]
    [DisplayName("删除病人分娩信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.NoEntity);

       // The row must exist; otherwise ExistInvalid is thrown before any delete is attempted.
       var item =  await _repository.AsQueryable()
            .FirstAsync(x => x.Id == request.Id, cancellationToken);

        if (!item.HasVal())
            throw Oops.Oh(ErrorCode.ExistInvalid);

        // Deletion goes through the repository's FakeDeleteAsync. The method reports success when
        // it affects at least one row.
        var n = await _repository.FakeDeleteAsync(item, cancellationToken);

        return n > 0;
    }

    #region Private
    /// <summary>
    /// 新增病人分娩信息
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    private async Task<(bool, long)> AddAsync(SetPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.NoEntity);

        // 判断外部数据是否已存在
        var isExisted = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken);
        // The ProviderName/OutId pair must be unused by any row, so an insert never creates a
        // second row for the same external record.
        if (isExisted)
        {
            throw Oops.Oh(ErrorCode.ExistExist);
        }

        // 将请求参数转换为对应的模型实体
        var newItem = request.Adapt<PatientChildbirth>();
        var result = false;

        // 上面部分的实体进行添加
        if (newItem.HasVal())
        {
            // Beyond InsertAsync reporting success, newItem.Id must be positive afterwards. That
            // id becomes the TableId of the sync item and the Id of the published message.
            if (await _repository.InsertAsync(newItem, cancellationToken))
            {
                result = newItem.Id > 0;
            }
            // The sync item is written before the push, so its hashes are recorded even when
            // PushSyncAsync returns early.
            if (result)
            {
                // 添加到同步项目
                await SetSyncItemAsync(newItem, cancellationToken);

                // 推送数据同步
                await PushSyncAsync(newItem, cancellationToken);
            }
        }

        // On failure the id part of the tuple is 0, never a partial id.
        return (result, result ? newItem.Id : 0);
    }



    /// <summary>
    /// 更新病人分娩信息
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetPatientChildbirthRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.NoEntity);

        // 判断外部数据是否已存在
        var isExisted = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken);
        if (isExisted)
        {
            throw Oops.Oh(ErrorCode.ExistExist);
        }

        // 将请求参数转换为对应的模型实体
        var newItem = request.Adapt<PatientChildbirth>();

        // Unchanged data returns true without any database write or push. IsChangeAsync may still
        // have refreshed the sync item's origin hash.
        if (!await IsChangeAsync(newItem, cancellationToken))
        {
            return true;
        }

        var result = false;

        // 上面部分的实体进行更新
        if (newItem.HasVal())
        {
            // Because null-valued columns are ignored, request fields that map to null leave the
            // stored values in place. Only supplied fields are overwritten.
            var n = await _repository.AsUpdateable(newItem)
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken);
            result = n > 0;

            // The same order as in AddAsync applies: the new data hash is stored first, so the
            // next IsChangeAsync compares against it, and then the row is pushed.
            if (result)
            {
                // 添加到同步项目
                await SetSyncItemAsync(newItem, cancellationToken);

                // 推送数据同步
                await PushSyncAsync(newItem, cancellationToken);
            }
        }

        return result;
    }

    /// <summary>
    /// 判断数据是否发生改变
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<bool> IsChangeAsync(PatientChildbirth item, CancellationToken cancellationToken = default)
    {
        if (item == null)
        {
            Oops.Oh(ErrorCode.NoEntity);
        }

        // The hash of the entity mapped from the request is compared with the DataMD5 last stored
        // for this ProviderName/OutId, ignoring case.
        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest
        {
            TableName = TableNames.PatientChildbirth,
            ProviderName = item.ProviderName,
            OutId = item.OutId
        }, cancellationToken);

        // 获取源数据MD5
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest
        {
            TableName = TableNames.PatientChildbirth,
            ProviderName = item.ProviderName,
            OutId = item.OutId
        }, cancellationToken);

        // 对比数据是否改变
        var isChanged = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        // Example: the data hashes match but the item's OriginMd5 is "abc" while the stored one is
        // "abd". The sync item is rewritten so the origin hash catches up, yet the method still
        // reports no change.
        if (!isChanged)
        {
            // 如果源数据或者为空或者不匹配，则需要更新源数据
            if (string.IsNullOrWhiteSpace(originMd5)
                || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                // 设置同步项目
                await SetSyncItemAsync(item, cancellationToken);
            }
        }
        // A stored hash that is missing compares unequal to any non-null new hash, so it counts as
        // a change.
        return isChanged;
    }

    /// <summary>
    /// 设置同步项目
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private Task<bool> SetSyncItemAsync(PatientChildbirth item, CancellationToken cancellationToken = default)
    {
        if (item == null)
        {
            Oops.Oh(ErrorCode.NoEntity);
        }
        // The DataMD5 written here is the value IsChangeAsync reads back as the old hash on the
        // next update of the same external record.
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest
        {
            TableName = nameof(TableNames.PatientChildbirth),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }

    /// <summary>
    /// 推送数据到订阅方
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task PushSyncAsync(PatientChildbirth item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return;
        }
        var newItem = item.Clone();
        // Foreign keys are rewritten on newItem while the lookups use item's original ids.
        // Example: BeHospitalizedId 15 is replaced by the business id registered for admission row
        // 15. A value of 0 means no relation and is left as is.
        if (newItem.BeHospitalizedId > 0)
        {
            // 设置关联病人入院信息业务号
            newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.PatientBeHospitalized,
                TableId = item.BeHospitalizedId
            }, cancellationToken);

            // 如果关联业务号丢失，则不推送数据
            if (newItem.BeHospitalizedId <= 0)
            {
                // A related row with no registered business id stops the push silently. The record
                // stays unsynced for SyncUnfinishedAsync.
                return;
            }
        }
        if (newItem.OrgId > 0)
        {
            // 设置关联机构类型业务号
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.Organization,
                TableId = item.OrgId
            }, cancellationToken);

            // 如果关联业务号丢失，则不推送数据
            if (newItem.OrgId <= 0)
            {
                // The organization reference follows the same rule: when no business id can be
                // resolved, nothing is published.
                return;
            }
        }
        // The payload is mapped from PatientChildbirth to the configured RequestType.
        // ResultEventId names this service's SetSyncResult route, where the subscriber's business
        // id and status are recorded.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>
        {
            Id = newItem.Id,
            TableName = nameof(PatientChildbirth),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.PatientChildbirth:SetSyncResult",
            Data = newItem.Adapt(_sourceType, _destinationType)
        }, cancellationToken);
    }
    #endregion
}
