/*
 * Stores patient independent cost rows locally and forwards each change to an external system
 * through a message bus. SetAsync resolves a request to an existing row by Id or by ProviderName
 * plus OutId; otherwise it adds a new row. AddAsync and UpdateAsync each write the row, record its
 * content hash with the sync-items client, and call PushSyncAsync. Before publishing,
 * PushSyncAsync swaps the local PatientId for the business id the external system assigned to that
 * patient, and holds the row back if none exists yet. Separate endpoints overwrite single columns:
 * medicare type, payment method and sync status. SetSyncResultAsync records the outcome the
 * receiver reports.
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
/// 病人独立费用信息服务类
/// </summary>
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
[Description("病人独立费用信息服务类"), DisplayName("病人独立费用信息服务类")]
public class PatientCostsIndependentService : IPatientCostsIndependentService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<PatientCostsIndependent> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Per-table sync configuration looked up by the entity's type name. When it is null or
    /// invalid, PushSyncAsync and SyncUnfinishedAsync return without publishing.
    /// </summary>
    private readonly SysncSetting? _syncSetting;
    private Type _sourceType;
    /// <summary>
    /// Request type that the published data is mapped into; it is assigned only from a valid
    /// setting.
    /// </summary>
    private Type? _destinationType;
    /// <summary>
    /// Publishing event name. It stays null unless the setting is valid, and every use sits behind
    /// the same validity check.
    /// </summary>
    private string? _syncEventId;
    /// <summary>
    /// Maximum rows per SyncUnfinishedAsync run; a value of zero or less fetches all matching rows.
    /// </summary>
    private int _batchSize;
    
    /// <summary>
    /// 构造函数
    /// </summary>
    public PatientCostsIndependentService(IServiceProvider provider
        , ISqlSugarRepository<PatientCostsIndependent> repository
        , ISyncItemsClient syncItemsClient
        , IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientCostsIndependent);
        _batchSize = syncOptions.Value.BatchSize;
        // The setting must be registered under the key nameof(PatientCostsIndependent), or this
        // service never publishes.
        _syncSetting = syncOptions.Value?[nameof(PatientCostsIndependent)];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 设置病人独立费用信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Set"), HttpPost, DisplayName("设置病人独立费用信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientCostsIndependentRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        var result = false;

        // When no Id is sent, the ProviderName and OutId pair is used to find an existing row, and
        // that row's Id is written back into the request.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        // A positive Id is trusted only if such a row exists. Otherwise the request is added as
        // new, and AddAsync may still reject it on a ProviderName and OutId clash.
        var isUpdate = request.Id > 0;
        if (isUpdate)
            isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag of the tuple is passed on to the caller.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }

        return result;
    }

    /// <summary>
    /// 设置病人独立费用信息医保类型
    /// </summary>
    [ApiDescriptionSettings(Name = "SetMedicareType"), HttpPost, DisplayName("设置病人独立费用信息医保类型")]
    public virtual async Task<bool> SetMedicareTypeAsync(SetMedicareTypeRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // The value must be a named MedicareType member; an undefined number fails with
        // parameterError before any database access.
        if (!Enum.IsDefined(typeof(MedicareType), request.MedicareType))
            throw Oops.Oh(ErrorCode.parameterError);

        // If the Id matches nothing, the method returns true without writing.
        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Only MedicareType is reassigned on the loaded row. This update neither rehashes nor
            // republishes the row, so the sync-items hash still reflects the last SetAsync.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.MedicareType = request.MedicareType;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人独立费用信息支付方式
    /// </summary>
    [ApiDescriptionSettings(Name = "SetPaymentMethod"), HttpPost, DisplayName("设置病人独立费用信息支付方式")]
    public virtual async Task<bool> SetPaymentMethodAsync(SetPaymentMethodRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // An undefined PaymentMethod value is rejected before the lookup.
        if (!Enum.IsDefined(typeof(PaymentMethod), request.PaymentMethod))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // As with the medicare type, only PaymentMethod changes, and the row is not pushed
            // again.
            var count = await _repository.AsUpdateable(entity).ReSetValue(x => {
                x.PaymentMethod = request.PaymentMethod;
            })
            .IgnoreColumns(true, false, false)
            .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人独立费用信息同步状态
    /// </summary>
    [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost, DisplayName("设置病人独立费用信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // Undefined SyncStatus values are rejected with parameterError.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.parameterError);

        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Only SyncStatus is set. Because SyncUnfinishedAsync selects rows whose status is not
            // Sync, setting another status here queues the row for re-publishing.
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
    /// 设置病人独立费用信息同步结果
    /// </summary>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost, DisplayName("设置病人独立费用信息同步结果")]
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
            // The status, external business id and sync time reported by the receiver are stored
            // together on the row.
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
                // Success requires the sync-items client to accept the business id as well, keyed
                // by this table's name and the row Id.
                result &= await _syncItemsClient.SetBusinessIdAsync(new()
                {
                    TableName = nameof(PatientCostsIndependent),
                    TableId = request.Id,
                    BusinessId = request.BusinessId,
                }, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 同步病人独立费用信息未完成的任务
    /// </summary>
    [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost, DisplayName("同步病人独立费用信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // With sync disabled there is nothing to retry, so the call returns true at once.
        if (_syncSetting == null || !_syncSetting.IsValid())
            return true;

        var result = false;
        try
        {
            // Unsynced rows are taken oldest LatestTime first, optionally capped at dateTime. For
            // example, with BatchSize 50 and 120 pending rows, three calls are needed.
            var queryable = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Sync)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, OrderByType.Asc);
            if (_batchSize > 0)
                queryable = queryable.Take(_batchSize);

            var items = await queryable.ToListAsync(cancellationToken);

            foreach (var item in items)
            {
                // A row whose patient has no business id yet is skipped silently inside
                // PushSyncAsync and stays pending for the next run.
                await PushSyncAsync(item, cancellationToken);
            }
            result = true;
        }
        catch (Exception)
        {
            // Any failure in the query or in a push surfaces as this single message, and the
            // original exception is not passed on.
            throw Oops.Oh("同步病人独立费用信息未完成的任务失败");
        }

        return result;
    }
    /// <summary>
    /// 删除病人独立费用信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete, DisplayName("删除病人独立费用信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientCostsIndependentRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!item.HasVal())
            throw Oops.Oh(ErrorCode.systemDataNotExist);

        // A missing row fails earlier; true here means FakeDeleteAsync affected at least one row.
        var count = await _repository.FakeDeleteAsync(item, cancellationToken);
        return count > 0;
    }

    #region 辅助方法
    private async Task<(bool, long)> AddAsync(SetPatientCostsIndependentRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // ProviderName with OutId must be unique across the table; a duplicate raises dataRepeat
        // before mapping or inserting.
        if (await _repository.IsAnyAsync(u => u.ProviderName == request.ProviderName && u.OutId == request.OutId, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<PatientCostsIndependent>();
        var result = false;
        if (item.HasVal())
        {
            var status = await _repository.InsertAsync(item, cancellationToken);
            if (status)
            {
                // Insert success is confirmed by the entity now carrying a positive generated Id.
                result = item.Id > 0;
            }
            if (result)
            {
                // The hash is saved first so a repeated SetAsync with the same content is
                // recognised as unchanged, then the row is published.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        return (result, result ? item.Id : 0);
    }

    private async Task<bool> UpdateAsync(SetPatientCostsIndependentRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.Custom);

        // The uniqueness check skips the row's own Id, so keeping its own ProviderName and OutId
        // is allowed.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.dataRepeat);

        var item = request.Adapt<PatientCostsIndependent>();
        // Identical content, measured by hash, returns success without touching the table or
        // publishing.
        if (!await IsChangeAsync(item, cancellationToken))
            return true;

        bool result = false;
        if (item.HasVal())
        {
            // Properties that are null after mapping are not written, so they keep their current
            // column values.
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

    private async Task<bool> IsChangeAsync(PatientCostsIndependent item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        // The entity's MD5 is compared without regard to case against the hash stored under this
        // table, ProviderName and OutId. An equal pair means no change.
        string newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new()
        {
            TableName = nameof(PatientCostsIndependent),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new()
        {
            TableName = nameof(PatientCostsIndependent),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        // On unchanged content the stored record is still rewritten when its origin hash is empty
        // or differs from the request's OriginMd5.
        if (!result)
        {
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }

    private Task<bool> SetSyncItemAsync(PatientCostsIndependent item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.Custom);

        // The sync-items record carries the row Id, the lookup pair and both hashes that
        // IsChangeAsync reads back later.
        return _syncItemsClient.SetAsync(new()
        {
            TableName = nameof(PatientCostsIndependent),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5,
        }, cancellationToken);
    }

    private async Task PushSyncAsync(PatientCostsIndependent item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
            return;

        // Cloning keeps the PatientId replacement below off the caller's entity.
        var newItem = item.Clone();

        // The external system expects its own patient id. A positive local PatientId is replaced
        // with the business id recorded for that PatientInfo row.
        if (newItem.PatientId > 0)
        {
            newItem.PatientId = await _syncItemsClient.GetBusinessIdAsync(new() { TableName = TableNames.PatientInfo, TableId = item.PatientId }, cancellationToken);
            // If that patient has no business id yet, nothing is published. The row keeps a
            // non-Sync status, so SyncUnfinishedAsync retries it after the patient has been
            // synced.
            if (newItem.PatientId <= 0)
                return;
        }

        // The message names this table's SetSyncResult handler as its result event, and carries
        // the clone converted to the configured request type.
        await MessageCenter.PublishAsync(_syncEventId!, new Rendanix.Model.Request.SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = nameof(PatientCostsIndependent),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.PatientCostsIndependent:SetSyncResult",
            Data = Mapster.TypeAdapter.Adapt(newItem, _sourceType, _destinationType!),
        }, cancellationToken);
    }
    #endregion
}
