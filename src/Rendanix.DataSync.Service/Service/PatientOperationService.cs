/*
 * Serves patient operation records over HTTP: paging, listing, fetching, upserting, soft-style
 * deleting and recording sync outcomes, all through a SqlSugar repository. SetAsync resolves the
 * target row by Id or by the ProviderName plus OutId pair, then routes to AddAsync or UpdateAsync.
 * After a successful write, both record an MD5 fingerprint through ISyncItemsClient and then call
 * PushSyncAsync, which swaps foreign keys for business ids and publishes a SyncRequest.
 * SetSyncResultAsync stores the returned status and business id, and SyncUnfinishedAsync re-pushes
 * rows not yet marked Success. The sync setting is read once in the constructor, and every push
 * path checks it first.
 */
using Rendanix.CAP;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Furion.DatabaseAccessor;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System.ComponentModel;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 病人手术记录信息服务类
    /// </summary>
    [DisplayName("病人手术记录信息服务类")]
    [Description("病人手术记录信息服务类")]
    [ApiDescriptionSettings("DataSync", Module = "data",Order = 920)]
    public class PatientOperationService : IPatientOperationService
    {
        private readonly IServiceProvider _provider;

        /// <summary>
        /// 仓储
        /// </summary>
        private readonly ISqlSugarRepository<PatientOperation> _repository;

        private readonly ISyncItemsClient _syncItemsClient;
        /// <summary>
        /// Looked up by table name in the constructor and null when there is no entry. When the
        /// entry is present but not valid, _destinationType and _syncEventId stay unset, so every
        /// sync path checks IsValid again before using them.
        /// </summary>
        private readonly SysncSetting? _syncSetting;
        /// <summary>
        /// Source and destination types are passed to Adapt in PushSyncAsync to map the entity onto
        /// the configured request type.
        /// </summary>
        private readonly Type _sourceType;
        private readonly Type? _destinationType;
        private readonly string _syncEventId;
        /// <summary>
        /// Zero or negative means SyncUnfinishedAsync loads all pending rows with no limit.
        /// </summary>
        private readonly int _batchSize;

        public PatientOperationService(IServiceProvider provider,
            ISqlSugarRepository<PatientOperation> repository,
            ISyncItemsClient syncItemsClient,
            IOptions<SyncSettingsOptions> syncOptions)
        {
            _provider = provider;
            _syncItemsClient = syncItemsClient;
            _sourceType = typeof(PatientOperation);
            _batchSize = syncOptions.Value.BatchSize;
            _syncSetting = syncOptions.Value?[TableNames.PatientOperation.ToString()];
            // Only a valid setting supplies the destination type and event id; otherwise the
            // service still works, but PushSyncAsync publishes nothing.
            if (_syncSetting != null && _syncSetting.IsValid())
            {
                _destinationType = _syncSetting!.RequestType;
                _syncEventId = _syncSetting.EventId!;
            }

            _repository = repository;
        }

        /// <summary>
        /// 获取病人手术记录信息分页列表
        /// </summary>
        [DisplayName("获取病人手术记录信息分页列表")]
        [ApiDescriptionSettings(Name = "page")]
        [HttpGet]
        public virtual async Task<IPagedList<PatientOperationItemResponse>> PageAsync([FromQuery] PagePatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            // Ordering comes from the request through OrderBuilder, with "Id" passed as the field
            // argument. Paging and projection to the item response run in the same query.
            var patientOperations = await _repository.AsQueryable()
                   .OrderBuilder(request, "", "Id", true)
                   .ToPagedListAsync<PatientOperation, PatientOperationItemResponse>(request, cancellationToken);

            return patientOperations;
        }

        /// <summary>
        /// 获取病人手术记录信息列表
        /// </summary>
        [DisplayName("获取病人手术记录信息列表")]
        public virtual async Task<IEnumerable<PatientOperationItemResponse>> GetListAsync([FromQuery] ListPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            // Returns every row, newest ModifyTime first, projected to the item response, with no
            // paging.
            var patientOperations = await _repository.AsQueryable()
                .OrderByDescending(x => x.ModifyTime)
                .Select<PatientOperationItemResponse>()
                .ToListAsync(cancellationToken);

            return patientOperations;
        }

        /// <summary>
        /// 获取单条病人手术记录信息对象实例
        /// </summary>
        [DisplayName("获取单条病人手术记录信息对象实例")]
        [ApiDescriptionSettings(Name = "Get")]
        [HttpGet]
        public virtual Task<PatientOperationResponse> GetAsync([FromQuery] KeyPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            // The query task is returned without being awaited here, so the caller's await
            // performs the database read.
            var patientOperation = _repository.AsQueryable()
                    .Where(x => x.Id == request.Id)
                    .Select<PatientOperationResponse>()
                    .FirstAsync(cancellationToken);

            return patientOperation;
        }

        /// <summary>
        /// 设置病人手术记录信息
        /// </summary>
        /// <remarks>
        /// 若请求参数 Id 大于0，但数据不存在，则新增一条数据；若 Id 小于或等于0，则表示新增数据
        /// </remarks>
        /// <param name="request"></param>
        [DisplayName("设置病人手术记录信息")]
        [ApiDescriptionSettings(Name = "Set")]
        [HttpPost]
        [UnitOfWork]
        public virtual async Task<bool> SetAsync(SetPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            var result = false;
            // When the caller has no local Id, ProviderName plus OutId identify the source record.
            // For example, Id 0 with provider "A" and OutId "5" takes the existing row's Id, or
            // leaves 0 when no row matches.
            if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
            {
                request.Id = await _repository.AsQueryable()
                    .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                    .Select(x => x.Id)
                    .FirstAsync(cancellationToken);
            }

            // A positive Id that no longer exists is treated as an insert, as the remarks
            // describe.
            bool isUpdate = request.Id > 0;
            if (isUpdate)
            {
                isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            }

            if (isUpdate)
            {
                result = await UpdateAsync(request, cancellationToken);
            }
            else
            {
                // The new Id is discarded; only the success flag reaches the caller.
                var (ret, id) = await AddAsync(request, cancellationToken);
                result = ret;
            }

            return result;
        }

        /// <summary>
        /// 设置病人手术记录信息同步状态
        /// </summary>
        /// <param name="request"></param>
        [DisplayName("设置病人手术记录信息同步状态")]
        [ApiDescriptionSettings(Name = "SetSyncStatus")]
        [HttpPost]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            // Rejects integers outside the declared SyncStatus members, such as an arbitrary value
            // cast to the enum.
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.SyncStatusInvalid);
            }

            var result = true;
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // When no row has this Id, nothing is written and the method still returns true.
            if (item.HasVal())
            {
                // Only SyncStatus is changed on the loaded entity. The first true argument of
                // IgnoreColumns leaves null-valued properties out of the UPDATE.
                var rows = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                    })
                    .IgnoreColumns(true, false, false)
                    .ExecuteCommandAsync(cancellationToken);
                result = rows > 0;
            }

            return result;
        }

        /// <summary>
        /// 设置病人手术记录信息同步结果
        /// </summary>
        /// <param name="request"></param>
        [DisplayName("设置病人手术记录信息同步结果")]
        [ApiDescriptionSettings(Name = "SetSyncResult")]
        [HttpPost]
        [UnitOfWork]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.SyncStatusInvalid);
            }

            var result = true;
            var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // As in SetSyncStatusAsync, an unknown Id returns true without writing anything.
            if (item.HasVal())
            {
                var rows = await _repository.AsUpdateable(item)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                        x.BusinessId = request.BusinessId;
                        x.SyncBusinessTime = request.SyncTime;
                    })
                    .IgnoreColumns(true, false, false)
                    .ExecuteCommandAsync(cancellationToken);
                result = rows > 0;

                //写入业务ID关联
                if (result)
                { 
                    result = result && await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
                    {
                        TableName = TableNames.PatientOperation.ToString(),
                        TableId = request.Id,
                        BusinessId = request.BusinessId
                    },cancellationToken);
                }
            }

            return result;
        }

        /// <summary>
        /// 同步病人手术记录信息未完成的任务
        /// </summary>
        [DisplayName("同步病人手术记录信息未完成的任务")]
        [ApiDescriptionSettings(Name = "SyncUnfinished")]
        [HttpPost]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            // Without a valid sync setting nothing can be published, so the call reports success.
            if (_syncSetting == null || !_syncSetting.IsValid())
            {
                return true;
            }
            bool result = false;
            try
            {
                // Selects rows not yet synced successfully, optionally only those with LatestTime
                // at or before dateTime, oldest first. With a batch size of 100, each call
                // therefore drains the 100 oldest pending rows.
                var queryItems = _repository.AsQueryable()
                    .Where(u => u.SyncStatus != SyncStatus.Success)
                    .WhereIF (dateTime.HasValue, u=> u.LatestTime <= dateTime)
                    .OrderBy(u => u.LatestTime);
                if (_batchSize > 0)
                {
                    queryItems = queryItems.Take(_batchSize);
                }
                var items = await queryItems.ToListAsync(cancellationToken);
                // Pushes run one after another. The first exception stops the remaining items.
                foreach (var item in items)
                {
                    await PushSyncAsync(item,cancellationToken);
                }
                result = true;
            }
            catch (Exception)
            {
                // Any caught exception is replaced by this fixed message.
                throw Oops.Oh("同步病人手术记录信息未完成的任务失败");
            }
            return result;
        }

        /// <summary>
        /// 删除病人手术记录信息
        /// </summary>
        /// <param name="request"></param>
        [DisplayName("删除病人手术记录信息")]
        [ApiDescriptionSettings(Name = "Delete")]
        [HttpDelete]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            var patientOperation = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // A missing row throws DataNotExist rather than returning false.
            if (!patientOperation.HasVal())
                throw Oops.Oh(ErrorCode.DataNotExist);

            // Removal goes through FakeDeleteAsync on the loaded entity; success means at least
            // one row was affected.
            int rows = await _repository.FakeDeleteAsync(patientOperation, cancellationToken);
            return rows > 0;
        }

        private async Task<(bool, long)> AddAsync(SetPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            // The ProviderName plus OutId pair must be unique. This check can fire when SetAsync
            // skipped its lookup, for example when OutId is empty, or when a positive Id was not
            // found but the pair exists on another row.
            var isExist = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken);
            if (isExist)
            {
                throw Oops.Oh(ErrorCode.DuplicateData);
            }

            var item = request.Adapt<PatientOperation>();
            var result = false;
            if (item.HasVal())
            {
                var inserted = await _repository.InsertAsync(item, cancellationToken);
                // Success needs both the insert to report true and a positive Id to be assigned to
                // the entity.
                if (inserted)
                    result = item.Id > 0;

                if (result)
                {
                    // The fingerprint is recorded before publishing, so the stored MD5 describes
                    // the data that was pushed.
                    await SetSyncItemAsync(item,cancellationToken);
                    await PushSyncAsync(item,cancellationToken);
                }
            }

            return (result, result ? item.Id : 0);
        }

        private async Task<bool> UpdateAsync(SetPatientOperationRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
                throw Oops.Oh(ErrorCode.InvalidRequestObject);

            // Excludes the row itself, so keeping its own ProviderName and OutId is not reported
            // as a duplicate.
            var isExist = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName &&
            x.OutId == request.OutId && x.Id != request.Id, cancellationToken);
            if (isExist)
            {
                throw Oops.Oh(ErrorCode.DuplicateData);
            }

            var item = request.Adapt<PatientOperation>();
            //数据状态判断
            if (!await IsChangeAsync(item, cancellationToken))
            {
                return true;
            }
            var result = false;
            if (item.HasVal())
            {
                // Writes the mapped entity. Null properties are skipped, so request fields left
                // null keep their stored values.
                var rows = await _repository.AsUpdateable(item)
                    .IgnoreColumns(true, false, false)
                    .ExecuteCommandAsync(cancellationToken);
                result = rows > 0;

                if (result)
                {
                    await SetSyncItemAsync(item,cancellationToken);
                    await PushSyncAsync(item,cancellationToken);
                }
            }

            return result;
        }

        private async Task<bool> IsChangeAsync(PatientOperation item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.InvalidRequestObject);
            }
            // Detects change by comparing the entity's MD5 with the fingerprint stored by the sync
            // items client, ignoring case.
            var newMD5 = item.ToMD5();
            var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest()
            {
                TableName = TableNames.PatientOperation,
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest()
            {
                TableName = TableNames.PatientOperation,
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            // True means the data fingerprint differs from the stored one.
            var result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
            //若数据一致，但是数据源不一致了，更新数据源
            if (!result)
            {
                // When the data matches but the stored origin MD5 is blank or differs from the
                // item's, only the sync item is refreshed. The method still returns false, so
                // UpdateAsync neither writes nor publishes.
                if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
                {
                    await SetSyncItemAsync(item, cancellationToken);
                }

            }
            return result;
        }
        private Task<bool> SetSyncItemAsync(PatientOperation item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.InvalidRequestObject);
            }
            // Records the table name, local Id, source key and both fingerprints that
            // IsChangeAsync later compares against.
            return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
            {
                TableName = nameof(PatientOperation),
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = item.OutId,
                DataMD5 = item.ToMD5(),
                OriginMd5 = item.OriginMd5
            }, cancellationToken);
        }

        private async Task PushSyncAsync(PatientOperation item, CancellationToken cancellationToken = default)
        {
            if (_syncSetting == null || !_syncSetting.IsValid())
            {
                return;
            }
            // Foreign keys are rewritten on newItem, while each lookup reads its id from item.
            var newItem = item.Clone()!;
            // Each positive foreign key is replaced with the target system's business id. If the
            // referenced record has none yet (the lookup returns 0 or less), the push stops
            // silently. SyncStatus is not touched here, so SyncUnfinishedAsync retries the row
            // while it is not Success. A key of 0 skips its lookup and is sent as 0.
            if (newItem.BeHospitalizedId > 0)
            {
                newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = TableNames.PatientBeHospitalized,
                    TableId = item.BeHospitalizedId,
                }, cancellationToken);
                if (newItem.BeHospitalizedId <= 0)
                    return;
            }
            // Same rule for the operating user: without a business id for the user, nothing is
            // published.
            if (newItem.OperateUserId > 0)
            {
                newItem.OperateUserId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = TableNames.UserInfo,
                    TableId = item.OperateUserId,
                }, cancellationToken);
                if (newItem.OperateUserId <= 0)
                    return;
            }
            
            // Same rule for the organization.
            if (newItem.OrgId > 0)
            {
                newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
                {
                    TableName = TableNames.Organization,
                    TableId = item.OrgId,
                }, cancellationToken);
                if (newItem.OrgId <= 0)
                    return;
            }
            
            // Published on the configured event id. ResultEventId names the route for the result,
            // and Data is newItem mapped from the entity type to the configured request type.
            await MessageCenter.PublishAsync<SyncRequest<object>>(_syncEventId, new SyncRequest<object>()
            {
                Id = newItem.Id,
                TableName = "PatientOperation",
                BusinessId = newItem.BusinessId,
                ResultEventId = "Rendanix.DataSync.PatientOperation:SetSyncResult",
                Data = newItem.Adapt(_sourceType, _destinationType)
            },cancellationToken);

        }
    }
}
