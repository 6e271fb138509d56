/*
 * Exposes HTTP endpoints for organisation leader records (paging, listing, fetching, saving, soft
 * status changes, deletion) and pushes each saved record to a downstream sync target. Saving runs
 * through SetAsync, which picks AddAsync or UpdateAsync; both register a sync item with
 * ISyncItemsClient and then call PushSyncAsync. PushSyncAsync replaces the local organisation and
 * user ids with business ids from the sync items client and publishes the converted record under
 * the configured event id. The result later comes back through SetSyncResultAsync, and
 * SyncUnfinishedAsync re-pushes records not yet Synced. Push and retry do nothing unless the
 * OrgLeaderInfo sync setting exists and IsValid passes.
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
using DotNetCore.CAP;
using Furion.DatabaseAccessor;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 机构负责人信息服务类
    /// </summary>
    [ApiDescriptionSettings("DataSync", Module = "data", Order = 913)]
    [DisplayName("机构负责人信息服务类")]
    [Description("机构负责人信息服务类")]
    public class OrgLeaderInfoService : IOrgLeaderInfoService
    {
        private readonly IServiceProvider _provider;
        private readonly ISqlSugarRepository<OrgLeaderInfo> _repository;
        private readonly ISyncItemsClient _syncItemsClient;
        /// <summary>
        /// Sync setting looked up by the entity name; null when no entry is configured, and every
        /// push path checks it again with IsValid before use.
        /// </summary>
        private readonly SysncSetting? _syncSetting;
        /// <summary>
        /// Source is the stored entity; destination comes from the setting and is the type the
        /// entity is converted to before it is published.
        /// </summary>
        private readonly Type _sourceType, _destinationType;
        private readonly string _syncEventId;
        /// <summary>
        /// Cap on rows per SyncUnfinishedAsync call; zero or a negative value means no cap.
        /// </summary>
        private readonly int _batchSize;
        public OrgLeaderInfoService(IServiceProvider provider,
            ISqlSugarRepository<OrgLeaderInfo> repository,
            ISyncItemsClient syncItemsClient,
            IOptions<SyncSettingsOptions> syncOptions)
        {
            _provider = provider;
            _syncItemsClient = syncItemsClient;
            _sourceType = typeof(OrgLeaderInfo);
            _batchSize = syncOptions.Value.BatchSize;
            // Options are indexed by the entity name, so configuration must use the key
            // OrgLeaderInfo.
            _syncSetting = syncOptions.Value?[nameof(OrgLeaderInfo)];
            // When the setting is absent or invalid, the destination type and event id stay null;
            // PushSyncAsync and SyncUnfinishedAsync return early in exactly that case, so neither
            // null is ever read.
            if (_syncSetting != null && _syncSetting.IsValid())
            {
                _destinationType = _syncSetting.RequestType;
                _syncEventId = _syncSetting.EventId;
            }
            _repository = repository;
        }

        /// <summary>
        /// 获取机构负责人信息分页列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "page"), HttpGet]
        [DisplayName("获取机构负责人信息分页列表")]
        public virtual async Task<IPagedList<OrgLeaderInfoItemResponse>> PageAsync([FromQuery] PageOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            return await _repository.AsQueryable()
                .OrderBuilder(request) //过滤OrderBy方式
                .ToPagedListAsync<OrgLeaderInfo, OrgLeaderInfoItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取机构负责人信息列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [DisplayName("获取机构负责人信息列表")]
        public virtual async Task<IEnumerable<OrgLeaderInfoItemResponse>> GetListAsync([FromQuery] ListOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            // Returns every row, newest modification first, with no paging and no filtering by the
            // request.
            return await _repository.AsQueryable()
                .OrderByDescending(x => x.ModifyTime)
                .Select<OrgLeaderInfoItemResponse>()
                .ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条机构负责人信息对象实例
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Get"), HttpGet]
        [DisplayName("获取单条机构负责人信息对象实例")]
        public virtual Task<OrgLeaderInfoResponse> GetAsync([FromQuery] KeyOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            // A missing query object is rejected with D1702, the same check each endpoint here
            // makes.
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            return _repository.AsQueryable()
                .Where(x => x.Id == request.Id)
                .Select<OrgLeaderInfoResponse>()
                .FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 设置机构负责人信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [UnitOfWork]
        [ApiDescriptionSettings(Name = "Set"), HttpPost]
        [DisplayName("设置机构负责人信息")]
        public virtual async Task<bool> SetAsync(SetOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            var result = false;
            // Ids of zero or less skip the database lookup. For example, Id 0 adds a new row,
            // while Id 7 updates only if row 7 exists and otherwise inserts.
            var isExist = request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            if (isExist)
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
        /// 设置机构负责人信息操作员类型
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [ApiDescriptionSettings(Name = "SetUserType"), HttpPost]
        [DisplayName("设置机构负责人信息操作员类型")]
        public virtual async Task<bool> SetUserTypeAsync(SetUserTypeRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            // Values outside the members defined on UserType, such as a cast integer with no
            // matching name, are rejected with D2050 before any database access.
            if (!(Enum.IsDefined(typeof(UserType), request.UserType)))
            {
                throw Oops.Oh(ErrorCode.D2050);
            }
            // Starts true, so a request whose Id matches no row reports success without updating
            // anything.
            var result = true;
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (item.HasVal())
            {
                // Updates the loaded row with only UserType changed. Null properties are skipped,
                // but default values such as 0 are still written.
                var count = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.UserType = request.UserType;
                    })
                    .IgnoreColumns(ignoreAllNullColumns: true, ignoreAllDefaultValue: false, ignoreAllObjectColumns: false)
                    .ExecuteCommandAsync(cancellationToken);
                result = count > 0;
            }
            return result;
        }

        /// <summary>
        /// 设置机构负责人信息同步状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost]
        [DisplayName("设置机构负责人信息同步状态")]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            if (!(Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)))
            {
                throw Oops.Oh(ErrorCode.D2050);
            }
            // As in SetUserTypeAsync, an unknown Id leaves the result true.
            var result = true;
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (item.HasVal())
            {
                var count = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                    })
                    .IgnoreColumns(ignoreAllNullColumns: true, ignoreAllDefaultValue: false, ignoreAllObjectColumns: false)
                    .ExecuteCommandAsync(cancellationToken);
                result = count > 0;
            }
            return result;
        }

        /// <summary>
        /// 设置机构负责人信息同步结果
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [UnitOfWork]
        [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost]
        [DisplayName("设置机构负责人信息同步结果")]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            if (!(Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)))
            {
                throw Oops.Oh(ErrorCode.D2050);
            }
            // An unknown Id returns true, and the sync items client is not called.
            var result = true;
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (item.HasVal())
            {
                // Stores the status, business id and sync time on the local row in one update.
                var count = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                        x.BusinessId = request.BusinessId;
                        x.SyncBusinessTime = request.SyncTime;
                    })
                    .IgnoreColumns(ignoreAllNullColumns: true, ignoreAllDefaultValue: false, ignoreAllObjectColumns: false)
                    .ExecuteCommandAsync(cancellationToken);
                result = count > 0;
                if (result)
                {
                    // Mirrors the business id into the sync items store only after the local
                    // update touched a row. The final result is true only if both steps succeed.
                    result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                    {
                        TableName = nameof(OrgLeaderInfo),
                        TableId = request.Id,
                        BusinessId = request.BusinessId,
                    }, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// 同步机构负责人信息未完成的任务
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="cancellationToken"></param>
        [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost]
        [DisplayName("同步机构负责人信息未完成的任务")]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            // Without a valid setting there is nothing to push, so the call reports success.
            if (_syncSetting == null || !_syncSetting.IsValid())
            {
                return true;
            }
            var result = false;
            try
            {
                // Picks records not yet Synced, oldest LatestTime first, optionally only those at
                // or before the given time. With a batch size of 50, each call handles at most the
                // 50 oldest.
                var query = _repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.Synced);
                query = query.WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime);
                query = query.OrderBy(u => u.LatestTime, OrderByType.Asc);
                if (_batchSize > 0)
                {
                    query = query.Take(_batchSize);
                }
                var list = await query.ToListAsync(cancellationToken);
                foreach (var item in list)
                {
                    // Pushes run one after another. Records pushed before a failure stay pushed,
                    // and a record whose ids cannot be resolved stays eligible for the next run.
                    await PushSyncAsync(item, cancellationToken);
                }
                result = true;
            }
            catch (Exception)
            {
                // Any failure in the query or the pushes becomes this single friendly exception.
                throw Oops.Oh("同步机构负责人信息未完成的任务失败");
            }
            return result;
        }

        /// <summary>
        /// 删除机构负责人信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
        [DisplayName("删除机构负责人信息")]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            // A missing row is reported as D1001 instead of returning false.
            var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (!(entity.HasVal()))
            {
                throw Oops.Oh(ErrorCode.D1001);
            }
            var count = await _repository.FakeDeleteAsync(entity, cancellationToken);
            return count > 0;
        }

        #region private
        /// <summary>
        /// 新增
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        private async Task<(bool, long)> AddAsync(SetOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            // Maps the request onto a new entity, so only properties mapped by Mapster carry over.
            var item = request.Adapt<OrgLeaderInfo>();
            var result = false;
            if (item.HasVal())
            {
                var isSucceeded = await _repository.InsertAsync(item, cancellationToken);
                if (isSucceeded)
                {
                    // Success needs the insert to report true and the entity to hold a positive Id
                    // afterwards; that Id is what the sync item and push use.
                    result = item.Id > 0;
                }
                if (result)
                {
                    // The sync item is written before the push, so it exists when the record is
                    // published.
                    await SetSyncItemAsync(item, cancellationToken);
                    await PushSyncAsync(item, cancellationToken);
                }
            }
            // Returns (true, new Id) on success, otherwise (false, 0).
            return (result, result ? item.Id : 0);
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        private async Task<bool> UpdateAsync(SetOrgLeaderInfoRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1702);
            }
            // The entity is built from the request, not loaded from the database, so the update
            // targets the row by the request's Id.
            var item = request.Adapt<OrgLeaderInfo>();
            // IsChangeAsync returns true for every item, so execution always continues to the
            // update.
            var isChanged = await IsChangeAsync(item, cancellationToken);
            if (!isChanged)
            {
                return true;
            }
            var result = false;
            if (item.HasVal())
            {
                // Null properties are left out of the UPDATE, so fields missing from the request
                // keep their stored values. Default values are still written; for example, an
                // omitted integer field arriving as 0 overwrites the stored value.
                var count = await _repository.AsUpdateable(item)
                    .IgnoreColumns(ignoreAllNullColumns: true, ignoreAllDefaultValue: false, ignoreAllObjectColumns: false)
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
        /// Returns a completed task holding true for any input, without checking the stored row.
        /// </summary>
        private Task<bool> IsChangeAsync(OrgLeaderInfo item, CancellationToken cancellationToken = default)
        {
            var result = true;
            return Task.FromResult(result);
        }

        /// <summary>
        /// 设置同步项
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private Task<bool> SetSyncItemAsync(OrgLeaderInfo item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.D1702);
            }
            // Registers the row under its table name and local Id. The outside id joins the
            // organisation and user ids, so OrgId 12 and UserId 34 give "12_34". The current data
            // hash is stored and the origin hash is left empty.
            return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
            {
                TableName = nameof(OrgLeaderInfo),
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = $"{item.OrgId}_{item.UserId}",
                DataMD5 = item.ToMD5(),
                OriginMd5 = string.Empty,
            }, cancellationToken);
        }

        /// <summary>
        /// 推送
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task PushSyncAsync(OrgLeaderInfo item, CancellationToken cancellationToken = default)
        {
            // Same guard as SyncUnfinishedAsync; it also keeps the null event id and destination
            // type from being used.
            if (_syncSetting == null || !_syncSetting.IsValid())
            {
                return;
            }
            // Works on a clone so the id substitution below does not change the caller's entity;
            // lookups still read the local ids from item.
            var newItem = item.Clone();
            // Becomes "Rendanix.DataSync.OrgLeaderInfo:SetSyncResult" and travels with the message
            // as the event the result should come back on.
            var resultEventId = $"Rendanix.DataSync.{nameof(OrgLeaderInfo)}:SetSyncResult";
            // A record missing either id has nothing to link downstream. It is marked Synced with
            // business id 0 through SetSyncResultAsync, which also writes 0 into the sync items
            // store, and it is not published.
            if (newItem.OrgId <= 0 || newItem.UserId <= 0)
            {
                await SetSyncResultAsync(new SyncResultRequest()
                {
                    Id = item.Id,
                    BusinessId = 0,
                    SyncStatus = SyncStatus.Synced,
                    SyncTime = DateTime.Now,
                    ResultEventId = resultEventId,
                },
                cancellationToken);
                return;
            }
            if (newItem.OrgId > 0)
            {
                // Replaces the local organisation id with its business id from the organisation
                // sync table.
                newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new()
                {
                    TableName = TableNames.Organization,
                    TableId = item.OrgId,
                }, cancellationToken);
                if (newItem.OrgId <= 0)
                {
                    // No business id yet means the organisation has not synced. The push stops
                    // without changing the sync status, so a later SyncUnfinishedAsync run can
                    // retry.
                    return;
                }
            }
            if (newItem.UserId > 0)
            {
                // Same substitution for the user, through the user info sync table.
                newItem.UserId = await _syncItemsClient.GetBusinessIdAsync(new()
                {
                    TableName = TableNames.UserInfo,
                    TableId = item.UserId,
                }, cancellationToken);
                if (newItem.UserId <= 0)
                {
                    return;
                }
            }
            // Publishes the clone, converted from the entity type to the configured request type,
            // so the receiver sees business ids for organisation and user and the local Id for
            // matching the result.
            await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<dynamic>
            {
                Id = newItem.Id,
                TableName = nameof(OrgLeaderInfo),
                BusinessId = newItem.BusinessId,
                ResultEventId = resultEventId,
                Data = newItem.Adapt(_sourceType, _destinationType)
            }, cancellationToken);
        }
        #endregion
    }
}
