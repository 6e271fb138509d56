/*
 * Stores doctor advice records through a SqlSugar repository, serves them through paging, list,
 * get, set and delete endpoints, and publishes changed records to another system over a message
 * bus. SetAsync decides between insert and update. Both paths record the row's MD5 fingerprint
 * through the sync-items client and then publish it. Publishing depends on the sync setting read
 * in the constructor: without a valid one, PushSyncAsync returns without sending and
 * SyncUnfinishedAsync reports success. Incoming sync results update the row's status and business
 * id, then copy the business id to the sync-items record.
 */
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DatabaseAccessor;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System.ComponentModel;
using SqlSugar;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人医嘱信息服务类
/// </summary>
[Description("病人医嘱信息服务类")]
[DisplayName("病人医嘱信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class DoctorAdviceService : IDoctorAdviceService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<DoctorAdvice> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Settings found under the entity type name; when null or invalid, no record is published.
    /// </summary>
    private readonly SysncSetting? _syncSetting;
    private readonly Type _sourceType;
    /// <summary>
    /// Type the cloned entity is mapped to before publishing; it is set only when the setting is
    /// valid.
    /// </summary>
    private readonly Type? _destinationType;
    private readonly string? _syncEventId;
    /// <summary>
    /// Maximum number of rows pushed by one SyncUnfinishedAsync run; zero or a negative value means
    /// no limit.
    /// </summary>
    private readonly int _batchSize;

    /// <summary>
    /// 构造函数
    /// </summary>
    public DoctorAdviceService(
        IServiceProvider provider,
        ISqlSugarRepository<DoctorAdvice> repository,
        ISyncItemsClient syncItemsClient,
        IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(DoctorAdvice);
        _batchSize = syncOptions.Value.BatchSize;
        // The lookup key is the entity class name, so the options must hold an entry under that
        // name for publishing to happen.
        _syncSetting = syncOptions.Value?[typeof(DoctorAdvice).Name];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 获取病人医嘱信息分页列表
    /// </summary>
    [DisplayName("获取病人医嘱信息分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpGet]
    public virtual async Task<IPagedList<DoctorAdviceItemResponse>> PageAsync([FromQuery] PageDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        // Sorting comes from the request, with Id passed as the named field, and paging plus
        // mapping to the item response happen in ToPagedListAsync.
        var query = _repository.AsQueryable()
            .OrderBuilder(request, "", "Id", true);
        return await query.ToPagedListAsync<DoctorAdvice, DoctorAdviceItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取病人医嘱信息列表
    /// </summary>
    [DisplayName("获取病人医嘱信息列表")]
    public virtual async Task<IEnumerable<DoctorAdviceItemResponse>> GetListAsync([FromQuery] ListDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        // Every row is returned, newest ModifyTime first, projected to the item response.
        var list = await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<DoctorAdviceItemResponse>().ToListAsync(cancellationToken);
        return list;
    }

    /// <summary>
    /// 获取单条病人医嘱信息对象实例
    /// </summary>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条病人医嘱信息对象实例")]
    public virtual Task<DoctorAdviceResponse> GetAsync([FromQuery] KeyDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        var query = _repository.AsQueryable().Where(x => x.Id == request.Id);
        // SqlSugar's FirstAsync yields the default value when no row has this Id, so an unknown Id
        // is not reported as an error here.
        return query.Select<DoctorAdviceResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置病人医嘱信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置病人医嘱信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);

        var result = false;
        var isUpdate = false;
        // A zero Id with both source keys is resolved to the existing row's Id, so a resend from
        // the same source updates instead of inserting; example: Id 0 with ProviderName P and
        // OutId X, where the matching row is 42, becomes Id 42.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);
        }
        if (request.Id > 0)
        {
            // A positive Id that matches no row falls through to the insert path, where the
            // ProviderName and OutId duplicate check still applies.
            isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        }

        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is returned; the new Id from AddAsync is not passed on.
            var addResult = await AddAsync(request, cancellationToken);
            result = addResult.Item1;
        }

        return result;
    }

    #region 数据状态管理
    /// <summary>
    /// 设置病人医嘱信息医嘱周期类别
    /// </summary>
    [ApiDescriptionSettings(Name = "SetAdvicePeriodType")]
    [HttpPost]
    [DisplayName("设置病人医嘱信息医嘱周期类别")]
    public virtual async Task<bool> SetAdvicePeriodTypeAsync(SetAdvicePeriodTypeRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        // Integer values outside the enum are rejected before the database is touched.
        if (!Enum.IsDefined(typeof(DoctorAdvicePeriodType), request.AdvicePeriodType)) throw Oops.Oh(ErrorCode.D1032);

        var result = true;
        // A missing row is not an error: result stays true and nothing is written.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            var ret = await _repository.AsUpdateable(entity).ReSetValue(x =>
           {
               x.AdvicePeriodType = request.AdvicePeriodType;
           }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);

            result = ret > 0;
        }

        return result;
    }

    /// <summary>
    /// 设置病人医嘱信息同步状态
    /// </summary>
    [ApiDescriptionSettings(Name = "SetSyncStatus")]
    [HttpPost]
    [DisplayName("设置病人医嘱信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.D1032);
        var result = true;
        // Same load-then-update pattern as the period type setter; an unknown Id returns true.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            var ret = await _repository.AsUpdateable(entity).ReSetValue(x =>
            {
                x.SyncStatus = request.SyncStatus;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = ret > 0;
        }

        return result;
    }

    /// <summary>
    /// 设置病人医嘱信息同步结果
    /// </summary>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult")]
    [HttpPost]
    [DisplayName("设置病人医嘱信息同步结果")]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.D1032);
        var result = true;
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (entity.HasVal())
        {
            // Status, business id and sync time are written in one update inside the unit of work.
            var ret = await _repository.AsUpdateable(entity).ReSetValue(x =>
            {
                x.SyncStatus = request.SyncStatus;
                x.BusinessId = request.BusinessId;
                x.SyncBusinessTime = request.SyncTime;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);

            result = ret > 0;

            if (result)
            {
                // The business id is copied only after the local update succeeded, and because
                // result is true at this point, the final value equals the client's answer.
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest() { TableName = nameof(DoctorAdvice), TableId = request.Id, BusinessId = request.BusinessId }, cancellationToken);
            }
        }

        return result;
    }
    #endregion

    /// <summary>
    /// 同步病人医嘱信息未完成的任务
    /// </summary>
    [ApiDescriptionSettings(Name = "SyncUnfinished")]
    [HttpPost]
    [DisplayName("同步病人医嘱信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // With no valid sync setting there is nothing to push, so the call reports success.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return true;
        }

        var result = false;
        try
        {
            // Selects rows whose status is anything but Success, optionally only those with
            // LatestTime at or before dateTime, oldest first.
            var query = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Success)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime);

            if (_batchSize > 0)
            {
                // Example: a BatchSize of 100 with 250 pending rows pushes the 100 oldest; rows
                // stay selectable until their status becomes Success.
                query = query.Take(_batchSize);
            }

            var list = await query.ToListAsync(cancellationToken);

            foreach (var item in list)
            {
                await PushSyncAsync(item, cancellationToken);
            }

            result = true;
        }
        catch
        {
            // Any failure, including one partway through the loop, surfaces as this single
            // exception; pushes already made are not undone.
            throw Oops.Oh("同步病人医嘱信息未完成的任务失败");
        }

        return result;
    }

    /// <summary>
    /// 删除病人医嘱信息
    /// </summary>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除病人医嘱信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!entity.HasVal()) throw Oops.Oh(ErrorCode.D1002);
        // Soft delete through FakeDeleteAsync; it returns true only when at least one row was
        // affected.
        var ret = await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
        return ret;
    }

    #region 数据操作
    /// <summary>
    /// Returns the success flag with the new Id, or false with 0.
    /// </summary>
    private async Task<(bool, long)> AddAsync(SetDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);

        // The ProviderName plus OutId pair must be unique, so a second insert with the same pair
        // throws D1016.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken)) { throw Oops.Oh(ErrorCode.D1016); }

        var entity = request.Adapt<DoctorAdvice>();

        var result = false;

        if (entity.HasVal())
        {
            // Success needs the insert to report true and the entity to carry a positive Id
            // afterwards.
            if (await _repository.InsertAsync(entity, cancellationToken)) result = entity.Id > 0;

            if (result)
            {
                // The fingerprint is stored before publishing, so an identical later SetAsync is
                // seen as unchanged by IsChangeAsync and skips both the write and the push.
                await SetSyncItemAsync(entity, cancellationToken);
                await PushSyncAsync(entity, cancellationToken);
            }
        }

        return (result, result ? entity.Id : 0);
    }

    private async Task<bool> UpdateAsync(SetDoctorAdviceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.D1000);
        // Same uniqueness rule as insert, excluding the row being updated.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken)) { throw Oops.Oh(ErrorCode.D1016); }

        var entity = request.Adapt<DoctorAdvice>();

        // An unchanged fingerprint returns true without writing to the database or publishing.
        var isChange = await IsChangeAsync(entity, cancellationToken);

        if (!isChange)
        {
            return true;
        }

        var result = false;

        if (entity.HasVal())
        {
            // The entity is built from the request, so request properties left null keep their
            // stored column values.
            var ret = await _repository.AsUpdateable(entity).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = ret > 0;

            if (result)
            {
                await SetSyncItemAsync(entity, cancellationToken);
                await PushSyncAsync(entity, cancellationToken);
            }
        }
        return result;
    }

    private async Task<bool> IsChangeAsync(DoctorAdvice item, CancellationToken cancellationToken = default)
    {
        if (item == null) Oops.Oh(ErrorCode.D1000);

        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest() { TableName = nameof(DoctorAdvice), ProviderName = item.ProviderName, OutId = item.OutId }, cancellationToken);
        var originMD5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest() { TableName = nameof(DoctorAdvice), ProviderName = item.ProviderName, OutId = item.OutId }, cancellationToken);
        // A change is any difference between the fingerprint of the incoming data and the one
        // stored for the same table, provider and external id, compared without regard to case.
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);

        if (!result)
        {
            // When the data is unchanged but the stored origin hash is blank or differs from the
            // incoming OriginMd5, only the sync item is refreshed; there is no table write and no
            // publish.
            if (string.IsNullOrWhiteSpace(originMD5) || !string.Equals(originMD5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }

    private Task<bool> SetSyncItemAsync(DoctorAdvice item, CancellationToken cancellationToken = default)
    {
        if (item == null) Oops.Oh(ErrorCode.D1000);
        // Sends the table name, row Id, source keys and both hashes; DataMD5 is computed from the
        // entity as it is at this call.
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
        {
            TableName = nameof(DoctorAdvice),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }

    private async Task PushSyncAsync(DoctorAdvice item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return;
        }

        // The clone takes the remote ids, so the caller's entity keeps its local foreign keys.
        var newItem = item.Clone();
        // Each positive local reference is replaced by the business id mapped for that row; if any
        // lookup gives zero or less, the push is abandoned without error. Example: BeginExecuteId
        // 7 with no mapped business id returns before anything is published.
        if (newItem.BeginExecuteId > 0)
        {
            newItem.BeginExecuteId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.UserInfo, TableId = item.BeginExecuteId }, cancellationToken);
            if (newItem.BeginExecuteId <= 0) { return; }
        }
        if (newItem.BeHospitalizedId > 0)
        {
            newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.PatientBeHospitalized, TableId = item.BeHospitalizedId }, cancellationToken);
            if (newItem.BeHospitalizedId <= 0) { return; }
        }
        if (newItem.EnterDoctorId > 0)
        {
            newItem.EnterDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.UserInfo, TableId = item.EnterDoctorId }, cancellationToken);
            if (newItem.EnterDoctorId <= 0) { return; }
        }
        // References equal to zero are left as they are and are not looked up.
        if (newItem.OrgId > 0)
        {
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.Organization, TableId = item.OrgId }, cancellationToken);
            if (newItem.OrgId <= 0) { return; }
        }
        if (newItem.StopDoctorId > 0)
        {
            newItem.StopDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.UserInfo, TableId = item.StopDoctorId }, cancellationToken);
            if (newItem.StopDoctorId <= 0) { return; }
        }
        // Publishes to the configured event id with the row Id, its business id and the clone
        // mapped from DoctorAdvice to the configured request type.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = nameof(DoctorAdvice),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.DoctorAdvice:SetSyncResult",
            Data = newItem.Adapt(_sourceType, _destinationType),
        }, cancellationToken);
    }
    #endregion
}
