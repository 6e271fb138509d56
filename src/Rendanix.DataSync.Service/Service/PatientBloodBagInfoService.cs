/*
 * Exposes patient blood bag placement records as HTTP API actions: paged, full and single reads,
 * an upsert, single-field setters, a sync-result callback, a backlog re-push and a delete. The
 * upsert is keyed either by Id or by the ProviderName plus OutId pair. After each insert or real
 * change, the record's MD5 fingerprint is stored through the sync items client and a sync message
 * is published to the message center. The sync setting is read once from options in the
 * constructor and shared by every path that publishes. When that setting is missing or invalid,
 * publishing is skipped and the backlog call reports success without doing anything.
 */
#region

using System.ComponentModel;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using Furion.DatabaseAccessor;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System.Reflection;
using Rendanix.DataAccess;
using Furion.FriendlyException;

#endregion

namespace Rendanix.DataSync.Service;

/// <summary>
/// Public virtual methods become dynamic API actions grouped under the DataSync app and module.
/// Order sorts this group among the other groups.
/// </summary>
[ApiDescriptionSettings(DataSyncConst.AppId, Module = DataSyncConst.Module, Order = 920)]
[Description("病人血袋排台信息服务类")]
[DisplayName("病人血袋排台信息服务类")]
public class PatientBloodBagInfoService : IPatientBloodBagInfoService
{
    /// <summary>
    ///     构造函数注入
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    /// <param name="syncItemsClient"></param>
    /// <param name="syncOptions"></param>
    public PatientBloodBagInfoService(IServiceProvider provider,
        ISqlSugarRepository<PatientBloodBagInfo> repository,
        ISyncItemsClient syncItemsClient, IOptions<SyncSettingsOptions> syncOptions)
    {
        this._provider = provider;

        this._syncItemsClient = syncItemsClient;
        // This fixed entity type is the source side of the Adapt call in PushSyncAsync.
        _sourceType = typeof(PatientBloodBagInfo);
        // A zero or negative batch size means SyncUnfinishedAsync loads every pending row instead
        // of a limited batch.
        this._batchSize = syncOptions.Value.BatchSize;
        // Settings are looked up by entity name, and the result can be null.
        _syncSetting = syncOptions.Value?["PatientBloodBagInfo"];
        // Destination type and event id are filled only from a valid setting. Both PushSyncAsync
        // and SyncUnfinishedAsync repeat this same check before use, so they never publish with
        // these fields unset.
        if (_syncSetting is not null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }

        this._repository = repository;
    }

    /// <summary>
    ///     获取病人血袋排台信息分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "page")]
    [DisplayName("获取病人血袋排台信息分页列表")]
    [HttpGet]
    public virtual async Task<IPagedList<PatientBloodBagInfoItemResponse>> PageAsync(
        [FromQuery] PagePatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
    {
        // Paging values come from the request, and Id is the fallback sort column passed to
        // OrderBuilder.
        return await _repository.AsQueryable()
            .OrderBuilder(request, orderColumn: nameof(PatientBloodBagInfo.Id))
            .ToPagedListAsync<PatientBloodBagInfo, PatientBloodBagInfoItemResponse>(request, cancellationToken);
    }

    /// <summary>
    ///     获取病人血袋排台信息列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取病人血袋排台信息列表")]
    public virtual async Task<IEnumerable<PatientBloodBagInfoItemResponse>> GetListAsync(
        [FromQuery] ListPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
    {
        // Returns all rows, most recently modified first, projected straight to the item response
        // shape.
        return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<PatientBloodBagInfoItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    ///     获取单条病人血袋排台信息对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [DisplayName("获取单条病人血袋排台信息对象实例")]
    [HttpGet]
    public virtual Task<PatientBloodBagInfoResponse> GetAsync([FromQuery] KeyPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        // Projects directly to the response type in the query, so no entity is materialised first.
        return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<PatientBloodBagInfoResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    ///     设置病人血袋排台信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "Set")]
    [DisplayName("设置病人血袋排台信息")]
    [HttpPost]
    public virtual async Task<bool> SetAsync(SetPatientBloodBagInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        var result = false;

        // With no Id but both external keys present, the Id of the existing row with that
        // ProviderName and OutId is used. For example, Id 0 with a provider and OutId that match
        // row 42 sets Id to 42, and the request then takes the update path.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        // Only a positive Id that exists in the table is updated. Id 0, or a positive Id with no
        // matching row, goes to AddAsync instead.
        if (request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag of the (success, newId) tuple is returned to the caller.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }


    /// <summary>
    ///     设置病人血袋排台信息状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetSyncStatus")]
    [DisplayName("设置病人血袋排台信息同步状态")]
    [HttpPost]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        // Rejects numeric values that are not named SyncStatus members, such as an arbitrary cast
        // integer, with vr_47.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.vr_47);
        }

        // Starts as true, so an Id with no matching row reports success without writing anything.
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Loads the row, changes only SyncStatus in memory, then writes the entity back.
            // IgnoreColumns(true) leaves null-valued properties out of the update. Success means
            // at least one affected row.
            var rows = await _repository.AsUpdateable(item).ReSetValue(x => { x.SyncStatus = request.SyncStatus; })
                .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }

        return result;
    }


    /// <summary>
    ///     设置血液种类
    /// </summary>
    /// <param name="request">病人血袋排台信息血液种类请求实体</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetBloodKind")]
    [DisplayName("设置病人血袋排台信息血液种类")]
    [HttpPost]
    public virtual async Task<bool> SetBloodKindAsync(SetBloodKindRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }


        // Same load, modify and write-back pattern as SetSyncStatusAsync, here for BloodKind. A
        // missing row likewise returns true.
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            var rows = await _repository.AsUpdateable(item).ReSetValue(x => { x.BloodKind = request.BloodKind; })
                .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }

        return result;
    }


    /// <summary>
    ///     设置病人血袋排台信息血型
    /// </summary>
    /// <param name="request">病人血袋排台信息血型请求实体</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetBloodType")]
    [DisplayName("设置病人血袋排台信息血型")]
    [HttpPost]
    public virtual async Task<bool> SetBloodTypeAsync(SetBloodTypeRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }


        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Only BloodType is changed on the loaded entity before it is written back with null
            // columns skipped.
            var rows = await _repository.AsUpdateable(item).ReSetValue(x => { x.BloodType = request.BloodType; })
                .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }

        return result;
    }


    /// <summary>
    ///     设置输血途径
    /// </summary>
    /// <param name="request">病人血袋排台信息输血途径请求实体</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetBloodWay")]
    [DisplayName("设置病人血袋排台信息输血途径")]
    [HttpPost]
    public virtual async Task<bool> SetBloodWayAsync(SetBloodWayRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }


        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Only BloodWay is changed on the loaded entity before it is written back with null
            // columns skipped.
            var rows = await _repository.AsUpdateable(item).ReSetValue(x => { x.BloodWay = request.BloodWay; })
                .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }

        return result;
    }


    /// <summary>
    ///     设置病人血袋排台信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult")]
    [DisplayName("设置病人血袋排台信息同步结果")]
    [HttpPost]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        // Same enum membership check as SetSyncStatusAsync, so an undefined status is never
        // stored.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.vr_47);
        }

        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Status, BusinessId and sync time are written together in one update of the loaded
            // row.
            var rows = await _repository.AsUpdateable(item).ReSetValue(x =>
                {
                    x.SyncStatus = request.SyncStatus;
                    x.BusinessId = request.BusinessId;
                    x.SyncBusinessTime = request.SyncTime;
                })
                .IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
            if (result)
            {
                // Runs only after the local row changed. It registers the BusinessId with the sync
                // items client under this table name and Id, the kind of mapping PushSyncAsync
                // looks up for related tables. The &= turns the overall result false if that
                // registration fails.
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest
                {
                    TableName = nameof(PatientBloodBagInfo),
                    TableId = request.Id,
                    BusinessId = request.BusinessId
                }, cancellationToken);
            }
        }

        return result;
    }

    /// <summary>
    ///     同步病人血袋排台信息未完成的任务
    /// </summary>
    /// <param name="dateTime"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SyncUnfinished")]
    [DisplayName("同步病人血袋排台信息未完成的任务")]
    [HttpPost]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime,
        CancellationToken cancellationToken = default)
    {
        // Without a usable sync setting there is nothing to push, so the call reports success.
        if (_syncSetting is null || !_syncSetting.IsValid())
        {
            return true;
        }

        var result = false;
        try
        {
            // Selects rows whose status is anything but Success. When dateTime is given, only rows
            // with LatestTime at or before it are included. Rows are ordered by oldest LatestTime
            // first, so the backlog drains in time order.
            var query = _repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.Success)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime).OrderBy(u => u.LatestTime);
            // For example, a BatchSize of 100 pushes at most the 100 oldest pending rows per call.
            if (_batchSize > 0)
            {
                query = query.Take(_batchSize);
            }

            var list = await query.ToListAsync(cancellationToken);

            // Pushes run one at a time. A row that PushSyncAsync skips because a reference has no
            // business id yet keeps its status and is picked up again on a later call.
            foreach (var item in list)
            {
                await PushSyncAsync(item, cancellationToken);
            }

            result = true;
        }
        catch (Exception e)
        {
            // Any failure while querying or pushing surfaces to the caller as this single friendly
            // message.
            throw Oops.Oh("同步病人血袋排台信息未完成的任务失败");
        }

        return result;
    }

    /// <summary>
    ///     删除病人血袋排台信息
    /// </summary>
    /// <param name="request">请求对象</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Delete")]
    [DisplayName("删除病人血袋排台信息")]
    [HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientBloodBagInfoRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // An Id with no row is an error (vr_5) here, unlike the setters, which return true.
        if (!item.HasVal())
        {
            throw Oops.Oh(ErrorCode.vr_5);
        }

        // Reports success when the repository call affects at least one row.
        return await _repository.FakeDeleteAsync(item, cancellationToken) > 0;
    }

    /// <summary>
    ///     添加
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<(bool, long)> AddAsync(SetPatientBloodBagInfoRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        // Refuses a second row with the same ProviderName and OutId (vr_9), which keeps that pair
        // unique on insert.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId,
                cancellationToken))
        {
            throw Oops.Oh(ErrorCode.vr_9);
        }

        // Mapster copies the request fields onto a new entity.
        var item = request.Adapt<PatientBloodBagInfo>();

        var result = false;
        if (item.HasVal())
        {
            // Success needs both a true insert result and a positive Id on the entity afterwards.
            if (await _repository.InsertAsync(item, cancellationToken))
            {
                result = item.Id > 0;
            }

            if (result)
            {
                // The sync record is written first, with the new Id and current MD5, and then the
                // record is published. The fingerprint is therefore stored even if publishing
                // bails out.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }

        // Returns the new Id only on success, otherwise (false, 0).
        return (result, result ? item.Id : 0);
    }

    /// <summary>
    ///     更新
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetPatientBloodBagInfoRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request is null)
        {
            throw Oops.Oh(ErrorCode.vr_0);
        }

        // Same uniqueness rule as AddAsync, but the row being updated is excluded so that it does
        // not match itself.
        if (await _repository.IsAnyAsync(
                x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id,
                cancellationToken))
        {
            throw Oops.Oh(ErrorCode.vr_9);
        }

        var item = request.Adapt<PatientBloodBagInfo>();

        // Content identical to the stored fingerprint ends here as success, with no database write
        // and no publish.
        if (!await IsChangeAsync(item, cancellationToken))
        {
            return true;
        }

        var result = false;
        if (item.HasVal())
        {
            // Writes the whole mapped entity and skips only null-valued properties. Fields absent
            // from the request keep their stored values only when they map to null.
            var rows = await _repository.AsUpdateable(item).IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
            if (result)
            {
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }

        return result;
    }


    /// <summary>
    ///     判断是否更新
    /// </summary>
    /// <returns></returns>
    private async Task<bool> IsChangeAsync(PatientBloodBagInfo item, CancellationToken cancellationToken = default)
    {
        if (item == null)
        {
            Oops.Oh(ErrorCode.vr_0);
        }

        // Compares the new entity's MD5 with the DataMD5 held by the sync items client. That value
        // is looked up by table name plus ProviderName and OutId, not by Id.
        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest
        {
            TableName = nameof(PatientBloodBagInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId
        }, cancellationToken);
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest
        {
            TableName = nameof(PatientBloodBagInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId
        }, cancellationToken);

        // Uses a case-insensitive comparison, so hex digests differing only in letter case count
        // as unchanged.
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        if (!result)
        {
            // When the data is unchanged but the stored origin hash is blank or differs from the
            // item's OriginMd5, only the sync record is refreshed. For example, identical data
            // with an empty stored origin hash triggers SetSyncItemAsync but no row update and no
            // publish.
            if (string.IsNullOrWhiteSpace(originMd5) ||
                !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }


    /// <summary>
    ///     设置同步记录
    /// </summary>
    private Task<bool> SetSyncItemAsync(PatientBloodBagInfo item, CancellationToken cancellationToken = default)
    {
        if (item is null)
        {
            Oops.Oh(ErrorCode.vr_0);
        }

        //更新同步记录表
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest
        {
            TableName = nameof(PatientBloodBagInfo),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }

    /// <summary>
    ///     推送数据包
    /// </summary>
    private async Task PushSyncAsync(PatientBloodBagInfo item, CancellationToken cancellationToken = default)
    {
        // Same guard as SyncUnfinishedAsync. Without a valid setting there is no event id or
        // destination type to publish with.
        if (_syncSetting is null || !_syncSetting.IsValid())
        {
            return;
        }

        // Works on a copy so that reference ids can be swapped for business ids without altering
        // the entity the caller still holds.
        var newItem = item.Clone();
        // A non-zero local advice id is replaced by the business id mapped for it. If the mapping
        // is zero or less, the referenced advice is not yet synced and the push is dropped
        // silently. For example, AdviceId 15 mapping to 0 publishes nothing, and the row stays
        // pending for SyncUnfinishedAsync.
        if (newItem.AdviceId > 0)
        {
            newItem.AdviceId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.DoctorAdvice,
                TableId = item.AdviceId
            }, cancellationToken);
            if (newItem.AdviceId <= 0)
            {
                return;
            }
        }

        // Same substitution-or-abandon rule for the hospitalization reference.
        if (newItem.BeHospitalizedId > 0)
        {
            newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.PatientBeHospitalized,
                TableId = item.BeHospitalizedId
            }, cancellationToken);
            if (newItem.BeHospitalizedId <= 0)
            {
                return;
            }
        }

        // Same substitution-or-abandon rule for the organization reference.
        if (newItem.OrgId > 0)
        {
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.Organization,
                TableId = item.OrgId
            }, cancellationToken);
            if (newItem.OrgId <= 0)
            {
                return;
            }
        }

        // Publishes to the configured event id, with the payload mapped from the entity type to
        // the configured request type. ResultEventId names where the receiver should report, and
        // its suffix matches this service's SetSyncResult action name.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>
        {
            Id = newItem.Id,
            TableName = nameof(PatientBloodBagInfo),
            BusinessId = newItem.BusinessId,
            ResultEventId = $"Rendanix.{DataSyncConst.AppId}.{nameof(PatientBloodBagInfo)}:SetSyncResult",
            Data = newItem.Adapt(_sourceType, _destinationType)
        }, cancellationToken);
    }

    #region Init

    /// <summary>
    ///     服务提供器
    /// </summary>
    private readonly IServiceProvider _provider;


    /// <summary>
    ///     病人血袋排台信息
    /// </summary>
    private readonly ISqlSugarRepository<PatientBloodBagInfo> _repository;

    /// <summary>
    ///     数据交换客户端
    /// </summary>
    private readonly ISyncItemsClient _syncItemsClient;

    /// <summary>
    /// 数据交换配置
    /// </summary>
    private readonly SysncSetting _syncSetting;

    /// <summary>
    /// 源类型
    /// </summary>
    private readonly Type _sourceType;

    /// <summary>
    /// 目标类型
    /// </summary>
    private readonly Type _destinationType;

    /// <summary>
    /// 同步事件ID
    /// </summary>
    private readonly string _syncEventId;

    /// <summary>
    /// 批量大小
    /// </summary>
    private readonly int _batchSize;

    #endregion
}
