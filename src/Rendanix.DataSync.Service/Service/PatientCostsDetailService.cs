/*
 * Serves HTTP endpoints that read, write and soft-update patient cost detail rows through a
 * SqlSugar repository, and hands each written row to a sync center. SetAsync finds an existing row
 * by Id or by ProviderName plus OutId, then routes to AddAsync or UpdateAsync. Both store the row,
 * record its MD5 snapshot through the sync items client, and call PushSyncAsync. PushSyncAsync
 * swaps local foreign keys for business ids and publishes a message under the configured event id.
 * The per-table sync setting read in the constructor gates every push: without a valid setting,
 * PushSyncAsync and SyncUnfinishedAsync do nothing.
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
using Rendanix.Service;
using Furion;
using Furion.DatabaseAccessor;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Options;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace Rendanix.DataSync.Service;

/// <summary>
/// 病人费用明细信息服务类
/// </summary>
[DisplayName("病人费用明细信息服务类")]
[Description("病人费用明细信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class PatientCostsDetailService : IDynamicApiController, IPatientCostsDetailService
{
    private readonly IServiceProvider _provider;
    private readonly ISqlSugarRepository<PatientCostsDetail> _repository;
    private readonly ISyncItemsClient _syncItemsClient;
    /// <summary>
    /// Setting looked up by the entity name; when it is null or invalid, pushing is switched off.
    /// </summary>
    private readonly SysncSetting _syncSetting;
    /// <summary>
    /// Source and destination types used by Adapt in PushSyncAsync to turn the entity into the
    /// configured request type.
    /// </summary>
    private readonly Type _sourceType;
    private readonly Type _destinationType;
    /// <summary>
    /// Event id the push message is published under; it is assigned only when the sync setting is
    /// valid.
    /// </summary>
    private readonly string _syncEventId;
    /// <summary>
    /// Upper limit on rows per SyncUnfinishedAsync run; zero or a negative value means no limit.
    /// </summary>
    private readonly int _batchSize;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="provider"></param>
    /// <param name="repository"></param>
    /// <param name="syncItemsClient"></param>
    /// <param name="syncOptions"></param>
    public PatientCostsDetailService(IServiceProvider provider, 
        ISqlSugarRepository<PatientCostsDetail> repository, 
        ISyncItemsClient syncItemsClient,
        IOptions<SyncSettingsOptions> syncOptions)
    {
        _provider = provider;
        _syncItemsClient = syncItemsClient;
        _sourceType = typeof(PatientCostsDetail);
        _batchSize = syncOptions.Value.BatchSize;
        _syncSetting = syncOptions.Value?[nameof(PatientCostsDetail)];
        // _destinationType and _syncEventId stay null otherwise; PushSyncAsync checks the same
        // condition before it uses them.
        if (_syncSetting != null && _syncSetting.IsValid())
        {
            _destinationType = _syncSetting.RequestType;
            _syncEventId = _syncSetting.EventId;
        }
        _repository = repository;
    }

    /// <summary>
    /// 获取病人费用明细信息分页列表
    /// </summary>
    /// <returns></returns>
    [DisplayName("获取病人费用明细信息分页列表")]
    [ApiDescriptionSettings(Name = "page")]
    [HttpGet]
    public virtual async Task<IPagedList<PatientCostsDetailItemResponse>> PageAsync([FromQuery] PagePatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        // OrderBuilder applies the sort taken from the request, then ToPagedListAsync pages the
        // query and projects each row to the item response.
        return await _repository.AsQueryable()
            .OrderBuilder(request)
            .ToPagedListAsync<PatientCostsDetail, PatientCostsDetailItemResponse>(request, cancellationToken);
    }

    /// <summary>
    /// 获取病人费用明细信息列表
    /// </summary>
    /// <returns></returns>
    [DisplayName("获取病人费用明细信息列表")]
    public virtual async Task<IEnumerable<PatientCostsDetailItemResponse>> GetListAsync([FromQuery] ListPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        // Returns every row, newest ModifyTime first, projected to the item response type.
        return await _repository.AsQueryable()
            .OrderByDescending(x => x.ModifyTime)
            .Select<PatientCostsDetailItemResponse>()
            .ToListAsync(cancellationToken);
    }

    /// <summary>
    /// 获取单条病人费用明细信息对象实例
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("获取单条病人费用明细信息对象实例")]
    [ApiDescriptionSettings(Name = "Get")]
    [HttpGet]
    public virtual Task<PatientCostsDetailResponse> GetAsync([FromQuery] KeyPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<PatientCostsDetailResponse>().FirstAsync(cancellationToken);
    }

    /// <summary>
    /// 设置病人费用明细信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用明细信息")]
    [ApiDescriptionSettings(Name = "Set")]
    [HttpPost]
    [UnitOfWork]
    public virtual async Task<bool> SetAsync(SetPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        var result = false;

        // 业务ID优先，没有就判断业务唯一（医疗机构编码+业务编号）
        if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
        {
            // If no row has this ProviderName and OutId, the projected Id comes back as 0 and the
            // add path is taken. For example, provider "A" with OutId "x" matching row 42 sets Id
            // to 42, and the call becomes an update.
            request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                .Select(x => x.Id).FirstAsync(cancellationToken);
        }
        var update = request.Id > 0;
        if (update)
        {
            // A positive Id that no longer exists in the table falls through to AddAsync instead
            // of failing.
            update = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
        }
        if (update)
        {
            result = await UpdateAsync(request, cancellationToken);
        }
        else
        {
            // Only the success flag is returned; the new Id in Item2 is dropped.
            result = (await AddAsync(request, cancellationToken)).Item1;
        }
        return result;
    }

    /// <summary>
    /// 设置病人费用明细信息医保类型
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用明细信息医保类型")]
    [ApiDescriptionSettings(Name = "SetMedicareType")]
    [HttpPost]
    public virtual async Task<bool> SetMedicareTypeAsync(SetMedicareTypeRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        // Rejects numeric values that have no named member in MedicareType.
        if (!Enum.IsDefined(typeof(MedicareType), request.MedicareType))
        {
            throw Oops.Oh(ErrorCode.状态值异常);
        }
        // Starts as true, so an Id with no matching row reports success without writing anything.
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // ReSetValue applies the new value to the loaded entity. IgnoreColumns(true, …) leaves
            // null properties out of the UPDATE, so the other columns are rewritten with their
            // loaded values.
            var count = await _repository.AsUpdateable(item).ReSetValue(x =>
            {
                x.MedicareType = request.MedicareType;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }

        return result;
    }

    /// <summary>
    /// 设置病人费用明细信息费用来源
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用明细信息费用来源")]
    [ApiDescriptionSettings(Name = "SetCostsRootIn")]
    [HttpPost]
    public virtual async Task<bool> SetCostsRootInAsync(SetCostsRootInRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        if (!Enum.IsDefined(typeof(CostsRootIn), request.CostsRootIn))
        {
            throw Oops.Oh(ErrorCode.状态值异常);
        }
        // As in SetMedicareTypeAsync, a missing row counts as success.
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            var count = await _repository.AsUpdateable(item).ReSetValue(x =>
            {
                x.CostsRootIn = request.CostsRootIn;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }

        return result;
    }
    

    /// <summary>
    /// 设置病人费用明细信息同步状态
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用明细信息同步状态")]
    [ApiDescriptionSettings(Name = "SetSyncStatus")]
    [HttpPost]
    public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.状态值异常);
        }
        // Same load-then-update pattern as the other status setters; a missing row returns true.
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            var count = await _repository.AsUpdateable(item).ReSetValue(x =>
            {
                x.SyncStatus = request.SyncStatus;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = count > 0;
        }

        return result;
    }

    /// <summary>
    /// 设置病人费用明细信息同步结果
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("设置病人费用明细信息同步结果")]
    [ApiDescriptionSettings(Name = "SetSyncResult")]
    [HttpPost]
    [UnitOfWork]
    public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
        {
            throw Oops.Oh(ErrorCode.状态值异常);
        }
        var result = true;
        var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        if (item.HasVal())
        {
            // Writes status, business id and sync time in one UPDATE; null properties are skipped.
            var count = await _repository.AsUpdateable(item).ReSetValue(x =>
            {
                x.SyncStatus = request.SyncStatus;
                x.BusinessId = request.BusinessId;
                x.SyncBusinessTime = request.SyncTime;
            }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
            result = count > 0;

            if (result)
            {
                // The business id is recorded with the sync items client only after the local
                // update succeeds. Its result is ANDed in, so a failed remote call makes the
                // method return false even though the row was already updated.
                result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                {
                    TableName = nameof(PatientCostsDetail),
                    TableId = request.Id,
                    BusinessId = request.BusinessId,
                },cancellationToken);
            }
        }
        return result;
    }


    /// <summary>
    /// 同步病人费用明细信息未完成的任务
    /// </summary>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("同步病人费用明细信息未完成的任务")]
    [ApiDescriptionSettings(Name = "SyncUnfinished")]
    [HttpPost]
    public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
    {
        // Returning true here means nothing needed pushing, not that a push took place.
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return true;
        }
        var result = false;
        try
        {
            // Selects rows not yet synced successfully, optionally only up to the given time,
            // oldest LatestTime first, so a batch limit always takes the oldest pending rows.
            var query = _repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.成功).WhereIF(dateTime != null, u => u.LatestTime <= dateTime).OrderBy(x => x.LatestTime);
            if (_batchSize > 0)
            {
                query = query.Take(_batchSize);
            }
            var list = await query.ToListAsync(cancellationToken);
            foreach (var item in list)
            {
                // Pushes run one after another. A row whose related records still lack business
                // ids is skipped quietly inside PushSyncAsync and is picked up again on a later
                // run.
                await PushSyncAsync(item, cancellationToken);
            }

            result = true;
        }
        catch (Exception)
        {
            // Any failure, including one from PushSyncAsync, is replaced by this generic friendly
            // exception, so the original exception is not passed on to the caller.
            throw Oops.Oh("同步病人费用明细信息未完成的任务失败");
        }
        return result;
    }

    /// <summary>
    /// 删除病人费用明细信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    [DisplayName("删除病人费用明细信息")]
    [ApiDescriptionSettings(Name = "Delete")]
    [HttpDelete]
    public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
        // A missing row raises an error here, unlike the status setters, which return true.
        if (!entity.HasVal()) { throw Oops.Oh(ErrorCode.对象不存在); }
        var count = await _repository.FakeDeleteAsync(entity, cancellationToken);
        return count > 0;
    }


    /// <summary>
    /// 新增病人费用明细信息
    /// <para>作为共用方法，不受代理控制，需要手动验证是否开启事务</para>
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<(bool, long)> AddAsync(SetPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        // Enforces that ProviderName plus OutId is unique. This also rejects a request that
        // carries a stale positive Id for an existing pair, because SetAsync looks up the pair
        // only when Id is 0.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.数据重复);
        }
        var item = request.Adapt<PatientCostsDetail>();

        var result = false;
        if (item.HasVal())
        {
            // Success needs both a successful insert and a database-assigned Id greater than 0.
            if (await _repository.InsertAsync(item, cancellationToken))
            {
                result = item.Id > 0;
            }


            if (result)
            {
                // The MD5 snapshot is stored before the push, so later updates can be compared
                // against it in IsChangeAsync.
                await SetSyncItemAsync(item, cancellationToken);

                await PushSyncAsync(item, cancellationToken);
            }
        }

        // The Id is returned only on success; a failure yields (false, 0).
        return (result, result ? item.Id : 0);
    }

    /// <summary>
    /// 更新病人费用明细信息
    /// </summary>
    /// <param name="request"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task<bool> UpdateAsync(SetPatientCostsDetailRequest request, CancellationToken cancellationToken = default)
    {
        if (request == null) { throw Oops.Oh(ErrorCode.InvalidParam); }
        // Same uniqueness rule as AddAsync, but the row being updated is excluded so it does not
        // clash with itself.
        if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
        {
            throw Oops.Oh(ErrorCode.数据重复);
        }
        var item = request.Adapt<PatientCostsDetail>();
        // Unchanged data returns true with no database write and no push.
        if (!await IsChangeAsync(item, cancellationToken))
        {
            return true;
        }

        var result = false;
        if (item.HasVal())
        {
            // Null properties of the mapped request are not written, so fields the request leaves
            // null keep their stored values.
            var count = await _repository.AsUpdateable(item).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);

            result = count > 0;

            if (result)
            {
                // The snapshot is refreshed with the new hash before pushing, so an identical
                // follow-up request counts as unchanged.
                await SetSyncItemAsync(item, cancellationToken);

                await PushSyncAsync(item, cancellationToken);
            }
        }
        return result;
    }

    /// <summary>
    /// 判断是否有修改
    /// </summary>
    /// <param name="item"></param>
    /// <returns></returns>
    private async Task<bool> IsChangeAsync(PatientCostsDetail item, CancellationToken cancellationToken = default)
    {
        if (item == null) { Oops.Oh(ErrorCode.InvalidParam); }

        // Hashes the mapped request and compares it, ignoring case, with the hash stored for this
        // table, provider and OutId.
        var newMD5 = item.ToMD5();
        var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest()
        {
            TableName = nameof(PatientCostsDetail),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);

        // Fetches the stored origin hash; it is used only when the data hash is unchanged.
        var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest()
        {
            TableName = nameof(PatientCostsDetail),
            ProviderName = item.ProviderName,
            OutId = item.OutId,
        }, cancellationToken);

        var result = false;
        if (!string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase))
        {
            result = true;
        }
        else
        {
            // 如果源数据和接收时的不一致，则更新一次同步数据
            if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
            {
                // Only the snapshot is refreshed so the stored origin hash matches the incoming
                // one. The method still returns false, so no row update or push follows.
                await SetSyncItemAsync(item, cancellationToken);
            }
        }

        return result;
    }

    /// <summary>
    /// 设置同步对象
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private Task<bool> SetSyncItemAsync(PatientCostsDetail item, CancellationToken cancellationToken = default)
    {
        if (item == null) { Oops.Oh(ErrorCode.InvalidParam); }

        // The sync record is keyed by table name and TableId. It stores the current data hash
        // together with the origin hash carried on the entity.
        return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
        {
            TableName = nameof(PatientCostsDetail),
            TableId = item.Id,
            ProviderName = item.ProviderName,
            OutId = item.OutId,
            DataMD5 = item.ToMD5(),
            OriginMd5 = item.OriginMd5,
        }, cancellationToken);
    }

    /// <summary>
    /// 推送数据到同步中心
    /// </summary>
    /// <param name="item"></param>
    /// <param name="cancellationToken"></param>
    /// <returns></returns>
    private async Task PushSyncAsync(PatientCostsDetail item, CancellationToken cancellationToken = default)
    {
        if (_syncSetting == null || !_syncSetting.IsValid())
        {
            return;
        }
        // Sent with the message so the sync center can report back; the name matches the
        // SetSyncResult endpoint.
        const string resultEventId = "Rendanix.DataSync.PatientCostsDetail:SetSyncResult";

        // A detail with no final statement is not published. It is marked successful directly,
        // with business id 0 and the current time.
        if (item.FinalStatementId <= 0)
        {
            await SetSyncResultAsync(new SyncResultRequest()
            {
                Id = item.Id,
                BusinessId = 0,
                SyncStatus = SyncStatus.成功,
                SyncTime = DateTime.Now,

                ResultEventId = resultEventId,
            }, cancellationToken);

            return;
        }
         
        // 推送消息，转换类型，描述关联对象
        // 关联对象：人员、住院结算清单、机构、病人
        // 要推送到同步中心
        var newItem = item.Clone()!;
        // A user with no business id yet becomes 0, and the push still goes ahead.
        if (newItem.CostUserId > 0)
        {
            newItem.CostUserId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.UserInfo,
                TableId = item.CostUserId,
            },cancellationToken);
        }
        if (newItem.FinalStatementId > 0)
        {
            newItem.FinalStatementId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.FinalStatementInfo,
                TableId = item.FinalStatementId,
            },cancellationToken);

            // Without a synced final statement the push is abandoned. SyncStatus is left
            // unchanged, so SyncUnfinishedAsync retries it. For example, FinalStatementId 15 whose
            // statement has not synced maps to 0, and nothing is published.
            if(newItem.FinalStatementId <= 0) { return; }
        }
        if (newItem.OrgId > 0)
        {
            // As with the user, an organization that has no business id yet is sent as 0.
            newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.Organization,
                TableId = item.OrgId,
            },cancellationToken);
        }
        if (newItem.PatientId > 0)
        {
            newItem.PatientId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
            {
                TableName = TableNames.PatientInfo,
                TableId = item.PatientId,
            },cancellationToken);

            // A patient with no business id yet also stops the push, leaving the row pending for a
            // retry.
            if(newItem.PatientId <= 0) { return; }
        }

        // Converts the entity into the configured request type.
        var syncItem = newItem.Adapt(_sourceType, _destinationType)!;
        // Publishes under the configured event id. Id is the local row id, and BusinessId is any
        // value previously stored by SetSyncResultAsync.
        await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
        {
            Id = newItem.Id,
            TableName = nameof(PatientCostsDetail),
            BusinessId = newItem.BusinessId,
            ResultEventId = resultEventId,
            Data = syncItem,
        },cancellationToken);
    }
}
