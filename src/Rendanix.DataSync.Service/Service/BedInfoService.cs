/*
 * Keeps bed records received from external providers in the local table and passes each change on
 * to a configured downstream target. SetAsync finds a record by its ProviderName and OutId pair
 * and then inserts or updates it. After a successful write, the record's MD5 is stored as a sync
 * entry through ISyncItemsClient, and the record is published as a SyncRequest. The downstream
 * outcome comes back through SetSyncResultAsync, which saves the business id on the row and in the
 * sync item store. SyncUnfinishedAsync republishes rows not yet marked Sync, and nothing is
 * published unless the BedInfo sync setting exists and is valid.
 */
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataSync.Request;
using Rendanix.Service;
using Furion.DatabaseAccessor;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading;
using System.Threading.Tasks;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 床位信息服务类
/// </summary>
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
[Description("床位信息服务类"), DisplayName("床位信息服务类")]
public class BedInfoService : IBedInfoService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<BedInfo> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Sync configuration for the BedInfo table. When it is null or invalid, every push is skipped
    /// and SyncUnfinishedAsync returns true at once.
    /// </summary>
    private readonly SysncSetting? _syncSetting;
    private Type _sourceType;
    /// <summary>
    /// Target type for the Mapster conversion of published data. It is set only when the setting is
    /// valid, which is the same check PushSyncAsync makes before using it with the null-forgiving
    /// operator.
    /// </summary>
    private Type? _destinationType;
    /// <summary>
    /// Event id used for publishing. It is guarded the same way as the destination type.
    /// </summary>
    private string? _syncEventId;
    /// <summary>
    /// Most rows SyncUnfinishedAsync takes per call; zero or less means no limit.
    /// </summary>
    private int _batchSize;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public BedInfoService(IServiceProvider provider
        , ISqlSugarRepository<BedInfo> repository
        , ISyncItemsClient syncItemsClient
        , IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(BedInfo);
        _batchSize = syncOptions.Value.BatchSize;
        // The setting is looked up by the entity's type name, so its configuration key has to read
        // BedInfo.
        _syncSetting = syncOptions.Value?[nameof(BedInfo)];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 设置床位信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Set"), HttpPost, DisplayName("设置床位信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        var result = false;

        // When no id is given, an existing row with the same ProviderName and OutId is reused. For
        // example, Id 0 with a pair that matches row 42 sets request.Id to 42, and the call
        // becomes an update. If nothing matches, the query yields 0 and the record is added.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        var isUpdate = request.Id > 0;
        if (isUpdate)
            isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is returned; the new id from AddAsync is dropped here.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }

    /// <summary>
    /// 设置床位信息床位状态
    /// </summary>
    [ApiDescriptionSettings(Name = "SetBedStatus"), HttpPost, DisplayName("设置床位信息床位状态")]
    public virtual async Task<bool> SetBedStatusAsync(SetBedStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // Numeric values that are not named BedStatus members are rejected before the database is
        // touched.
        if (!Enum.IsDefined(typeof(BedStatus), request.BedStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // When no row has the id, nothing is written and the method still reports true.
        if (entity.HasVal())
        {
            // ReSetValue changes the loaded row. IgnoreColumns with its first argument true leaves
            // out columns whose value is null, so the row's other non-null columns are written
            // back unchanged along with the new status.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.BedStatus = request.BedStatus;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置床位信息同步状态
    /// </summary>
    [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost, DisplayName("设置床位信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Same pattern as SetBedStatusAsync: only SyncStatus changes on the loaded row before
            // it is written back.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x=> {
                x.SyncStatus = request.SyncStatus;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置床位信息同步结果
    /// </summary>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost, DisplayName("设置床位信息同步结果")]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        // A missing row yields true without any write or sync item call.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Stores the downstream outcome on the row: status, business id and sync time.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.SyncStatus = request.SyncStatus;
                x.BusinessId = request.BusinessId;
                x.SyncBusinessTime = request.SyncTime;
            })
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
            if (result)
            {
                // The sync item store is told the business id only after the row update touched at
                // least one row, so the result is true only if both steps succeed.
                result &= await _syncItemsClient.SetBusinessIdAsync(new()
                {
                    TableName = nameof(BedInfo),
                    TableId = request.Id,
                    BusinessId = request.BusinessId,
                }, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 同步床位信息未完成的任务
    /// </summary>
    [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost, DisplayName("同步床位信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // Without a valid setting there is nothing to push, which counts as success.
        if (_syncSetting == null || !_syncSetting.IsValid())
            return true;

        var result = false;
        try
        {
            // Selects rows whose status is not Sync, limited to LatestTime at or before dateTime
            // when one is given, oldest first.
            var queryable = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Sync)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, OrderByType.Asc);
            // With a batch size of 100 and 250 pending rows, one call pushes the 100 oldest, and
            // later calls handle the rest.
            if (_batchSize > 0)
                queryable = queryable.Take(_batchSize);

            var items = await queryable.ToListAsync(cancellationToken);

            // Rows are pushed one at a time. A failure stops the loop, rows already published stay
            // published, and no status is changed here.
            foreach (var item in items)
            {
                await PushSyncAsync(item, cancellationToken);
            }
            result = true;
        }
        catch (Exception)
        {
            // Any failure, including one from the query, surfaces as a friendly exception with a
            // fixed message.
            throw Oops.Oh("同步床位信息未完成的任务失败");
        }

        return result;
    }
    /// <summary>
    /// 删除床位信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete, DisplayName("删除床位信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // A missing id throws systemDataNotExist instead of returning false.
        if (!item.HasVal())
            throw Oops.Oh(ErrorCode.systemDataNotExist);

        var count = await _repository.FakeDeleteAsync(item, cancellationToken);
        return count > 0;
    }

    #region 辅助方法
    /// <summary>
    /// Inserts a new record and returns the success flag together with the generated id, or 0 when
    /// nothing was inserted.
    /// </summary>
    private async Task<(bool, long)> AddAsync(SetBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // A second record with the same ProviderName and OutId is refused with dataRepeat.
        if (await _repository.IsAnyAsync(u => u.ProviderName == request.ProviderName && u.OutId == request.OutId, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<BedInfo>();
        var result = false;
        if (item.HasVal())
        {
            var status = await _repository.InsertAsync(item, cancellationToken);
            if (status)
            {
                // Success also needs a positive Id filled in by the insert, because the sync entry
                // and the published message both carry it.
                result = item.Id > 0;
            }
            if (result)
            {
                // The sync entry saves this record's MD5, which IsChangeAsync later compares
                // against to skip identical updates. Publishing follows, and its outcome does not
                // change the returned flag.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        return (result, result ? item.Id : 0);
    }

    /// <summary>
    /// Overwrites the matched row with the request's values, unless IsChangeAsync finds the data
    /// identical to what was last stored.
    /// </summary>
    private async Task<bool> UpdateAsync(SetBedInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // The duplicate check excludes the row being updated, so an update that keeps its own
        // ProviderName and OutId is allowed.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<BedInfo>();
        if (!await IsChangeAsync(item, cancellationToken))
            return true;

        bool result = false;
        if (item.HasVal())
        {
            // Null values in the mapped request leave the stored columns as they are.
            var count = await _repository.AsUpdateable(item)
                .IgnoreColumns(true, false, false)
                .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
            if (result)
            {
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// Decides whether a record differs from its last stored version. It compares the MD5 of the
    /// incoming data with the MD5 held in the sync item store for this table, ProviderName and
    /// OutId.
    /// </summary>
    private async Task<bool> IsChangeAsync(BedInfo item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        string newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new()
        {
            TableName = nameof(BedInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new()
        {
            TableName = nameof(BedInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        // The comparison ignores case, so hashes that differ only in letter case count as equal.
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        if (!result)
        {
            // For unchanged data, the sync entry is still rewritten when the stored origin hash is
            // blank or differs from the request's OriginMd5. This keeps the origin hash current
            // even though the row itself is not rewritten.
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }

    /// <summary>
    /// Writes the sync entry for the record: table name, local id, provider key, the MD5 of the
    /// current data and the origin hash. Callers here ignore the returned flag.
    /// </summary>
    private Task<bool> SetSyncItemAsync(BedInfo item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        return _syncItemsClient.SetAsync(new()
        {
            TableName = nameof(BedInfo),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5,
        }, cancellationToken);
    }

    /// <summary>
    /// Publishes one record to the configured event after replacing its foreign keys with
    /// downstream business ids.
    /// </summary>
    private async Task PushSyncAsync(BedInfo item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
            return;

        // The lookups below read ids from item and write the business ids into newItem, which is
        // what gets published.
        var newItem = item.Clone();

        if (newItem.OrgId > 0)
        {
            // If the organization has no business id yet (0 or less), nothing is published. The
            // row keeps its status, so SyncUnfinishedAsync selects it again while that status is
            // not Sync.
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new() { TableName = TableNames.Organization, TableId = item.OrgId }, cancellationToken);
            if (newItem.OrgId <= 0)
                return;
        }

        // A ward id of 0 is published as it is; a positive one must resolve to a business id or
        // the push stops.
        if (newItem.WardId > 0)
        {
            newItem.WardId = await _syncItemsClient.GetBusinessIdAsync(new() { TableName = nameof(WardInfo), TableId = item.WardId }, cancellationToken);
            if (newItem.WardId <= 0)
                return;
        }

        // The message carries the local id, the current BusinessId, the data converted to the
        // configured request type, and a result event id whose suffix matches SetSyncResult.
        await MessageCenter.PublishAsync(_syncEventId!, new Rendanix.Model.Request.SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = nameof(BedInfo),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.BedInfo:SetSyncResult",
            Data = Mapster.TypeAdapter.Adapt(newItem, _sourceType, _destinationType!),
        }, cancellationToken);
    }
    #endregion
}
