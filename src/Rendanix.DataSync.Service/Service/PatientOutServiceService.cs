/*
 * Stores patient outpatient records through a SqlSugar repository, exposes them as dynamic API
 * endpoints, and publishes new or changed records to the message center for downstream sync.
 * SetAsync looks up an existing row by id or by ProviderName plus OutId, then adds or updates it.
 * Both paths check that this key pair is unique, write the row, save an MD5 snapshot through the
 * sync items client and call PushSyncAsync. That method maps local foreign ids to business ids and
 * publishes the record. Results come back through SetSyncResultAsync. SyncUnfinishedAsync
 * re-pushes records whose status is not success, and pushing does nothing unless the constructor
 * found a valid "PatientOutService" sync setting.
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
using Furion;
using Furion.DatabaseAccessor;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System.ComponentModel;
namespace Rendanix.DataSync.Service;
/// <summary>
/// 病人门诊信息服务类
/// </summary>
[Description("病人门诊信息服务类")]
[DisplayName("病人门诊信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class PatientOutServiceService : IPatientOutServiceService, IDynamicApiController, ITransient
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<PatientOutService> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Null when the options hold no "PatientOutService" entry; every sync path checks this and
    /// IsValid before using the fields that depend on it.
    /// </summary>
    private readonly SysncSetting _syncSetting;
    /// <summary>
    /// Source and destination of the Mapster conversion applied to the published payload.
    /// </summary>
    private readonly Type _sourceType;
    private readonly Type _destinationType;
    /// <summary>
    /// Message-center event that outgoing sync requests are published to.
    /// </summary>
    private readonly string _syncEventId;
    /// <summary>
    /// Maximum rows loaded per SyncUnfinishedAsync call; zero or negative means no limit.
    /// </summary>
    private readonly int _batchSize;
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    /// <param name="syncItemsClient"></param>
    /// <param name="syncOptions"></param>
    public PatientOutServiceService(IServiceProvider provider,
        ISqlSugarRepository<PatientOutService> repository,
        ISyncItemsClient syncItemsClient,
        IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientOutService);
        _batchSize = syncOptions.Value.BatchSize;
        _syncSetting = syncOptions.Value?["PatientOutService"];
        // The destination type and event id stay null unless the setting is valid, matching the
        // guard in PushSyncAsync, so publishing never reads them unset.
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }
    /// <summary>
    /// 获取病人门诊信息分页列表
    /// </summary>
    /// <param name="request">查询请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>分页实体数据</returns>
    [DisplayName("获取病人门诊信息分页列表")]
    [HttpGet]
    [ApiDescriptionSettings(Name = "page")]
    public virtual async Task<IPagedList<PatientOutServiceItemResponse>> PageAsync(
        [FromQuery] PagePatientOutServiceRequest request,
        CancellationToken cancellationToken = default)
    {
        // Ordering is built from the request before the query is paged and projected into response
        // items.
        return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<PatientOutService, PatientOutServiceItemResponse>(request, cancellationToken);
    }
    /// <summary>
    /// 获取病人门诊信息列表
    /// </summary>
    /// <param name="request">查询请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>实体列表</returns>
    [DisplayName("获取病人门诊信息列表")]
    public virtual async Task<IEnumerable<PatientOutServiceItemResponse>> GetListAsync(
        [FromQuery] ListPatientOutServiceRequest request,
        CancellationToken cancellationToken = default)
    {
        // Returns every row, most recently modified first, projected into list items.
        return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<PatientOutServiceItemResponse>().ToListAsync(cancellationToken);
    }
    /// <summary>
    /// 获取单条病人门诊信息对象实例
    /// </summary>
    /// <param name="request">查询请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>单条实体对象</returns>
    [DisplayName("获取单条病人门诊信息对象实例")]
    [HttpGet]
    [ApiDescriptionSettings(Name = "Get")]
    public virtual Task<PatientOutServiceResponse> GetAsync(
        [FromQuery] KeyPatientOutServiceRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        // Looks up by primary key only and projects straight into the response type.
        return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<PatientOutServiceResponse>().FirstAsync(cancellationToken);
    }
    /// <summary>
    /// 设置病人门诊信息
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>设置结果</returns>
    [DisplayName("设置病人门诊信息")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "Set")]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientOutServiceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        bool result = false;
        // With no id but a full natural key, the id is taken from any existing row with that
        // ProviderName and OutId. For example, Id 0, ProviderName "A" and OutId "X" matching row
        // 17 sets request.Id to 17 and takes the update path.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);
        }
        // A positive id must still exist in the table; a stale id falls through to the add path.
        bool exist = request.Id > 0;
        if (exist)
        {
            exist = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        }
        if (exist)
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
    /// 设置病人门诊信息贫困户类别
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>设置结果</returns>
    [DisplayName("设置病人门诊信息贫困户类别")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "SetPatientType")]
    public virtual async Task<bool> SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        // Rejects numeric values that match no PatientType member.
        if (!Enum.IsDefined(typeof(PatientType), request.PatientType))
        {
            throw Oops.Oh(ErrorCode.number_conversion_error);
        }
        // Starts true, so a missing row reports success without writing anything.
        bool result = true;
        var data = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (data.HasVal())
        {
            // Only PatientType is reset on the loaded entity, and null columns are skipped in the
            // update.
            var count = await _repository.AsUpdateable(data)
                .ReSetValue(x =>
                {
                    x.PatientType = request.PatientType;
                })
                .IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }
    /// <summary>
    /// 设置病人门诊信息同步状态
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>设置结果</returns>
    [DisplayName("设置病人门诊信息同步状态")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "SetSyncStatus")]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        // Same validation as SetPatientTypeAsync, applied to the SyncStatus enum.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.number_conversion_error);
        }
        // A missing row again counts as success with no write.
        bool result = true;
        var data = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (data.HasVal())
        {
            var count = await _repository.AsUpdateable(data)
                .ReSetValue(x =>
                {
                    x.SyncStatus = request.SyncStatus;
                })
                .IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }
        return result;
    }
    /// <summary>
    /// 设置病人门诊信息同步结果
    /// </summary>
    /// <param name="request">请求参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>设置结果</returns>
    [DisplayName("设置病人门诊信息同步结果")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "SetSyncResult")]
    [UnitOfWork]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        // The status must be a defined SyncStatus member before anything is written.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.number_conversion_error);
        }
        bool result = true;
        var data = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (data.HasVal())
        {
            // The local row takes the status, business id and sync time in a single update inside
            // the unit of work.
            var count = await _repository.AsUpdateable(data)
                .ReSetValue(x =>
                {
                    x.SyncStatus = request.SyncStatus;
                    x.BusinessId = request.BusinessId;
                    x.SyncBusinessTime = request.SyncTime;
                })
                .IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = count > 0;
            // The business id goes to the sync item store only when the local update touched a
            // row. The result is true only if both writes succeed.
            if (result)
            {
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                {
                    TableName = "PatientOutService",
                    TableId = request.Id,
                    BusinessId = request.BusinessId
                }, cancellationToken);
            }
        }
        return result;
    }
    /// <summary>
    /// 同步病人门诊信息未完成的任务
    /// </summary>
    /// <param name="dateTime">时间条件</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>同步结果</returns>
    [DisplayName("同步病人门诊信息未完成的任务")]
    [HttpPost]
    [ApiDescriptionSettings(Name = "SyncUnfinished")]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // With no valid sync setting there is nothing to push, so the call reports success.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return true;
        }
        bool result = false;
        try {
            // Selects records not yet synced successfully, optionally limited to those last
            // touched at or before dateTime, oldest first so the backlog drains in order.
            var query = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.success)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, SqlSugar.OrderByType.Asc);

            // A positive batch size caps how many rows one call handles. For example, a size of 50
            // with 120 pending rows pushes the 50 oldest.
            if (_batchSize > 0)
            {
                query = query.Take(_batchSize);
            }

            var items = await query.ToListAsync(cancellationToken);

            foreach (var item in items)
            {
                // Pushes run one after another. Each push may call SetSyncResultAsync for records
                // it skips.
                await PushSyncAsync(item, cancellationToken);
            }

            result = true;
        }
        catch (Exception)
        {
            // Any failure during the query or a push is rethrown as one friendly error with this
            // message.
            throw Oops.Oh("同步病人门诊信息未完成的任务失败");
        }
        return result;
    }
    /// <summary>
    /// 删除病人门诊信息
    /// </summary>
    /// <param name="request">删除参数</param>
    /// <param name="cancellationToken">取消异步标识</param>
    /// <returns>删除结果</returns>
    [DisplayName("删除病人门诊信息")]
    [HttpDelete]
    [ApiDescriptionSettings(Name = "Delete")]
    public virtual async Task<bool> DeleteAsync(
        [FromQuery] KeyPatientOutServiceRequest request,
        CancellationToken cancellationToken = default)
    {
        if (request == null) throw Oops.Oh(ErrorCode.invalid_request);
        var data = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // Unlike the Set methods, a missing row here raises data_absence instead of returning a
        // result.
        if (!data.HasVal())
        {
            throw Oops.Oh(ErrorCode.data_absence);
        }
        // Success means the delete call reported at least one affected row.
        return await _repository.FakeDeleteAsync(data, cancellationToken) > 0;
    }
    #region private
    private async Task<(bool, long)> AddAsync(SetPatientOutServiceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.invalid_request);
        }
        // ProviderName plus OutId identifies a record from its source and may exist only once.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.ide_exists);
        }
        // Mapster maps the request onto a new entity.
        var item = request.Adapt<PatientOutService>();
        bool result = false;
        if (item.HasVal())
        {
            result = await _repository.InsertAsync(item, cancellationToken);
            if (result)
            {
                // The insert must also have given the entity a positive id, because the sync item
                // and the published message are keyed by it.
                result = item.Id > 0;
            }
            if (result)
            {
                // The MD5 snapshot is saved before publishing, so later change checks compare
                // against the data that was sent.
                await SetSyncItemAsync(item, cancellationToken);
                await PushSyncAsync(item, cancellationToken);
            }
        }
        // The new id is returned only on success; otherwise it is zero.
        return (result, result ? item.Id : 0);
    }
    private async Task<bool> UpdateAsync(SetPatientOutServiceRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.invalid_request);
        }
        // The uniqueness check leaves out the row being updated, so it may keep its own key pair.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.ide_exists);
        }
        var item = request.Adapt<PatientOutService>();
        // When the payload hash matches the stored snapshot, nothing is written or pushed, and the
        // call still reports success.
        if (!await IsChangeAsync(item, cancellationToken))
        {
            return true;
        }
        bool result = false;
        if (item.HasVal())
        {
            // Writes the whole mapped entity by id, skipping columns whose value is null.
            var count = await _repository.AsUpdateable(item)
                .IgnoreColumns(true)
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
    private async Task<bool> IsChangeAsync(PatientOutService item, CancellationToken cancellationToken = default)
    {
        if (item == null) Oops.Oh(ErrorCode.invalid_request);
 
        // Hashes the incoming entity and fetches the stored data hash and origin hash for the same
        // table, provider and OutId.
        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest()
        {
            TableName = "PatientOutService",
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest()
        {
            TableName = "PatientOutService",
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);
        // Hashes are compared without regard to case. For example, "AB12" against a stored "ab12"
        // counts as unchanged.
        var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        if (!result)
        {
            // When the data is unchanged but the stored origin hash is blank or differs from the
            // item's, only the snapshot is refreshed and nothing is published.
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }
        return result;
    }
    private Task<bool> SetSyncItemAsync(PatientOutService item, CancellationToken cancellationToken = default)
    {
        if (item == null) Oops.Oh(ErrorCode.invalid_request);
        // Saves the local id, natural key, current data hash and origin hash under the
        // "PatientOutService" table name.
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
        {
            TableName = "PatientOutService",
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }
    private async Task PushSyncAsync(PatientOutService item, CancellationToken cancellationToken = default)
    {
        // Publishing is skipped entirely without a valid sync setting.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return;
        }

        // Travels with each published request as the event on which results for this table are
        // reported back.
        const string resultEventId = "Rendanix.DataSync.PatientOutService:SetSyncResult";
        var minDate = new DateTime(1900, 1, 1);

        // A record with no patient, or a clinic time on or before 1900-01-01, is not published. It
        // is marked success with business id 0 so SyncUnfinishedAsync no longer selects it.
        if (item.PatientId <= 0 || item.ClinicTime <= minDate)
        {
            await SetSyncResultAsync(new SyncResultRequest()
            {
                Id = item.Id,
                BusinessId = 0,
                SyncStatus = SyncStatus.success,
                SyncTime = DateTime.Now,
                ResultEventId = resultEventId,
            }, cancellationToken);
            return;
        }

        // The lookups below read the local ids from item, while the translated business ids are
        // written to newItem.
        var newItem = item.Clone();
        if (newItem.DutyDoctorId > 0)
        {
            // A doctor id is replaced by whatever the sync item store returns as the UserInfo
            // business id.
            newItem.DutyDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.UserInfo,
                TableId = item.DutyDoctorId,
            }, cancellationToken);
        }
        if (newItem.OrgId > 0)
        {
            // Organization ids are translated through the same store under the Organization table.
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.Organization,
                TableId = item.OrgId,
            }, cancellationToken);
        }
        if (newItem.PatientId > 0)
        {
            // The patient id is translated the same way under the PatientInfo table.
            newItem.PatientId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.PatientInfo,
                TableId = item.PatientId,
            }, cancellationToken);
            // Without a patient business id the record is not published and its status is left
            // unchanged. If it is not yet success, SyncUnfinishedAsync will select it again.
            if (newItem.PatientId <= 0)
            {
                return;
            }
        }

        // Publishes the translated record converted to the configured request type, with the local
        // id and the current business id.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = "PatientOutService",
            BusinessId = newItem.BusinessId,
            ResultEventId = resultEventId,
            Data = newItem.Adapt(_sourceType, _destinationType)
        }, cancellationToken);
    }
    #endregion private
}
