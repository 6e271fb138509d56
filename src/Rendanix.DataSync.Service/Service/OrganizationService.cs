/*
 * Serves dynamic API endpoints for organization rows kept in a SqlSugar repository, and keeps
 * those rows in step with a sync-item store and a message bus. SetAsync matches an incoming record
 * to a row by Id or by ProviderName plus OutId, then inserts or updates it. After a successful
 * write, the row's MD5 hash is recorded through ISyncItemsClient and a sync message is published.
 * An update whose hash equals the stored one is skipped. SetSyncResultAsync stores the returned
 * business id both on the row and in the sync-item store, where PushSyncAsync later reads it to
 * translate parent ids. Publishing only happens when the "Organization" entry of
 * SyncSettingsOptions exists and is valid.
 */
using Rendanix.Caching;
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
using Furion.DatabaseAccessor;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using System.ComponentModel;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 医院机构信息服务类
    /// </summary>
    [Description("医院机构信息服务类")]
    [DisplayName("医院机构信息服务类")]
    [ApiDescriptionSettings("DataSync", Module = "data", Order = 912)]
    public class OrganizationService : IOrganizationService
    {
        private readonly IServiceProvider _provider;
        private readonly ISqlSugarRepository<Organization> _repository;
        private readonly ISyncItemsClient _syncItemsClient;

        /// <summary>
        /// The "Organization" entry of the sync options. When it is null or invalid, both
        /// PushSyncAsync and SyncUnfinishedAsync return early without publishing.
        /// </summary>
        private readonly SysncSetting? _syncSetting;
        private readonly Type _sourceType;
        /// <summary>
        /// Set only together with _syncEventId, and only when the setting is valid. Otherwise both
        /// stay null.
        /// </summary>
        private readonly Type? _destinationType;
        private readonly string? _syncEventId;
        /// <summary>
        /// Caps how many rows one SyncUnfinishedAsync call loads. A value of zero or less means no
        /// cap.
        /// </summary>
        private readonly int _batchSize;


        /// <summary>
        /// 构造函数
        /// </summary> 
        /// <param name="repository"></param>
        public OrganizationService(
            IServiceProvider provider,
            ISqlSugarRepository<Organization> repository,
            ISyncItemsClient syncItemsClient,
            IOptions<SyncSettingsOptions> syncOptions)
        {
            _provider = provider;
            _syncItemsClient = syncItemsClient;
            _sourceType = typeof(Organization);
            _batchSize = syncOptions.Value.BatchSize;
            // The options value is read through its indexer with the key "Organization". The key
            // matches the table name used in every sync-item request below.
            _syncSetting = syncOptions.Value?["Organization"];
            // The destination type and event id are copied only from a valid setting.
            // PushSyncAsync checks the same condition before relying on them.
            if (_syncSetting != null && _syncSetting.IsValid())
            {
                _destinationType = _syncSetting.RequestType;
                _syncEventId = _syncSetting.EventId;
            }
            _repository = repository;
        }

        /// <summary>
        /// 获取医院机构信息分页列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取医院机构信息分页列表")]
        [ApiDescriptionSettings(Name = "page")]
        [HttpGet]
        public virtual async Task<IPagedList<OrganizationItemResponse>> PageAsync([FromQuery] PageOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            // Sort order comes from the request. Paging and projection to the item response are
            // done by ToPagedListAsync.
            var query = _repository.AsQueryable().OrderBuilder(request);
            return await query.ToPagedListAsync<Organization, OrganizationItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取医院机构信息列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取医院机构信息列表")]
        public virtual async Task<IEnumerable<OrganizationItemResponse>> GetListAsync([FromQuery] ListOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            // No filter is applied here. The rows are sorted by OrderNo and projected straight to
            // item responses.
            return await _repository.AsQueryable().OrderBy(x => x.OrderNo).Select<OrganizationItemResponse>().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条医院机构信息对象实例
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取单条医院机构信息对象实例")]
        [ApiDescriptionSettings(Name = "Get")]
        [HttpGet]
        public virtual Task<OrganizationResponse> GetAsync([FromQuery] KeyOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);

            return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<OrganizationResponse>().FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 设置医院机构信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("设置医院机构信息")]
        [ApiDescriptionSettings(Name = "Set")]
        [HttpPost]
        [UnitOfWork]
        public virtual async Task<bool> SetAsync(SetOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);

            var flagIsEdit = false;
            // With no Id but both natural-key parts present, the existing row is found by
            // ProviderName plus OutId. For example, Id 0 with a key matching row 15 sets Id to 15,
            // so the request becomes an update.
            if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
            {
                request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);
            }

            // A positive Id alone is not enough. An Id that points at no row falls through to the
            // insert path.
            if (request.Id > 0) flagIsEdit = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            if (flagIsEdit)
                flagIsEdit = await UpdateAsync(request, cancellationToken);//更新
            else
            {
                // Only the success flag of the insert is returned. The new id is dropped here.
                flagIsEdit = (await AddAsync(request, cancellationToken)).success;//新增
            }
            return flagIsEdit;
        }

        /// <summary>
        /// 设置医院机构信息的同步状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <exception cref="Oops"></exception>
        [DisplayName("设置医院机构信息同步状态")]
        [ApiDescriptionSettings(Name = "SetSyncStatus")]
        [HttpPost]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);
            // IsDefined rejects numeric values that are not named members of SyncStatus.
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.invalid_enum_value);

            // Starts as true, so a request for a missing row still reports success.
            var result = true;

            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (item.HasVal())
            {
                // Only SyncStatus is changed on the loaded entity. IgnoreColumns(true) leaves
                // null-valued properties out of the UPDATE.
                var count = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                    })
                    .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
                // Zero affected rows means failure.
                result = count > 0;
            }

            return result;
        }

        /// <summary>
        /// 设置医院机构信息的同步结果
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <exception cref="Oops"></exception>
        [UnitOfWork]
        [DisplayName("设置医院机构信息同步结果")]
        [ApiDescriptionSettings(Name = "SetSyncResult")]
        [HttpPost]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.invalid_enum_value);

            var result = true;

            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (item.HasVal())
            {
                var count = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        // The status, business id and sync time from the result are all written in
                        // one update.
                        x.SyncStatus = request.SyncStatus;
                        x.BusinessId = request.BusinessId;
                        x.SyncBusinessTime = request.SyncTime;
                    })
                    .IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
                result = count > 0;
                // The business id is copied into the sync-item store only after the local update
                // succeeds. It is keyed by table name and local Id, which is where PushSyncAsync
                // looks up parent business ids. Both writes must succeed for true to be returned.
                if (result)
                {
                    result = result && await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                    {
                        TableName = nameof(Organization),
                        TableId = request.Id,
                        BusinessId = request.BusinessId
                    }, cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// 同步医院机构信息未完成的任务
        /// </summary>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("同步医院机构信息未完成的任务")]
        [ApiDescriptionSettings(Name = "SyncUnfinished")]
        [HttpPost]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            // With sync not configured there is nothing to push, so the call counts as a success.
            if (_syncSetting == null || !_syncSetting.IsValid()) return true;

            var result = false;
            try
            {
                // Selects every row not yet Finished. When dateTime is given, only rows whose
                // LatestTime is at or before it are kept. The result is ordered by ParentId.
                var query = _repository.AsQueryable()
                    .Where(u => u.SyncStatus != SyncStatus.Finished)
                    .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                    .OrderBy(u => u.ParentId);
                // For example, a BatchSize of 100 loads at most 100 unfinished rows per call, and
                // the rest wait for later calls.
                if (_batchSize > 0)
                {
                    query = query.Take(_batchSize);
                }

                var list = await query.ToListAsync(cancellationToken);
                foreach (var item in list)
                {
                    // Rows are pushed one at a time in query order. A row whose parent has no
                    // business id yet is silently skipped by PushSyncAsync and stays unfinished.
                    await PushSyncAsync(item, cancellationToken);
                }
                result = true;
            }
            catch (Exception)
            {
                // Any failure while querying or pushing is turned into one friendly exception with
                // a fixed message. The original exception is not attached.
                throw Oops.Oh("同步医院机构信息未完成的任务失败");
            }
            return result;
        }

        /// <summary>
        /// 删除医院机构信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("删除医院机构信息")]
        [ApiDescriptionSettings(Name = "Delete")]
        [HttpDelete]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);

            //执行逻辑删除
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);

            // A missing row is an error here, unlike the sync-status setters, which return true.
            if (!item.HasVal()) throw Oops.Oh(ErrorCode.not_found);

            // The affected-row count from the logical delete decides the result.
            var count = await _repository.FakeDeleteAsync(item, cancellationToken);

            return count > 0;

        }

        #region 公共方法
        /// <summary>
        /// Inserts a new row, then records its sync item and publishes it. Returns the success flag
        /// and, on success, the new Id.
        /// </summary>
        private async Task<(bool success, long id)> AddAsync(SetOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);

            // The natural key must be unused by any row, otherwise the exist error is raised.
            var exist = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken);
            if (exist) throw Oops.Oh(ErrorCode.exist);

            var item = request.Adapt<Organization>();
            var result = false;
            if (item.HasVal())
            {
                if (await _repository.InsertAsync(item, cancellationToken)) //如果插入成功
                {
                    // Success needs both a true insert result and a positive Id on the entity
                    // after insertion.
                    result = item.Id > 0;
                }
                // The sync item gets the new Id and hash before the message is published.
                if (result)//插入成功后
                {
                    //更新同步项信息
                    await SetSyncItemAsync(item, cancellationToken);
                    //推送同步信息
                    await PushSyncAsync(item, cancellationToken);
                }
            }
            // The id is 0 whenever the insert did not succeed.
            return (result, result ? item.Id : 0);
        }

        /// <summary>
        /// Updates an existing row from the request. Returns true without writing when the content
        /// hash has not changed.
        /// </summary>
        private async Task<bool> UpdateAsync(SetOrganizationRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.invalid_parameter);

            // The natural key may not belong to any other row. The row being edited is excluded by
            // its Id.
            var exist = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken);
            if (exist) throw Oops.Oh(ErrorCode.exist);

            //执行编辑
            var item = request.Adapt<Organization>();
            // An unchanged hash ends the update early with true. No write and no push happen.
            if (!await IsChangeAsync(item, cancellationToken)) return true;

            var result = false;
            if (item.HasVal())
            {
                // IgnoreColumns(true) skips null properties, so fields left null in the request
                // keep their stored values.
                var count = await _repository.AsUpdateable(item)
                    .IgnoreColumns(true)
                    .ExecuteCommandAsync(cancellationToken);
                result = count > 0;
                if (result)//更新成功后
                {
                    //更新同步项信息
                    await SetSyncItemAsync(item, cancellationToken);
                    //推送同步信息
                    await PushSyncAsync(item, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// Compares the entity's current MD5 with the hash held in the sync-item store for the same
        /// natural key. It also refreshes the stored item when only the origin hash is missing or
        /// different.
        /// </summary>
        private async Task<bool> IsChangeAsync(Organization item, CancellationToken cancellationToken = default)
        {
            if (item == null) Oops.Oh(ErrorCode.invalid_parameter);

            var newMD5 = item.ToMD5();

            // Both lookups use table name, ProviderName and OutId, not the local Id.
            var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest()
            {
                TableName = nameof(Organization),
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);

            var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest()
            {
                TableName = nameof(Organization),
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);

            // The comparison ignores case. A null stored hash never equals the new one, so the
            // item counts as changed.
            var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
            if (!result)
            {
                // The data is unchanged, but the stored origin hash is empty or differs from the
                // incoming one. The sync item is refreshed without touching the row or publishing.
                if (string.IsNullOrWhiteSpace(originMd5) ||
                    !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
                {
                    await SetSyncItemAsync(item, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// Writes the Id, natural key, ToMD5 hash and OriginMd5 that IsChangeAsync later compares
        /// against.
        /// </summary>
        private Task<bool> SetSyncItemAsync(Organization item, CancellationToken cancellationToken = default)
        {
            if (item == null) Oops.Oh(ErrorCode.invalid_parameter);

            return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
            {
                TableName = nameof(Organization),
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = item.OutId,
                DataMD5 = item.ToMD5(),
                OriginMd5 = item.OriginMd5
            }, cancellationToken);
        }

        /// <summary>
        /// Publishes one row to the configured event. A child row is held back until its parent has
        /// a business id in the sync-item store.
        /// </summary>
        private async Task PushSyncAsync(Organization item, CancellationToken cancellationToken = default)
        {
            //发送同步消息
            if (_syncSetting == null || !_syncSetting.IsValid()) return;

            // The ParentId rewrite is made on the result of Clone rather than on the entity passed
            // in.
            var newItem = item.Clone();
            if (item.ParentId > 0)
            {
                // The local parent id is swapped for the parent's business id. For example,
                // ParentId 12 whose sync record holds business id 3050 is sent as 3050.
                newItem.ParentId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = nameof(Organization),
                    TableId = item.ParentId
                }, cancellationToken);

                //有父级，等父级同步完成才可以同步
                if (newItem.ParentId <= 0) return;
            }

            // The early return above guarantees a valid setting, which is the only case where
            // _syncEventId is assigned. Data is mapped at run time from Organization to the
            // configured request type.
            await MessageCenter.PublishAsync(_syncEventId!, new SyncRequest<object>()
            {
                Id = newItem.Id,
                TableName = nameof(Organization),
                BusinessId = newItem.BusinessId,
                ResultEventId = "Rendanix.DataSync.Organization:SetSyncResult",
                Data = newItem.Adapt(_sourceType, _destinationType)
            }, cancellationToken);
        }
        #endregion 
    }
}
