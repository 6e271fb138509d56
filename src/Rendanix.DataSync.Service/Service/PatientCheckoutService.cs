/*
 * Serves patient checkout records over HTTP: paging, listing, single fetch, upsert by id or by the
 * ProviderName plus OutId pair, soft removal, and updates to report file type, sync status and
 * sync result. Upserts flow from SetAsync into AddAsync or UpdateAsync, which reject a duplicate
 * ProviderName plus OutId, record an MD5 fingerprint in the sync-items store through
 * ISyncItemsClient, and then call PushSyncAsync. PushSyncAsync swaps local foreign ids for
 * business ids from that store and publishes the row on the configured event id, naming a result
 * event that ends in SetSyncResult. SetSyncResultAsync stores the returned BusinessId and mirrors
 * it into the sync-items store. SyncUnfinishedAsync re-pushes rows not yet marked Synced. The
 * "PatientCheckout" sync setting is read once in the constructor, and when it is missing or
 * invalid every push is skipped.
 */
using Rendanix.CAP;
using Rendanix.DataAccess;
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
using Furion.FriendlyException;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System.ComponentModel;
using Mapster;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人检验信息服务类
/// </summary>
[Description("病人检验信息服务类"), DisplayName("病人检验信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class PatientCheckoutService : IPatientCheckoutService, IDynamicApiController, ITransient
{
    private readonly IServiceProvider _provider;

    /// <summary>
    /// Repository for PatientCheckout rows; every query, insert and update in this class goes
    /// through it.
    /// </summary>
    private readonly ISqlSugarRepository<PatientCheckout> _repository;

    /// <summary>
    /// Client for the sync-items store, which keeps per-table fingerprints, origin MD5 values and
    /// local-id to business-id mappings.
    /// </summary>
    private readonly ISyncItemsClient _syncItemsClient;

    /// <summary>
    /// 同步事件配置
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
    /// 事件id
    /// </summary>
    private readonly string _syncEventId;

    /// <summary>
    /// 批次大小
    /// </summary>
    private readonly int _batchSize;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="repository"></param>
    /// <param name="provider"></param>
    /// <param name="syncItemsClient"></param>
    /// <param name="syncOptions"></param>
    public PatientCheckoutService(IServiceProvider provider, ISqlSugarRepository<PatientCheckout> repository, ISyncItemsClient syncItemsClient, IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;

        _syncItemsClient = syncItemsClient;

        _sourceType = typeof(PatientCheckout);
        // A batch size of 0 or less puts no limit on how many rows SyncUnfinishedAsync loads per
        // call.
        _batchSize = syncOptions.Value.BatchSize;
        // The options indexer is keyed by table name and may give null.
        _syncSetting = syncOptions.Value?["PatientCheckout"];
        // Destination type and event id are set only for a present, valid setting; otherwise they
        // stay null, and PushSyncAsync and SyncUnfinishedAsync test the same condition before
        // using them.
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }

        _repository = repository;
    }

    /// <summary>
    /// 获取病人检验信息分页列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取病人检验信息分页列表")]
    [ApiDescriptionSettings(Name = "page"), HttpGet]
    public virtual async Task<IPagedList<PatientCheckoutItemResponse>> PageAsync([FromQuery] PagePatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        // OrderBuilder builds the sort from the request, with "Id" passed alongside, before the
        // query is paged and projected to item responses.
        return await _repository.AsQueryable()
                                .OrderBuilder(request, "", "Id")
                                .ToPagedListAsync<PatientCheckout, PatientCheckoutItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取病人检验信息列表
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取病人检验信息列表")]
    public virtual async Task<IEnumerable<PatientCheckoutItemResponse>> GetListAsync([FromQuery] ListPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        // No request field reaches this query, so it returns every row the repository yields,
        // newest ModifyTime first.
        return await _repository.AsQueryable()
                                .OrderByDescending(x => x.ModifyTime)
                                .Select<PatientCheckoutItemResponse>()
                                .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条病人检验信息对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取单条病人检验信息对象实例")]
    [ApiDescriptionSettings(Name = "Get"), HttpGet]
    public virtual Task<PatientCheckoutResponse> GetAsync([FromQuery] KeyPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        // When no row has the Id, SqlSugar's First gives the default, so the caller receives null
        // rather than an error.
        return _repository.AsQueryable()
                                      .Where(x => x.Id == request.Id)
                                      .Select<PatientCheckoutResponse>()
                                      .FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置病人检验信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人检验信息")]
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "Set"), HttpPost]
    public virtual async Task<bool> SetAsync(SetPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        var result = false;

        // A zero Id with both natural-key parts resolves the Id from an existing row; if none
        // matches, FirstAsync on a long gives 0 and the request falls through to an insert.
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            request.Id = await _repository.AsQueryable()
                .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id)
                .FirstAsync(cancellationToken);
        }

        // Only a positive Id that exists goes to update; 0, a negative Id or an unknown Id goes to
        // AddAsync.
        var has = request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);

        if (has)
        {
            // UpdateAsync may return true without writing anything when the fingerprint shows no
            // change.
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            (result, _) = await AddAsync(request, cancellationToken);
        }
        return result;
    }

    /// <summary>
    /// 设置病人检验信息检查报告文件数据方式
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人检验信息检查报告文件数据方式")]
    [ApiDescriptionSettings(Name = "SetReportFileType"), HttpPost]
    public virtual async Task<bool> SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default)
    {
        // A null request fails with D1000, the same as the other endpoints.
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        // Values outside the ReportFileType members fail with D1047 before any read.
        if (!Enum.IsDefined(typeof(ReportFileType), request.ReportFileType))
        {
            throw Oops.Oh(ErrorCode.D1047);
        }
        // Starts true, so an Id with no row returns true and changes nothing.
        var result = true;

        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // The loaded row is written back with only ReportFileType changed; IgnoreColumns(true)
            // leaves null-valued columns out of the update.
            var rows = await _repository.AsUpdateable(item)
               .ReSetValue(x =>
               {
                   x.ReportFileType = request.ReportFileType;
               })
               .IgnoreColumns(true)
               .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人检验信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人检验信息同步状态")]
    [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        // Only defined SyncStatus values are accepted; anything else fails with D1047.
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.D1047);
        }
        var result = true;

        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Same load-modify-write pattern as SetReportFileTypeAsync, touching only SyncStatus.
            var rows = await _repository.AsUpdateable(item)
               .ReSetValue(x =>
               {
                   x.SyncStatus = request.SyncStatus;
               })
               .IgnoreColumns(true)
               .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
        }
        return result;
    }

    /// <summary>
    /// 设置病人检验信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人检验信息同步结果")]
    [UnitOfWork]
    [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.D1047);
        }
        var result = true;

        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Status, BusinessId and the business sync time from the request are written together
            // in one update.
            var rows = await _repository.AsUpdateable(item)
               .ReSetValue(x =>
               {
                   x.SyncStatus = request.SyncStatus;
                   x.BusinessId = request.BusinessId;
                   x.SyncBusinessTime = request.SyncTime;
               })
               .IgnoreColumns(true)
               .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
            // The BusinessId is mirrored into the sync-items store only after the row update
            // succeeds; a false from the client turns the return value false but raises no
            // exception, so the row update stands.
            if (result)
            {
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest
                {
                    TableName = nameof(PatientCheckout),
                    TableId = request.Id,
                    BusinessId = request.BusinessId
                }, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 同步病人检验信息未完成的任务
    /// </summary>
    /// <param name="dateTime">截至时间</param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步病人检验信息未完成的任务")]
    [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // With no valid sync setting there is nothing to push, and the call reports success.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return true;
        }
        var result = false;

        try
        {
            // Picks rows not yet Synced, optionally only those with LatestTime at or before the
            // cutoff, oldest first, so a batch limit takes the oldest. Example: batch size 100
            // with 250 pending rows pushes the 100 oldest; rows whose push is skipped keep their
            // status and are picked again next call.
            var query = _repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.Synced)
                                               .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                                               .OrderBy(u => u.LatestTime);
            if (_batchSize > 0)
            {
                query = query.Take(_batchSize);
            }
            var items = await query.ToListAsync(cancellationToken);
            foreach (var item in items)
            {
                // Rows are pushed one after another; the first exception ends the loop.
                await PushSyncAsync(item, cancellationToken);
            }
            result = true;
        }
        catch (Exception)
        {
            // Any failure is rethrown as this single friendly error, and the original exception is
            // not passed on.
            throw Oops.Oh("同步病人检验信息未完成的任务失败");
        }
        return result;
    }

    /// <summary>
    /// 删除病人检验信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("删除病人检验信息")]
    [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        // A missing row fails with D1005 instead of returning false.
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (!entity.HasVal())
        {
            throw Oops.Oh(ErrorCode.D1005);
        }
        // Removal goes through FakeDeleteAsync; true when it reports at least one affected row.
        return await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
    }

    private async Task<(bool, long)> AddAsync(SetPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }

        // ProviderName plus OutId must be unique across rows; a repeat fails with D1009.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.D1009);
        }
        // Mapster maps the request onto a new entity, Id included.
        var item = request.Adapt<PatientCheckout>();
        var result = false;

        if (item.HasVal())
        {
            // Success needs InsertAsync to return true and the entity to carry a positive Id
            // afterwards.
            if (await _repository.InsertAsync(item, cancellationToken))
            {
                result = item.Id > 0;
            }
            // The fingerprint is stored before pushing, so it is recorded even when PushSyncAsync
            // returns early.
            if (result)
            {
                //添加同步项
                await SetSyncItemAsync(item, cancellationToken);

                await PushSyncAsync(item, cancellationToken);
            }
        }
        // The new Id is returned only on success, otherwise 0.
        return (result, result ? item.Id : 0);
    }

    private async Task<bool> UpdateAsync(SetPatientCheckoutRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null)
        {
            throw Oops.Oh(ErrorCode.D1000);
        }
        // Same uniqueness rule as AddAsync, but the row being updated is excluded from the check.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.D1009);
        }
        var item = request.Adapt<PatientCheckout>();

        // An unchanged fingerprint ends the update early and reports success, with no row write
        // and no push.
        if (!await IsChangeAsync(item, cancellationToken))
        {
            return true;
        }
        var result = false;

        if (item.HasVal())
        {
            // The mapped entity is written over the row, skipping its null-valued columns.
            var rows = await _repository.AsUpdateable(item)
                .IgnoreColumns(true)
                .ExecuteCommandAsync(cancellationToken);
            result = rows > 0;
            // After a successful write the stored fingerprint is refreshed before the push, so the
            // next identical request counts as unchanged.
            if (result)
            {
                //修改同步项
                await SetSyncItemAsync(item, cancellationToken);

                await PushSyncAsync(item, cancellationToken);
            }
        }
        return result;
    }

    private async Task<bool> IsChangeAsync(PatientCheckout item, CancellationToken cancellationToken = default)
    {
        if (item == null)
        {
            Oops.Oh(ErrorCode.D1000);
        }
        //与已记录的同步项比较数据是否有更新
        string newMD5 = item.ToMD5();

        // The stored fingerprint is looked up by table name and the ProviderName plus OutId pair,
        // not by row Id.
        string oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest
        {
            TableName = nameof(PatientCheckout),
            ProviderName = item.ProviderName!,
            OutId = item.OutId!
        }, cancellationToken);

        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest
        {
            TableName = nameof(PatientCheckout),
            ProviderName = item.ProviderName!,
            OutId = item.OutId!
        }, cancellationToken);

        // Compared case-insensitively. When the store has no fingerprint, a fresh hash never
        // equals the missing value, so the record counts as changed.
        bool result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
        if (result == false)
        {
            // For unchanged data whose stored origin MD5 is blank or differs from the entity's,
            // only the sync item is rewritten; the row is not written and nothing is pushed.
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                await SetSyncItemAsync(item, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// Stores the same ToMD5 value that IsChangeAsync compares against, along with table name, row
    /// Id, natural key and OriginMd5.
    /// </summary>
    private Task<bool> SetSyncItemAsync(PatientCheckout item, CancellationToken cancellationToken = default)
    {
        if (item == null)
        {
            Oops.Oh(ErrorCode.D1000);
        }
        //添加同步项
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest
        {
            TableName = nameof(PatientCheckout),
            TableId = item.Id,
            ProviderName = item.ProviderName!,
            OutId = item.OutId!,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5
        }, cancellationToken);
    }

    private async Task PushSyncAsync(PatientCheckout item, CancellationToken cancellationToken = default)
    {
        // Without a valid sync setting the destination type and event id are unset, so nothing is
        // published.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return;
        }
        //推送数据
        var newItem = item.Clone();
        // Each lookup reads the local id from item and sets the translated id on the cloned
        // object. A positive foreign id must map to a positive business id or the push is dropped.
        // Example: AuditDoctorId 42 with no UserInfo mapping returns here, and the row waits for
        // SyncUnfinishedAsync. Ids of 0 are left as 0 without a lookup.
        if (newItem.AuditDoctorId > 0)
        {
            newItem.AuditDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.UserInfo,
                TableId = item.AuditDoctorId
            }, cancellationToken);
            if (newItem.AuditDoctorId <= 0) return;
        }

        // The hospitalization id is looked up in the PatientBeHospitalized table.
        if (newItem.BeHospitalizedId > 0)
        {
            newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.PatientBeHospitalized,
                TableId = item.BeHospitalizedId
            }, cancellationToken);
            if (newItem.BeHospitalizedId <= 0) return;
        }

        // Doctor ids, here and for the sending doctor below, map through the UserInfo table.
        if (newItem.OperateDoctorId > 0)
        {
            newItem.OperateDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.UserInfo,
                TableId = item.OperateDoctorId
            }, cancellationToken);
            if (newItem.OperateDoctorId <= 0) return;
        }

        // Organization ids, here and for OrgId and SendOrgId below, map through the Organization
        // table.
        if (newItem.OperateOrgId > 0)
        {
            newItem.OperateOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.Organization,
                TableId = item.OperateOrgId
            }, cancellationToken);
            if (newItem.OperateOrgId <= 0) return;
        }

        if (newItem.OrgId > 0)
        {
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.Organization,
                TableId = item.OrgId
            }, cancellationToken);
            if (newItem.OrgId <= 0) return;
        }

        if (newItem.SendDoctorId > 0)
        {
            newItem.SendDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.UserInfo,
                TableId = item.SendDoctorId
            }, cancellationToken);
            if (newItem.SendDoctorId <= 0) return;
        }

        if (newItem.SendOrgId > 0)
        {
            newItem.SendOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
            {
                TableName = TableNames.Organization,
                TableId = item.SendOrgId
            }, cancellationToken);
            if (newItem.SendOrgId <= 0) return;
        }

        // Publishes on the configured event id. Data is mapped from PatientCheckout to the
        // configured request type with Mapster. The message carries the local Id, the current
        // BusinessId and the result event id tied to SetSyncResult.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>
        {
            Id = newItem.Id,
            TableName = nameof(PatientCheckout),
            BusinessId = newItem.BusinessId,
            ResultEventId = "Rendanix.DataSync.PatientCheckout:SetSyncResult",
            Data = newItem.Adapt(_sourceType, _destinationType),
        }, cancellationToken);

    }
}
