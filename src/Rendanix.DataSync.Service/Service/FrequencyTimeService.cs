/*
 * Stores and serves frequency execution time records through a SqlSugar repository and publishes
 * each saved record to a downstream system as a message event. SetAsync upserts a record. AddAsync
 * or UpdateAsync writes the row, SetSyncItemAsync records its data MD5 in the sync-items store,
 * and PushSyncAsync translates linked ids to business ids and publishes. UpdateAsync writes
 * nothing when IsChangeAsync finds the MD5 unchanged. SetSyncResultAsync stores a sync outcome on
 * the row and in the sync-items store, and SyncUnfinishedAsync re-pushes rows whose status is not
 * success. Publishing is off whenever the "FrequencyTime" sync setting is absent or invalid.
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
using Microsoft.Extensions.Options;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using Yitter.IdGenerator;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 医嘱频次执行时间节点信息服务类
    /// </summary>
    [Description("医嘱频次执行时间节点信息服务类"), DisplayName("医嘱频次执行时间节点信息服务类")]
    [ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
    public class FrequencyTimeService
        : IFrequencyTimeService
    {
        #region ICtor

        private readonly IServiceProvider _provider;
        private readonly ISqlSugarRepository<FrequencyTime> _repository;
        private readonly ISyncItemsClient _syncItemsClient;
        /// <summary>
        /// Entry named "FrequencyTime" in the sync options. It is null when that entry is absent,
        /// and every publish path checks it before doing anything.
        /// </summary>
        private readonly SysncSetting _syncSetting;
        /// <summary>
        /// Source and destination types for the Adapt call that builds the published payload. The
        /// destination stays null for an invalid setting, but no publish happens in that case.
        /// </summary>
        private readonly Type _sourceType;
        private readonly Type _destinationType;
        /// <summary>
        /// Event name used by PushSyncAsync when publishing. It is set only when the sync setting
        /// is valid.
        /// </summary>
        private readonly string _syncEventId;
        /// <summary>
        /// Row limit for one SyncUnfinishedAsync run. Zero or a negative value means no limit.
        /// </summary>
        private readonly int _batchSize;

        public FrequencyTimeService(
            IServiceProvider provider,
            ISqlSugarRepository<FrequencyTime> repository,
            ISyncItemsClient syncItemsClient,
            IOptions<SyncSettingsOptions> syncOptions)
            : base()
        {
            _provider = provider;
            _syncItemsClient = syncItemsClient;
            _batchSize = syncOptions.Value.BatchSize;

            _sourceType = typeof(FrequencyTime);
            _syncSetting = syncOptions.Value?["FrequencyTime"];
            // Destination type and event id are filled only for a valid setting. Otherwise both
            // stay null and the publish paths return early.
            if (_syncSetting != null && _syncSetting.IsValid())
            {
                _destinationType = _syncSetting.RequestType;
                _syncEventId = _syncSetting.EventId;
            }

            _repository = repository;
        }

        #endregion ICtor

        #region Query

        /// <summary>
        /// 获取医嘱频次执行时间节点信息分页列表
        /// </summary>
        [DisplayName("获取医嘱频次执行时间节点信息分页列表")]
        [ApiDescriptionSettings(Name = "page"), HttpGet]
        public virtual async Task<IPagedList<FrequencyTimeItemResponse>> PageAsync([FromQuery] PageFrequencyTimeRequest request, CancellationToken cancellationToken = default)
        {
            // Applies the request's ordering first, then pages the results and maps each entity to
            // an item response.
            return await _repository.AsQueryable()
                .OrderBuilder(request)
                .ToPagedListAsync<FrequencyTime, FrequencyTimeItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取医嘱频次执行时间节点信息列表
        /// </summary>
        [DisplayName("获取医嘱频次执行时间节点信息列表")]
        public virtual async Task<IEnumerable<FrequencyTimeItemResponse>> GetListAsync([FromQuery] ListFrequencyTimeRequest request, CancellationToken cancellationToken = default)
        {
            // Returns every row, most recently modified first, projected to item responses.
            return await _repository.AsQueryable()
                .OrderByDescending(x => x.ModifyTime)
                .Select<FrequencyTimeItemResponse>()
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条医嘱频次执行时间节点信息对象实例
        /// </summary>
        [DisplayName("获取单条医嘱频次执行时间节点信息对象实例")]
        [ApiDescriptionSettings(Name = "Get"), HttpGet]
        public virtual Task<FrequencyTimeResponse> GetAsync([FromQuery] KeyFrequencyTimeRequest request,
            CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            // Looks up a single row by internal Id and projects it to the detail response.
            return _repository.AsQueryable()
                .Where(x => x.Id == request.Id)
                .Select<FrequencyTimeResponse>()
                .FirstAsync(cancellationToken);
        }

        #endregion Query

        #region Set

        /// <summary>
        /// 设置医嘱频次执行时间节点信息
        /// </summary>
        [DisplayName("设置医嘱频次执行时间节点信息")]
        [ApiDescriptionSettings(Name = "Set"), HttpPost]
        [UnitOfWork]
        public virtual async Task<bool> SetAsync(SetFrequencyTimeRequest request,
           CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            bool result;

            // A caller that knows only its external key gets the internal Id resolved from the
            // (ProviderName, OutId) pair. For example, Id 0 with OutId "A1" matching stored row 42
            // becomes Id 42 and takes the update path. With no match, Id stays 0 and the record is
            // inserted.
            if (request.Id == 0 && request.OutId.HasVal())
                request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);

            // An update needs a positive Id that exists in the table. Every other case goes to
            // AddAsync, which rejects a duplicate (ProviderName, OutId) pair.
            if (request.Id > 0 &&
                await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            {
                result = await UpdateAsync(request, cancellationToken);
            }
            else
            {
                // Only the success flag is returned; the new Id in the tuple is dropped.
                result = (await AddAsync(request, cancellationToken)).Item1;
            }

            return result;
        }

        /// <summary>
        /// 设置医嘱频次执行时间节点信息同步状态
        /// </summary>
        [DisplayName("设置医嘱频次执行时间节点信息同步状态")]
        [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            // Rejects numeric values that are not declared SyncStatus members, such as an
            // out-of-range integer cast to the enum.
            if (!Enum.IsDefined(typeof(Model.SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.Data38);
            }

            bool result = true;

            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // An unknown Id updates nothing and still returns true.
            if (item.HasVal())
            {
                // Changes only the status on the loaded entity. IgnoreColumns(true) leaves
                // null-valued columns out of the UPDATE.
                int effect = await _repository.AsUpdateable(item)
                    .ReSetValue((FrequencyTime x) =>
                    {
                        x.SyncStatus = request.SyncStatus;
                    }).IgnoreColumns(true)
                    .ExecuteCommandAsync(cancellationToken);
                result = effect > 0;
            }

            return result;
        }

        /// <summary>
        ///  设置医嘱频次执行时间节点信息同步结果
        /// </summary>
        [DisplayName("设置医嘱频次执行时间节点信息同步结果")]
        [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost]
        [UnitOfWork]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            if (!Enum.IsDefined(typeof(Model.SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.Data38);
            }

            bool result = true;

            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // As in SetSyncStatusAsync, a missing row leaves the result true.
            if (item.HasVal())
            {
                int effect = await _repository.AsUpdateable(item)
                    .ReSetValue((FrequencyTime x) =>
                    {
                        x.SyncStatus = request.SyncStatus;
                        x.BusinessId = request.BusinessId;
                        x.SyncBusinessTime = request.SyncTime;
                    }).IgnoreColumns(true)
                    .ExecuteCommandAsync(cancellationToken);
                result = effect > 0;

                if (result)
                {
                    // Mirrors the business id into the sync-items store under this table and Id.
                    // Because of &=, the method returns true only when both the row update and
                    // this call succeed.
                    result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                    {
                        TableName = TableNames.FrequencyTime,
                        TableId = request.Id,
                        BusinessId = request.BusinessId
                    }, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        ///  同步医嘱频次执行时间节点信息未完成的任务
        /// </summary>
        [DisplayName("同步医嘱频次执行时间节点信息未完成的任务")]
        [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            // With sync disabled there is nothing to retry, so the call reports success.
            if (_syncSetting is null || !_syncSetting.IsValid())
            {
                return true;
            }

            bool result = false;
            try
            {
                // Selects rows whose status is not success, optionally only those with LatestTime
                // at or before dateTime. Oldest first means a limited batch takes the
                // longest-waiting rows.
                var query = _repository.AsQueryable().Where(u => u.SyncStatus != Model.SyncStatus.成功)
                    .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                    .OrderBy(u => u.LatestTime, OrderByType.Asc);
                if (_batchSize > 0)
                {
                    query = query.Take(_batchSize);
                }
                var list = await query.ToListAsync(cancellationToken);
                foreach (var item in list)
                {
                    // Pushes run one at a time. The first exception stops the loop, and the rows
                    // after it wait for a later run.
                    await PushSyncAsync(item, cancellationToken);
                }
                result = true;
            }
            catch (Exception)
            {
                // The caller gets this message in place of the underlying exception.
                throw Oops.Oh("同步医嘱频次执行时间节点信息未完成的任务失败");
            }
            return result;
        }

        #endregion Set

        #region CUD

        /// <summary>
        /// 删除医嘱频次执行时间节点信息
        /// </summary>
        [DisplayName("删除医嘱频次执行时间节点信息")]
        [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyFrequencyTimeRequest request,
            CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // Unlike the status setters, a missing row is reported as an error here.
            if (!item.HasVal())
            {
                throw Oops.Oh(ErrorCode.DataNotExist);
            }

            // Succeeds when the repository reports at least one affected row.
            return await _repository.FakeDeleteAsync(item, cancellationToken)>0;
        }

        private async Task<(bool, long)> AddAsync(SetFrequencyTimeRequest request,
           CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            // Enforces a unique (ProviderName, OutId) pair and raises Data39 on a duplicate.
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Data39);
            }

            var item = request.Adapt<FrequencyTime>();
            bool result = false;

            if (item.HasVal())
            {
                // Success needs both a successful insert and a positive Id on the entity
                // afterwards.
                if (await _repository.InsertAsync(item, cancellationToken))
                    result = item.Id > 0;

                if (result)
                {
                    // The sync item is written before publishing. A later update can then find
                    // this row's MD5 in IsChangeAsync.
                    await SetSyncItemAsync(item, cancellationToken);
                    await PushSyncAsync(item, cancellationToken);
                }
            }

            // Returns (true, new Id) on success, or (false, 0).
            return (result, result ? item.Id : 0);
        }

        private async Task<bool> UpdateAsync(SetFrequencyTimeRequest request,
           CancellationToken cancellationToken = default)
        {
            if (request is null)
            {
                throw Oops.Oh(ErrorCode.BadRequest);
            }

            // Same uniqueness rule as AddAsync, except that the row being updated is excluded from
            // the duplicate check.
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Data39);
            }

            var item = request.Adapt<FrequencyTime>();
            // Unchanged data returns true without a database write or a publish.
            if (!(await IsChangeAsync(item, cancellationToken)))
            {
                return true;
            }

            bool result = false;
            if (item.HasVal())
            {
                // The first argument of IgnoreColumns drops null-valued columns, so null request
                // fields leave stored values in place.
                int effect = await _repository.AsUpdateable(item)
                    .IgnoreColumns(true,false,false)
                    .ExecuteCommandAsync(cancellationToken);

                result = effect > 0;

                if (result)
                {
                    await SetSyncItemAsync(item, cancellationToken);
                    await PushSyncAsync(item, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// Returns true when the entity's data MD5 differs from the stored one. The comparison
        /// ignores case, so "AB12" and "ab12" count as unchanged. When the data is unchanged but
        /// the stored origin MD5 is blank or differs from the item's, the sync item is rewritten to
        /// record the new origin MD5. The method still reports no change.
        /// </summary>
        private async Task<bool> IsChangeAsync(FrequencyTime item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.BadRequest);
            }
            var newMD5 = item.ToMD5<FrequencyTime>();
            var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest() { TableName = TableNames.FrequencyTime, ProviderName = item.ProviderName, OutId = item.OutId }, cancellationToken);

            var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest() { TableName = TableNames.FrequencyTime, ProviderName = item.ProviderName, OutId = item.OutId }, cancellationToken);

            bool result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
            if (!result)//发生源变更，但是值是相同 且 存储源md5不一致（特殊情况处理）
            {
                if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
                {
                    await SetSyncItemAsync(item, cancellationToken);//覆盖当前源md5
                }
            }

            return result;
        }

        /// <summary>
        /// Writes the sync-items entry for this row: its Id, external key, current data MD5 and
        /// origin MD5.
        /// </summary>
        private Task<bool> SetSyncItemAsync(FrequencyTime item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.BadRequest);
            }

            return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
            {
                TableName = TableNames.FrequencyTime,
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = item.OutId,
                DataMD5 = item.ToMD5<FrequencyTime>(),
                OriginMd5 = item.OriginMd5
            }, cancellationToken);
        }

        /// <summary>
        /// Publishes only when every linked id resolves to a business id. Rewritten ids go on the
        /// result of item.Clone(), and the lookups read the original ids from item.
        /// </summary>
        private async Task PushSyncAsync(FrequencyTime item, CancellationToken cancellationToken = default)
        {
            if (_syncSetting is null || !_syncSetting.IsValid())
            {
                return;
            }

            var newItem = item.Clone();
            // A positive FrequencyId is replaced by the business id stored for that FrequencyInfo
            // row. If the lookup yields zero or less, for example FrequencyId 7 mapping to 0,
            // nothing is published. A FrequencyId of 0 is sent as is.
            if (newItem.FrequencyId>0)
            {
                newItem.FrequencyId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = TableNames.FrequencyInfo,
                    TableId = item.FrequencyId
                }, cancellationToken);
                if (newItem.FrequencyId <= 0) return;
            }
            // Same rule for OrgId, using the business id of the Organization row.
            if (newItem.OrgId > 0)
            {
                newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = TableNames.Organization,
                    TableId = item.OrgId
                }, cancellationToken);
                if (newItem.OrgId <= 0) return;
            }

            // The message carries the internal Id and the current BusinessId. It also names a
            // result event tied to SetSyncResult, and its payload is the record mapped to the
            // configured request type.
            await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
            {
                Id = newItem.Id,
                TableName = "FrequencyTime",
                BusinessId = newItem.BusinessId,
                ResultEventId = "Rendanix.DataSync.FrequencyTime:SetSyncResult",
                Data = newItem.Adapt(_sourceType, _destinationType)
            }, cancellationToken);
        }

        #endregion CUD
    }
}
