/*
 * Receives patient records from outside providers, stores them in the local PatientInfo table and
 * publishes each real change to a configured sync event. SetAsync decides between insert and
 * update, using the id or the ProviderName and OutId pair. AddAsync or UpdateAsync then writes the
 * row, stores its content hash through the sync-items client and calls PushSyncAsync to publish
 * it. Each message names SetSyncResult as its reply event, which writes back the status and
 * business id, and SyncUnfinishedAsync republishes rows not yet in Sync status. The single-field
 * setters and DeleteAsync change the table without publishing.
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
/// 病人基础信息服务类
/// </summary>
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
[Description("病人基础信息服务类"), DisplayName("病人基础信息服务类")]
public class PatientInfoService : IPatientInfoService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<PatientInfo> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Sync settings for this table, looked up by entity name. When they are null or invalid,
    /// publishing is off: PushSyncAsync returns without sending and SyncUnfinishedAsync reports
    /// success at once.
    /// </summary>
    private readonly SysncSetting? _syncSetting;
    private Type _sourceType;
    /// <summary>
    /// Set only when the setting is valid, like _syncEventId. PushSyncAsync returns early
    /// otherwise, so both can be used there without null checks.
    /// </summary>
    private Type? _destinationType;
    private string? _syncEventId;
    /// <summary>
    /// Cap on rows per SyncUnfinishedAsync call; zero or less means no cap.
    /// </summary>
    private int _batchSize;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PatientInfoService(IServiceProvider provider
        , ISqlSugarRepository<PatientInfo> repository
        , ISyncItemsClient syncItemsClient
        , IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientInfo);
        _batchSize = syncOptions.Value.BatchSize;
        // The key is the entity name, so the settings entry has to be named PatientInfo for this
        // service to publish.
        _syncSetting = syncOptions.Value?[nameof(PatientInfo)];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 设置病人基础信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Set"), HttpPost, DisplayName("设置病人基础信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        var result = false;

        // A request without an id but with both ProviderName and OutId is matched to an existing
        // row by that pair. Re-sending a known record therefore updates it instead of tripping the
        // duplicate check in AddAsync.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        var isUpdate = request.Id > 0;
        // A positive id that is not in the table is treated as new and goes to AddAsync.
        if (isUpdate)
            isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is returned; the new id in the tuple's second item is dropped
            // here.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }

    /// <summary>
    /// 设置病人基础信息性别
    /// </summary>
    [ApiDescriptionSettings(Name = "SetGender"), HttpPost, DisplayName("设置病人基础信息性别")]
    public virtual async Task<bool> SetGenderAsync(SetGenderRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // Rejects any value that is not a declared member of Gender, such as a number cast to the
        // enum that has no name.
        if (!Enum.IsDefined(typeof(Gender), request.Gender))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // When no row has the id, nothing is written and the method still returns true.
        if (entity.HasVal())
        {
            // ReSetValue changes the loaded entity before the update. IgnoreColumns with its first
            // flag true leaves null-valued columns out of the UPDATE, so they are not overwritten.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.Gender = request.Gender;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人基础信息证件类型
    /// </summary>
    [ApiDescriptionSettings(Name = "SetCardType"), HttpPost, DisplayName("设置病人基础信息证件类型")]
    public virtual async Task<bool> SetCardTypeAsync(SetCardTypeRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        if (!Enum.IsDefined(typeof(CardType), request.CardType))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // Same pattern as SetGenderAsync: a missing id writes nothing and returns true, and the
        // result is false only when the update touches no row.
        if (entity.HasVal())
        {
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.CardType = request.CardType;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人基础信息同步状态
    /// </summary>
    [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost, DisplayName("设置病人基础信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // Only the status changes here. The business id and sync time stay as they are, unlike in
        // SetSyncResultAsync.
        if (entity.HasVal())
        {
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
    /// 设置病人基础信息同步结果
    /// </summary>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost, DisplayName("设置病人基础信息同步结果")]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Status, business id and sync time from the reply are written in one update.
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
                // The mapping from local id to business id is also stored with the sync-items
                // client. The result is true only if both the row update and this call succeed,
                // and the call is skipped when the update touched no row.
                result &= await _syncItemsClient.SetBusinessIdAsync(new()
                {
                    TableName = nameof(PatientInfo),
                    TableId = request.Id,
                    BusinessId = request.BusinessId,
                }, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 同步病人基础信息未完成的任务
    /// </summary>
    [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost, DisplayName("同步病人基础信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // Without a valid setting there is nothing to publish, so the call reports success.
        if (_syncSetting == null || !_syncSetting.IsValid())
            return true;

        var result = false;
        try
        {
            // Selects rows not in Sync status, optionally only those last changed at or before
            // dateTime, oldest first. With BatchSize 100 and 250 pending rows, one call publishes
            // the 100 oldest, and later calls take the rest.
            var queryable = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Sync)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, OrderByType.Asc);
            if (_batchSize > 0)
                queryable = queryable.Take(_batchSize);

            var items = await queryable.ToListAsync(cancellationToken);

            foreach (var item in items)
            {
                // Publishing does not change SyncStatus, so a row is picked again on every call
                // until a reply sets it to Sync.
                await PushSyncAsync(item, cancellationToken);
            }
            result = true;
        }
        catch (Exception)
        {
            // Any failure in the query or a publish surfaces as one friendly exception with a
            // fixed message.
            throw Oops.Oh("同步病人基础信息未完成的任务失败");
        }

        return result;
    }
    /// <summary>
    /// 删除病人基础信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete, DisplayName("删除病人基础信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // Unlike the field setters, a missing row is an error here.
        if (!item.HasVal())
            throw Oops.Oh(ErrorCode.systemDataNotExist);

        // Goes through FakeDeleteAsync and publishes nothing to the sync event.
        var count = await _repository.FakeDeleteAsync(item, cancellationToken);
        return count > 0;
    }

    #region 辅助方法
    private async Task<(bool, long)> AddAsync(SetPatientInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // The ProviderName and OutId pair must be unique; if a row with both values exists, the
        // insert fails with dataRepeat.
        if (await _repository.IsAnyAsync(u => u.ProviderName == request.ProviderName && u.OutId == request.OutId, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<PatientInfo>();
        var result = false;
        if (item.HasVal())
        {
            var status = await _repository.InsertAsync(item, cancellationToken);
            if (status)
            {
                // Success needs a true insert status and an id above zero on the entity after the
                // insert.
                result = item.Id > 0;
            }
            if (result)
            {
                // The hash record is stored before publishing, so a later update of the same
                // record can be compared against it in IsChangeAsync.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        // Returns (false, 0) on failure, otherwise (true, new id).
        return (result, result ? item.Id : 0);
    }

    private async Task<bool> UpdateAsync(SetPatientInfoRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // Blocks the update when another row, with a different id, holds the same ProviderName and
        // OutId.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<PatientInfo>();
        // An unchanged payload returns true without writing the row or publishing.
        if (!await IsChangeAsync(item, cancellationToken))
            return true;

        bool result = false;
        if (item.HasVal())
        {
            // The whole mapped entity is written. Null properties are skipped, so values the
            // request leaves out stay as stored.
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

    private async Task<bool> IsChangeAsync(PatientInfo item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        // The hash of the incoming data is compared with the one stored for this ProviderName and
        // OutId, ignoring letter case; any difference counts as a change.
        string newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new()
        {
            TableName = nameof(PatientInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new()
        {
            TableName = nameof(PatientInfo),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        if (!result)
        {
            // If the data is unchanged but the stored origin hash is blank or differs from the
            // item's OriginMd5, only the sync-items record is refreshed; the row itself is not
            // rewritten.
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }

    private Task<bool> SetSyncItemAsync(PatientInfo item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        // The record links table name and local id to ProviderName and OutId, along with the
        // current data hash and the item's OriginMd5.
        return _syncItemsClient.SetAsync(new()
        {
            TableName = nameof(PatientInfo),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5,
        }, cancellationToken);
    }

    private async Task PushSyncAsync(PatientInfo item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
            return;

        var newItem = item.Clone();

        // The message carries the local id and business id and names SetSyncResult as the reply
        // event. Its data is the entity mapped with Mapster to the request type from the settings.
        await MessageCenter.PublishAsync(_syncEventId!, new Rendanix.Model.Request.SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = nameof(PatientInfo),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.PatientInfo:SetSyncResult",
            Data = Mapster.TypeAdapter.Adapt(newItem, _sourceType, _destinationType!),
        }, cancellationToken);
    }
    #endregion
}
