/*
 * Stores patient transfer records that arrive from outside providers and publishes them to a
 * configured sync event. SetAsync finds an existing row by id, or by provider name plus outside
 * id, then goes to UpdateAsync or AddAsync. Each successful write records the data's MD5 in the
 * sync items store through the client, then calls PushSyncAsync. Updates whose MD5 matches the
 * stored one are skipped. Publishing swaps each local reference id for the business id recorded
 * for that table, and sync results come back through SetSyncResultAsync, while SyncUnfinishedAsync
 * re-pushes rows whose status is not Success.
 */
using System.ComponentModel;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DatabaseAccessor;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 病人转科信息服务类
    /// </summary>
    [Description("病人转科信息服务类")]
    [DisplayName("病人转科信息服务类")]
    [ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
    public class PatientTransferOrgService : IPatientTransferOrgService
    {
        private readonly IServiceProvider _provider;
        /// <summary>
        /// Source and destination types are the pair passed to Adapt in PushSyncAsync to build the
        /// published payload.
        /// </summary>
        private readonly Type _sourceType;
        private readonly Type _destinationType;
        private readonly ISqlSugarRepository<PatientTransferOrg> _repository;
        private readonly ISyncItemsClient _syncItemsClient;
        /// <summary>
        /// Null or invalid means pushing is off: SyncUnfinishedAsync and PushSyncAsync both return
        /// early, so the unset destination type and event id are never read.
        /// </summary>
        private readonly SysncSetting? _syncSetting;
        private readonly string _syncEventId;
        /// <summary>
        /// A value of zero or less means SyncUnfinishedAsync loads every unfinished row, with no
        /// Take limit.
        /// </summary>
        private readonly int _batchSize;

        /// <summary>
        /// 构造函数
        /// </summary>
        public PatientTransferOrgService(IServiceProvider provider
            , ISqlSugarRepository<PatientTransferOrg> repository
            , ISyncItemsClient syncItemsClient
            , IOptions<SyncSettingsOptions> syncOptions)
        {
            this._provider = provider;
            this._syncItemsClient = syncItemsClient;
            this._sourceType = typeof(PatientTransferOrg);
            this._batchSize = syncOptions.Value.BatchSize;
            // The setting is looked up by the table name; only when it exists and IsValid passes
            // are the destination type and event id filled in.
            this._syncSetting = syncOptions.Value?["PatientTransferOrg"];
            if (this._syncSetting != null && this._syncSetting.IsValid())
            {
                this._destinationType = this._syncSetting.RequestType;
                this._syncEventId = this._syncSetting.EventId;
            }
            this._repository = repository;

        }

        /// <summary>
        /// 获取病人转科信息分页列表(高级接口)
        /// </summary>
        [DisplayName("获取病人转科信息分页列表")]
        [ApiDescriptionSettings(Name = "page")]
        [HttpGet]
        public virtual async Task<IPagedList<PatientTransferOrgItemResponse>> PageAsync([FromQuery] PagePatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            // Sorting is built from the request with "Id" as the fallback field, and rows are
            // mapped to item responses while paging.
            return await _repository.AsQueryable().OrderBuilder(request, "", "Id", true).ToPagedListAsync<PatientTransferOrg, PatientTransferOrgItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取病人转科信息列表(简易接口)
        /// </summary>
        /// <remarks>无需分页</remarks>
        [DisplayName("获取病人转科信息列表")]
        public virtual async Task<IEnumerable<PatientTransferOrgItemResponse>> GetListAsync([FromQuery] ListPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            // Returns every row, newest ModifyTime first, with no paging.
            return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<PatientTransferOrgItemResponse>().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条病人转科信息对象实例
        /// </summary>
        [ApiDescriptionSettings(Name = "Get")]
        [HttpGet]
        [DisplayName("获取单条病人转科信息对象实例")]
        public virtual Task<PatientTransferOrgResponse> GetAsync([FromQuery] KeyPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<PatientTransferOrgResponse>().FirstAsync(cancellationToken);
        }


        /// <summary>
        /// 设置病人转科信息
        /// </summary>
        [ApiDescriptionSettings(Name = "Set")]
        [HttpPost]
        [DisplayName("设置病人转科信息")]
        [UnitOfWork]
        public virtual async Task<bool> SetAsync(SetPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            bool result = false;


            // A caller may omit the id and send only provider name and outside id; the lookup
            // fills the id, and when no row matches the id stays 0 so the request becomes an
            // insert. Example: ProviderName "A" and OutId "X1" matching row 57 set Id to 57, which
            // leads to an update.
            if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
            {
                request.Id = await this._repository.AsQueryable()
                    .Where(x => x.ProviderName == request.ProviderName
                    && x.OutId == request.OutId)
                    .Select(x => x.Id).FirstAsync(cancellationToken);
            }

            // A positive id is still checked against the table, so an id with no row goes to
            // AddAsync instead of UpdateAsync.
            bool exists = request.Id > 0;
            if (exists)
            {
                exists = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            }

            if (exists)
            {
                result = await this.UpdateAsync(request, cancellationToken);
            }
            else
            {
                (result, _) = await this.AddAsync(request, cancellationToken);
            }
            return result;

        }

        /// <summary>
        /// 设置病人转科信息同步状态
        /// </summary>
        [ApiDescriptionSettings(Name = "SetSyncStatus")]
        [HttpPost]
        [DisplayName("设置病人转科信息同步状态")]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            // Rejects numbers that are not defined members of SyncStatus before they reach the
            // database.
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.D1548);
            }
            bool result = true;
            // When no row has this id, nothing is written and the method still returns true.
            PatientTransferOrg entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (entity.HasVal())
            {
                // Only SyncStatus is changed on the loaded entity; IgnoreColumns with its first
                // argument true leaves null properties out of the UPDATE.
                int rows = await _repository.AsUpdateable(entity).ReSetValue(x =>
                {
                    x.SyncStatus = request.SyncStatus;

                }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);

                result = rows > 0;
            }
            return result;
        }

        /// <summary>
        /// 设置病人转科信息同步结果
        /// </summary>
        [ApiDescriptionSettings(Name = "SetSyncResult")]
        [HttpPost]
        [DisplayName("设置病人转科信息同步结果")]
        [UnitOfWork]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
            {
                throw Oops.Oh(ErrorCode.D1548);
            }
            bool result = true;
            PatientTransferOrg entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (entity.HasVal())
            {
                // Same update as SetSyncStatusAsync, but it also stores the business id and sync
                // time reported back by the receiver.
                int rows = await _repository.AsUpdateable(entity).ReSetValue(x =>
                {
                    x.SyncStatus = request.SyncStatus;
                    x.BusinessId = request.BusinessId;
                    x.SyncBusinessTime = request.SyncTime;

                }).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);

                result = rows > 0;
                if (result)
                {
                    // The business id is also saved in the sync items store under this table name
                    // and row id, which lets GetBusinessIdAsync resolve references to this row;
                    // the result is true only if both writes succeed.
                    result &= await this._syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest() { TableName = nameof(PatientTransferOrg), TableId = request.Id, BusinessId = request.BusinessId }, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// 同步病人转科信息未完成的任务
        /// </summary>
        [ApiDescriptionSettings(Name = "SyncUnfinished")]
        [HttpPost]
        [DisplayName("同步病人转科信息未完成的任务")]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            if (this._syncSetting == null || !this._syncSetting.IsValid())
            {
                return true;
            }
            bool result = false;
            try
            {
                // Unfinished means any status other than Success; the cutoff on LatestTime applies
                // only when dateTime is given, and the oldest rows come first.
                var query = this._repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.Success)
                     .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                    .OrderBy(u => u.LatestTime, orderByType: SqlSugar.OrderByType.Asc);
                if (this._batchSize > 0)
                {
                    query = query.Take(this._batchSize);
                }
                var list = await query.ToListAsync(cancellationToken);
                foreach (var item in list)
                {
                    // Rows are pushed one at a time in order; a row whose references have no
                    // business id yet is not published and stays unfinished, so a later run picks
                    // it up again.
                    await PushSyncAsync(item, cancellationToken);
                }
                result = true;
            }
            catch (Exception)
            {

                // Any failure, including one from a single push, is rethrown as one general
                // message; rows pushed before the failure have already been published.
                throw Oops.Oh($"同步病人转科信息未完成的任务失败");

            }

            return result;
        }

        /// <summary>
        /// 删除病人转科信息
        /// </summary>
        [ApiDescriptionSettings(Name = "Delete")]
        [HttpDelete]
        [DisplayName("删除病人转科信息")]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            // Deleting a missing id throws D1500 instead of returning false.
            var exists = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            if (!exists)
            {
                throw Oops.Oh(ErrorCode.D1500);
            }
            return await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);

        }

        /// <summary>
        /// 增加病人转科信息
        /// </summary>
        private async Task<(bool, long)> AddAsync(SetPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            bool result = false;
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            // Provider name plus outside id must be unique; a second insert with the same pair
            // throws D1509.
            var exist = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken);
            if (exist)
            {
                throw Oops.Oh(ErrorCode.D1509);
            }
            PatientTransferOrg? item = request.Adapt<PatientTransferOrg>();


            if (item.HasVal())
            {
                bool inserted = await _repository.InsertAsync(item, cancellationToken);
                if (inserted)
                {
                    // Success needs both a true insert result and a positive Id on the entity
                    // after the insert.
                    result = item.Id > 0;
                }
                if (result)
                {
                    // The sync item is recorded before the push, so the stored MD5 is kept even
                    // when PushSyncAsync returns without publishing.
                    await this.SetSyncItemAsync(item, cancellationToken);
                    await this.PushSyncAsync(item, cancellationToken);

                }
            }
            // On failure the returned id is 0.
            return (result, result ? item.Id : 0);
        }
        /// <summary>
        /// 修改病人转科信息
        /// </summary>
        private async Task<bool> UpdateAsync(SetPatientTransferOrgRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1501);
            }
            // The uniqueness check leaves out this row's own id, so keeping the same provider name
            // and outside id on an update is allowed.
            var exists = await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken);
            if (exists)
            {
                throw Oops.Oh(ErrorCode.D1509);
            }

            PatientTransferOrg? item = request.Adapt<PatientTransferOrg>();
            // An unchanged record returns true with no database write and no push.
            if (!await IsChangeAsync(item, cancellationToken))
            {
                //没有变更
                return true;
            }
            bool result = false;

            if (item.HasVal())
            {
                // The entity is built only from the request, so IgnoreColumns with its first
                // argument true keeps null request fields from overwriting stored values.
                int rows = await _repository.AsUpdateable(item).IgnoreColumns(true, false, false).ExecuteCommandAsync(cancellationToken);
                result = rows > 0;
                if (result)
                {
                    await this.SetSyncItemAsync(item, cancellationToken);

                    await this.PushSyncAsync(item, cancellationToken);
                }
            }

            return result;
        }
        /// <summary>
        /// 判断病人转科信息是否有变更
        /// </summary>
        private async Task<bool> IsChangeAsync(PatientTransferOrg item, CancellationToken cancellationToken = default)
        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.D1501);
            }
            // The MD5 is taken over the whole mapped entity and compared case-insensitively with
            // the one stored for this provider name and outside id.
            string md5 = item.ToMD5<PatientTransferOrg>();
            var oldMd5 = await this._syncItemsClient.GetMD5Async(new GetOutRequest()
            {
                TableName = nameof(PatientTransferOrg),
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            var originMd5 = await this._syncItemsClient.GetOriginMd5Async(new GetOutRequest()
            {
                TableName = nameof(PatientTransferOrg),
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            // A missing stored MD5 never equals the new one, so a record never seen before always
            // counts as changed.
            bool result = !string.Equals(md5, oldMd5, StringComparison.OrdinalIgnoreCase);
            if (!result)
            {
                //数据没有变更时更新同步表
                if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
                {
                    // When the data is unchanged but the stored origin MD5 is blank or differs
                    // from the item's, only the sync item is refreshed, so the origin MD5 is
                    // brought up to date without a write or push.
                    await this.SetSyncItemAsync(item, cancellationToken);
                }
            }

            return result;
        }
        /// <summary>
        /// 加入到同步表
        /// </summary>
        private Task<bool> SetSyncItemAsync(PatientTransferOrg item, CancellationToken cancellationToken = default)

        {
            if (item == null)
            {
                Oops.Oh(ErrorCode.D1501);
            }
            // The sync item ties this row's id to its provider name and outside id and stores both
            // the data MD5 and the origin MD5 that IsChangeAsync later compares.
            return _syncItemsClient.SetAsync(new SetSyncItemsRequest()
            {
                TableName = nameof(PatientTransferOrg),
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = item.OutId,
                DataMD5 = item.ToMD5<PatientTransferOrg>(),
                OriginMd5 = item.OriginMd5
            }, cancellationToken);
        }
        /// <summary>
        /// 推送数据
        /// </summary>
        private async Task PushSyncAsync(PatientTransferOrg item, CancellationToken cancellationToken = default)
        {
            if (this._syncSetting == null || !this._syncSetting.IsValid())
            {
                return;
            }
            // Work on a clone so that swapping in business ids leaves the caller's entity holding
            // local ids.
            var newItem = item.Clone();
            // Each reference above 0 must resolve to a business id above 0, or the push stops
            // without publishing; a reference of 0 is sent as 0. Example: FromOrgId 12 resolving
            // to 3051 is published as 3051, and if it resolves to 0 nothing is sent.
            if (newItem.BeHospitalizedId > 0)
            {
                newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.PatientBeHospitalized, TableId = item.BeHospitalizedId }, cancellationToken);
                if (newItem.BeHospitalizedId <= 0)
                {
                    return;
                }
            }
            if (newItem.FromOrgId > 0)
            {
                newItem.FromOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.Organization, TableId = item.FromOrgId }, cancellationToken);
                if (newItem.FromOrgId <= 0)
                {
                    return;
                }
            }
            if (newItem.OperateUserId > 0)
            {
                newItem.OperateUserId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.UserInfo, TableId = item.OperateUserId }, cancellationToken);
                if (newItem.OperateUserId <= 0)
                {
                    return;
                }
            }
            if (newItem.ToOrgId > 0)
            {
                newItem.ToOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest() { TableName = TableNames.Organization, TableId = item.ToOrgId }, cancellationToken);
                if (newItem.ToOrgId <= 0)
                {
                    return;
                }
            }
            // The message goes to the configured event id and carries the row id, its current
            // business id, and a result event name ending in SetSyncResult; Data is the clone
            // mapped from the entity type to the configured destination type.
            await CAP.MessageCenter.PublishAsync(this._syncEventId,
                new SyncRequest<object>()
                {
                    Id = newItem.Id,
                    TableName = nameof(PatientTransferOrg),
                    BusinessId = newItem.BusinessId,
                    ResultEventId = "Rendanix.DataSync.PatientTransferOrg:SetSyncResult",
                    Data = newItem.Adapt(this._sourceType, this._destinationType)
                }, cancellationToken);
        }
    }
}
