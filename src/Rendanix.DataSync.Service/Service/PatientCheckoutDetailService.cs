/*
 * Serves paging, lookup, write, status and delete endpoints for patient checkout detail rows kept
 * in a SqlSugar repository, and publishes written rows to an event bus for synchronization.
 * Full-record writes go through SetAsync, which resolves an existing row by Id or by the
 * ProviderName/OutId pair and then chooses UpdateAsync or AddAsync. Both record the row's MD5 with
 * the sync-items client and then publish it through PushSyncAsync. The sync-items client is the
 * shared store of data MD5, origin MD5 and business ids that IsChangeAsync and PushSyncAsync read.
 * Publishing happens only when the PatientCheckoutDetail sync setting exists and is valid;
 * otherwise rows are saved but not pushed.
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
using SqlSugar;
using System.ComponentModel;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人检验明细信息服务类
/// </summary>
[Description("病人检验明细信息服务类")]
[DisplayName("病人检验明细信息服务类")]
[ApiDescriptionSettings(Name = "DataSync", Module = "data", Order = 920)]
public class PatientCheckoutDetailService : IDynamicApiController, IPatientCheckoutDetailService
{
    /// <summary>
    /// 服务提供者
    /// </summary>
    private readonly IServiceProvider _provider;

    /// <summary>
    /// SqlSugar仓储
    /// </summary>
    private readonly ISqlSugarRepository<PatientCheckoutDetail> _repository;

    /// <summary>
    /// 同步项目客户端
    /// </summary>
    private readonly ISyncItemsClient _syncItemsClient;

    /// <summary>
    /// 同步配置参数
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
    /// 同步事件Id
    /// </summary>
    private readonly string _syncEventId;

    /// <summary>
    /// 推送数量
    /// </summary>
    private readonly int _batchSize;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    /// <param name="syncItemsClient"></param>
    /// <param name="syncOptions"></param>
    public PatientCheckoutDetailService(IServiceProvider provider,
        ISqlSugarRepository<PatientCheckoutDetail> repository,
        ISyncItemsClient syncItemsClient,
        IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientCheckoutDetail);
        // _batchSize caps how many pending rows SyncUnfinishedAsync loads per call; zero or a
        // negative value means no cap.
        _batchSize = syncOptions.Value.BatchSize;
        // The setting is looked up by the key PatientCheckoutDetail; the destination type and
        // event id stay null unless it passes IsValid, and the methods that use them check the
        // same condition first.
        _syncSetting = syncOptions.Value?["PatientCheckoutDetail"];
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }

        _repository = repository;
    }

    /// <summary>
    /// 获取病人检验明细信息分页列表
    /// </summary>
    /// <param name="request">分页请求参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取病人检验明细信息分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpGet]
    public virtual async Task<IPagedList<PatientCheckoutDetailItemResponse>> PageAsync([FromQuery] PagePatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        // Ordering is built from the request before paging, and each entity is mapped to the item
        // response inside ToPagedListAsync.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<PatientCheckoutDetail, PatientCheckoutDetailItemResponse>(request,
                cancellationToken);
    }

    /// <summary>
    /// 获取病人检验明细信息列表
    /// </summary>
    /// <returns></returns>
    [DisplayName("获取病人检验明细信息列表")]
    public virtual async Task<IEnumerable<PatientCheckoutDetailItemResponse>> GetListAsync([FromQuery] ListPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        // Returns all rows with the newest ModifyTime first, projected to the item response.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.ModifyTime)
            .Select<PatientCheckoutDetailItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条病人检验明细信息对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    [DisplayName("获取单条病人检验明细信息对象实例")]
    public virtual Task<PatientCheckoutDetailResponse> GetAsync([FromQuery] KeyPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        // Matches by primary key only and projects the match to the response shape.
        return _repository.AsQueryable().Where(x => x.Id == request.Id)
            .Select<PatientCheckoutDetailResponse>()
            .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置病人检验明细信息
    /// </summary>
    /// <param name="request">设置参数</param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [DisplayName("设置病人检验明细信息")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        var result = false;
        // When no Id is given but both ProviderName and OutId are present, the Id is taken from
        // the stored row with that pair, so an upstream system can resubmit by its own key; e.g. a
        // request with Id 0, ProviderName P and OutId 7, where row 42 holds P/7, becomes an update
        // of row 42.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        // An update needs a positive Id that exists in the table; anything else, including a
        // caller-supplied Id with no matching row, goes to AddAsync, which refuses the request if
        // the ProviderName/OutId pair is already taken.
        var isUpdate = request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        if (isUpdate)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag of AddAsync's (success, id) tuple is returned to the caller.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }
        return result;
    }

    /// <summary>
    /// 设置病人检验明细信息同步状态
    /// </summary>
    /// <param name="request">设置参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetSyncStatus")]
    [HttpPost]
    [DisplayName("设置病人检验明细信息同步状态")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        // The numeric status must be a defined SyncStatus member; other values are refused with
        // D1044 before any database access.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.D1044);
        var result = true;
        // A missing row is not an error: result stays true and nothing is written.
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Only SyncStatus is changed on the loaded entity, null columns are left out of the
            // UPDATE, and success means at least one row was affected.
            var qty = await _repository.AsUpdateable(item)
                .ReSetValue(x => x.SyncStatus = request.SyncStatus)
                .IgnoreColumns(ignoreAllNullColumns: true)
                .ExecuteCommandAsync(cancellationToken);
            result = qty > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人检验明细信息高低标识
    /// </summary>
    /// <param name="request">设置参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SetHighLowFlag")]
    [HttpPost]
    [DisplayName("设置病人检验明细信息高低标识")]
    public virtual async Task<bool> SetHighLowFlagAsync(SetHighLowFlagRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        var result = true;
        // Unlike SetSyncStatusAsync, HighLowFlag is written without any range check; a missing row
        // again returns true.
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            var qty = await _repository.AsUpdateable(item)
                .ReSetValue(x => x.HighLowFlag = request.HighLowFlag)
                .IgnoreColumns(ignoreAllNullColumns: true)
                .ExecuteCommandAsync(cancellationToken);
            result = qty > 0;
        }
        return result;
    }

    /// <summary> 
    /// 设置病人检验明细信息同步结果
    /// </summary>
    /// <param name="request">同步结果参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult")]
    [HttpPost]
    [DisplayName("设置病人检验明细信息同步结果")]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            throw Oops.Oh(ErrorCode.D1044);
        var result = true;
        // A missing row returns true without touching the sync-items store.
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Status, BusinessId and SyncBusinessTime from the reply are written together; columns
            // that are null on the entity are skipped, so a null BusinessId in the reply does not
            // clear the stored one.
            var qty = await _repository.AsUpdateable(item)
                .ReSetValue(x => { x.SyncStatus = request.SyncStatus; x.BusinessId = request.BusinessId; x.SyncBusinessTime = request.SyncTime; })
                .IgnoreColumns(ignoreAllNullColumns: true)
                .ExecuteCommandAsync(cancellationToken);
            // The BusinessId is copied to the sync-items record only after the row update
            // succeeded, and the combined result is false if either step fails.
            result = qty > 0;
            //更新同步明细中BusinessId
            if (result)
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest() { TableName = TableNames.PatientCheckoutDetail, TableId = request.Id, BusinessId = request.BusinessId }, cancellationToken);
        }
        return result;
    }

    /// <summary>
    /// 同步病人检验明细信息未完成的任务
    /// </summary>
    /// <param name="dateTime">同步日期，在此日期之前的</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "SyncUnfinished")]
    [HttpPost]
    [DisplayName("同步病人检验明细信息未完成的任务")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // With no valid sync setting there is nothing to push, so the call succeeds immediately.
        if (_syncSetting == null || !_syncSetting.IsValid())
            return true;

        var result = false;
        try
        {
            // Selects rows not yet synced successfully, optionally only those whose LatestTime is
            // at or before dateTime, oldest first; e.g. with _batchSize 200 and 1,000 pending
            // rows, one call pushes the 200 oldest.
            var query = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Success)
                .WhereIF(dateTime != null, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime);
            if (_batchSize > 0)
                query = query.Take(_batchSize);
            var items = await query.ToListAsync(cancellationToken);

            // Rows are pushed one at a time; a row whose parent checkout has no business id yet is
            // skipped inside PushSyncAsync.
            foreach (var item in items)
            {
                await PushSyncAsync(item, cancellationToken);
            }

            result = true;
        }
        catch (Exception)
        {
            // Any failure in the query or a push is rethrown as one generic friendly exception;
            // rows pushed before the failure stay published.
            throw Oops.Oh("同步病人检验明细信息未完成的任务失败");
        }

        return result;
    }

    /// <summary>
    /// 删除病人检验明细信息
    /// </summary>
    /// <param name="request"></param>
    /// <returns></returns>
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    [DisplayName("删除病人检验明细信息")]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        // A missing row is reported as COM0005 rather than returning false.
        var patientCheckoutDetail = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!patientCheckoutDetail.HasVal())
            throw Oops.Oh(ErrorCode.COM0005);
        // FakeDeleteAsync is given the loaded entity; true means at least one row was affected.
        return await _repository.FakeDeleteAsync(patientCheckoutDetail, cancellationToken) > 0;
    }

    /// <summary>
    /// 添加病人检验明细信息
    /// </summary>
    /// <param name="request">添加参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<(bool, long)> AddAsync(SetPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        // The ProviderName/OutId pair acts as a unique key, so a second row with the same pair is
        // refused with D1009.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
            throw Oops.Oh(ErrorCode.D1009);
        var item = request.Adapt<PatientCheckoutDetail>();
        var result = false;
        if (item.HasVal())
        {
            // Success also requires that the insert filled in a positive Id, because the
            // sync-items record and the published message are keyed by it.
            var inserted = await _repository.InsertAsync(item, cancellationToken);
            if (inserted)
                result = item.Id > 0;
            if (result)
            {
                // The MD5 record is stored before publishing, so a later UpdateAsync with
                // identical data is seen as unchanged.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        // Returns (false, 0) on any failure, otherwise (true, new Id).
        return (result, result ? item.Id : 0);
    }

    /// <summary>
    /// 更新病人检验明细信息
    /// </summary>
    /// <param name="request">更新参数</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetPatientCheckoutDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
            throw Oops.Oh(ErrorCode.D1000);
        // The pair check excludes the row being updated, so keeping its own ProviderName/OutId is
        // allowed but taking another row's pair is not.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            throw Oops.Oh(ErrorCode.D1009);
        var item = request.Adapt<PatientCheckoutDetail>();
        // Unchanged data ends the update with success and no database write or publish, though
        // IsChangeAsync may still refresh the sync-items record.
        if (!await IsChangeAsync(item, cancellationToken))
            return true;
        var result = false;
        if (item.HasVal())
        {
            // Null properties of the mapped request are skipped, so a partial request leaves those
            // columns as they are.
            var qty = await _repository.AsUpdateable(item)
                .IgnoreColumns(ignoreAllNullColumns: true)
                .ExecuteCommandAsync(cancellationToken);
            result = qty > 0;
            if (result)
            {
                // Re-recording the MD5 after the write makes the next IsChangeAsync compare
                // against the latest data.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 判断数据是否修改
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<bool> IsChangeAsync(PatientCheckoutDetail item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.D1000);
        //1、判断数据是否修改
        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest() { TableName=TableNames.PatientCheckoutDetail, ProviderName = item.ProviderName, OutId = item.OutId}, cancellationToken);
        //2、判断源数据Md5与原始数据是否相同【原始数据未修改】
        var oldOrgMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest() { TableName = TableNames.PatientCheckoutDetail, ProviderName = item.ProviderName, OutId = item.OutId }, cancellationToken);
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        //相同时判断源数据是否修改
        if (!result)
        {
            // Even when the data hash matches, a blank or differing origin MD5 in the sync-items
            // store is refreshed from the item, while the method still reports no change.
            if (string.IsNullOrWhiteSpace(oldOrgMd5) || !string.Equals(oldOrgMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 设置同步项目
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private Task<bool> SetSyncItemAsync(PatientCheckoutDetail item, CancellationToken cancellationToken = default)
    {
        if (item == null)
            Oops.Oh(ErrorCode.D1000);
        // The record is keyed by table name and local Id and also holds the external
        // ProviderName/OutId pair, which IsChangeAsync uses to find it; the client's bool result
        // is not checked by the callers.
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
        {
            TableName = TableNames.PatientCheckoutDetail,
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }

    /// <summary>
    /// 发送事件总线
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task PushSyncAsync(PatientCheckoutDetail item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
            return;
        // The item is cloned so that replacing CheckoutId with the parent's business id does not
        // alter the caller's entity.
        var newItem = item.Clone();
        if (newItem.CheckoutId > 0)
        {
            // A positive CheckoutId is a local PatientCheckout Id and is swapped for the business
            // id stored for that parent; if the parent has none yet (0 or less), nothing is
            // published, and SyncUnfinishedAsync can pick the row up later while its status is not
            // Success.
            newItem.CheckoutId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.PatientCheckout, TableId = item.CheckoutId }, cancellationToken);
            if (newItem.CheckoutId <= 0)
                return;
        }
        // The message carries the local Id, the row's BusinessId and the data mapped from
        // PatientCheckoutDetail to the configured request type; ResultEventId names the
        // SetSyncResult event, matching SetSyncResultAsync, which stores the outcome.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = TableNames.PatientCheckoutDetail,
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.PatientCheckoutDetail:SetSyncResult",
            Data = newItem.Adapt(_sourceType, _destinationType)
        }, cancellationToken);
    }
}
