/*
 * Keeps patient inspection records in the database and forwards each accepted change as a sync
 * message. SetAsync resolves an incoming record to an existing row, first by id and then by
 * provider name and external id, and takes either the update or the add path. Both paths store a
 * content hash in the sync items table through ISyncItemsClient and then call PushSyncAsync.
 * PushSyncAsync translates the record's foreign keys into business ids and publishes the record
 * under the configured event id. The result comes back through SetSyncResultAsync, and
 * SyncUnfinishedAsync re-sends rows whose status is not yet Success.
 */
using Rendanix;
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
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using Newtonsoft.Json;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;
using System.Transactions;
using Rendanix.DataSync;
using Rendanix.Service;
using Mapster;
using Furion.FriendlyException;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 病人检查信息服务类
    /// </summary>
    [Description("病人检查信息服务类")]
    [DisplayName("病人检查信息服务类")]
    [ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
    public class PatientInspectionService : IPatientInspectionService, ITransient
    {
        /// <summary>
        /// 服务注入对象
        /// </summary>
        private readonly IServiceProvider _provider;

        /// <summary>
        /// 仓储对象实例
        /// </summary>
        private readonly ISqlSugarRepository<PatientInspection> _repository;

        /// <summary>
        /// 数据同步项客户端服务接口
        /// </summary>
        private readonly ISyncItemsClient _syncItemsClient;

        /// <summary>
        /// 同步配置
        /// </summary>
        private readonly SysncSetting _syncSetting;
        
        /// <summary>
        /// 源数据类型
        /// </summary>
        private readonly Type _sourceType;
        
        /// <summary>
        /// 目标数据类型
        /// </summary>
        private readonly Type _destinationType;
        /// <summary>
        /// 同步的事件ID
        /// </summary>
        private readonly string _syncEventId;
        /// <summary>
        /// 批量大小
        /// </summary>
        private readonly int _batchSize;
        
        /// <summary>
        /// 病人检查信息服务
        /// </summary>
        /// <param name="provider">服务注入对象</param>
        /// <param name="repository">仓储对象实例</param>
        /// <param name="syncItemsClient">数据同步项客户端</param>
        /// <param name="syncOptions">同步配置</param>
        public PatientInspectionService(IServiceProvider provider, ISqlSugarRepository<PatientInspection> repository, 
            ISyncItemsClient syncItemsClient, IOptions<SyncSettingsOptions> syncOptions)
        {
            // _destinationType and _syncEventId are set only when the "PatientInspection" setting
            // exists and IsValid() passes. Otherwise they stay null. PushSyncAsync and
            // SyncUnfinishedAsync repeat the same check before using them, so a missing setting
            // turns syncing into a no-op rather than a failure.
            _provider = provider;
            _syncItemsClient = syncItemsClient;
            _sourceType = typeof(PatientInspection);
            // A BatchSize of zero or less means no limit in SyncUnfinishedAsync.
            _batchSize = syncOptions.Value.BatchSize;
            _syncSetting = syncOptions.Value?["PatientInspection"];
            if(_syncSetting != null && _syncSetting.IsValid())
            {
                _destinationType = _syncSetting.RequestType;
                _syncEventId = _syncSetting.EventId;
            }
            _repository = repository;
        }

        /// <summary>
        /// 获取病人检查信息分页列表
        /// </summary>
        /// <param name="request">分页查询请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [DisplayName("获取病人检查信息分页列表")]
        [ApiDescriptionSettings(Name = "page"), HttpGet]
        public virtual async Task<IPagedList<PatientInspectionItemResponse>> PageAsync([FromQuery] PagePatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            // OrderBuilder applies the sort given in the request before paging. ToPagedListAsync
            // projects the PatientInspection rows to PatientInspectionItemResponse and uses the
            // request for its paging.
            return await _repository.AsQueryable()
                .OrderBuilder(request)
                .ToPagedListAsync<PatientInspection, PatientInspectionItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取病人检查信息列表
        /// </summary>
        /// <param name="request">检索列表请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [DisplayName("获取病人检查信息列表")]
        public virtual async Task<IEnumerable<PatientInspectionItemResponse>> GetListAsync([FromQuery] ListPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            // The request's values are not used here. Every row is returned, newest ModifyTime
            // first, projected to the item response.
            return await _repository.AsQueryable()
                .OrderByDescending(x => x.ModifyTime)
                .Select<PatientInspectionItemResponse>().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条病人检查信息对象实例
        /// </summary>
        /// <param name="request">关键字请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        /// <exception cref="InvalidOperationException">`<see cref="InvalidOperationException"/>`</exception>
        [ApiDescriptionSettings(Name = "Get"), HttpGet]
        [DisplayName("获取单条病人检查信息对象实例")]
        public virtual Task<PatientInspectionResponse> GetAsync([FromQuery] KeyPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            // The projection is built from the Id alone. FirstAsync resolves to the first matching
            // row, or nothing when the id has no row.
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            return _repository.AsQueryable()
                .Where(x => x.Id == request.Id)
                .Select<PatientInspectionResponse>().FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 设置病人检查信息
        /// </summary>
        /// <remarks>当主键不为0时进行编辑操作，否则添加操作</remarks>
        /// <param name="request"></param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Set"), HttpPost]
        [DisplayName("设置病人检查信息")]
        [UnitOfWork]
        public virtual async Task<bool> SetAsync(SetPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            // The Id decides the path: a positive Id that exists in the table is updated, and
            // anything else is added. A request with Id 0 can still update when its provider name
            // and external id match a stored row.
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            bool result = false;
            // 根据三方唯一索引查询主键
            if(request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
            {
                // The stored key is looked up by the pair (ProviderName, OutId), which the add and
                // update paths treat as unique. When no row matches, Id does not become positive,
                // so the existence check below fails and the add path runs.
                request.Id = await _repository.AsQueryable()
                    .Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId)
                    .Select(x => x.Id).FirstAsync(cancellationToken);
            }
            // 根据主键判断是否存在，存在则更新
            if(request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            {
                result = await UpdateAsync(request, cancellationToken);
            }
            else
            {
                // Only the success flag from AddAsync is returned. The new id it also yields is
                // dropped here.
                result = (await AddAsync(request, cancellationToken)).Item1;
            }
            return result;
        }

        /// <summary>
        /// 设置病人检查信息检查报告文件数据方式
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "SetReportFileType"), HttpPost]
        [DisplayName("设置病人检查信息检查报告文件数据方式")]
        public virtual async Task<bool> SetReportFileTypeAsync(SetReportFileTypeRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            // The value is range-checked against ReportFileType before any database access. For
            // example, an integer with no matching enum member is rejected with SW0047.
            if (!Enum.IsDefined(typeof(ReportFileType), request.ReportFileType)) throw Oops.Oh(ErrorCode.SW0047);
            bool result = true;
            // When no row has this Id, nothing is updated and the method still returns true.
            var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if(entity.HasVal())
            {
                // ReSetValue changes only ReportFileType on the loaded entity. IgnoreColumns(true)
                // leaves null-valued columns out of the UPDATE, so other fields are written back
                // as they were loaded.
                int count = await _repository.AsUpdateable(entity)
                    .ReSetValue(x =>
                    {
                        x.ReportFileType = request.ReportFileType;
                    }).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
                result = count > 0;
            }
            return result;
        }

        /// <summary>
        /// 设置病人检查信息同步状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "SetSyncStatus"), HttpPost]
        [DisplayName("设置病人检查信息同步状态")]
        public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            // SyncStatus is validated the same way SetReportFileTypeAsync validates
            // ReportFileType. A missing row again gives true without any write.
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.SW0047);
            bool result = true;
            var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (entity.HasVal())
            {
                // Only SyncStatus is changed here, and BusinessId and sync time are left alone.
                // SetSyncResultAsync is the method that also records those.
                int count = await _repository.AsUpdateable(entity)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                    }).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
                result = count > 0;
            }
            return result;
        }

        /// <summary>
        /// 设置病人检查信息同步结果
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [UnitOfWork]
        [ApiDescriptionSettings(Name = "SetSyncResult"), HttpPost]
        [DisplayName("设置病人检查信息同步结果")]
        public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            // The row update and the sync items call run inside one unit of work because of
            // [UnitOfWork].
            if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus)) throw Oops.Oh(ErrorCode.SW0047);
            bool result = true;
            var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (entity.HasVal())
            {
                // Status, business id and sync time are written together from the request, on top
                // of the row as loaded.
                int count = await _repository.AsUpdateable(entity)
                    .ReSetValue(x =>
                    {
                        x.SyncStatus = request.SyncStatus;
                        x.BusinessId = request.BusinessId;
                        x.SyncBusinessTime = request.SyncTime;
                    }).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
                result = count > 0;
                // 写入HIS基础数据的库同步项表的业务ID
                if (result)
                {
                    // The sync items table is written only after the row update has succeeded. The
                    // returned value is true only when both writes report success. For example, if
                    // the row updates but SetBusinessIdAsync returns false, the method returns
                    // false.
                    result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest
                    {
                        TableName = "PatientInspection",
                        TableId = request.Id,
                        BusinessId = request.BusinessId
                    }, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// 同步病人检查信息未完成的任务
        /// </summary>
        /// <remarks>此方法用于定时任务</remarks>
        /// <param name="dateTime">筛选的时间点</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "SyncUnfinished"), HttpPost]
        [DisplayName("同步病人检查信息未完成的任务")]
        public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
        {
            // Without a valid sync setting, nothing is scanned or published, and the method
            // reports success.
            if (_syncSetting == null || !_syncSetting.IsValid()) return true;
            var result = false;
            try
            {
                // Rows are selected when their status is anything other than Success. When
                // dateTime is given, only rows whose LatestTime is at or before it are kept. The
                // oldest rows come first, so a limited batch handles the longest-waiting rows. For
                // example, with BatchSize 100 and 250 pending rows, three runs cover all of them.
                var query = _repository.AsQueryable()
                .Where(u => u.SyncStatus != SyncStatus.Success)
                .WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
                .OrderBy(u => u.LatestTime, SqlSugar.OrderByType.Asc);
                if (_batchSize > 0) query = query.Take(_batchSize);

                var list = await query.ToListAsync(cancellationToken);
                // Each row goes through PushSyncAsync, which can return without publishing when a
                // referenced id has no business id yet. Such a row stays unfinished and is
                // selected again on the next run.
                foreach (var item in list)
                {
                    await PushSyncAsync(item, cancellationToken);
                }
                result = true;
            }
            catch(Exception)
            {
                // Any failure in the query or in a push is replaced by one friendly exception. The
                // loop stops at the first failing row.
                throw Oops.Oh("同步病人检查信息未完成的任务失败");
            }
            return result;
        }

        /// <summary>
        /// 删除病人检查信息
        /// </summary>
        /// <param name="request">关键字请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
        [DisplayName("删除病人检查信息")]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            // An unknown id throws SW0005 rather than returning false. The result is true only
            // when FakeDeleteAsync reports at least one affected row.
            if (!entity.HasVal()) throw Oops.Oh(ErrorCode.SW0005);
            return await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
        }

        /// <summary>
        /// 添加病人检查信息
        /// </summary>
        /// <param name="request">设置病人检查信息请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        private async Task<(bool, long)> AddAsync(SetPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            // A second row with the same ProviderName and OutId is refused with SW0009. SetAsync's
            // lookup depends on that pair being unique.
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken)) throw Oops.Oh(ErrorCode.SW0009);
            // Mapster copies the request into a new entity. Its Id is filled in by the insert.
            var item = request.Adapt<PatientInspection>();
            bool result = false;
            if (item.HasVal())
            {
                if (await _repository.InsertAsync(item, cancellationToken))
                {
                    // Success needs both a true insert result and a positive generated Id.
                    result = item.Id > 0;
                }
                // 添加同步项
                if (result)
                {
                    // The sync item is written before the push, so its stored hash already matches
                    // the data being sent. The push is skipped when the insert failed.
                    await SetSyncItemAsync(item, cancellationToken);
                    await PushSyncAsync(item, cancellationToken);
                }
            }
            return (result, result ? item.Id : 0);
        }

        /// <summary>
        /// 编辑病人检查信息
        /// </summary>
        /// <param name="request">设置病人检查信息请求参数</param>
        /// <param name="cancellationToken">取消任务Token</param>
        /// <returns></returns>
        private async Task<bool> UpdateAsync(SetPatientInspectionRequest request, CancellationToken cancellationToken = default)
        {
            if (null == request) throw Oops.Oh(ErrorCode.SW0001);
            // The duplicate check leaves out this row's own Id, so a record may keep its own
            // provider pair but cannot take another row's pair.
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken)) throw Oops.Oh(ErrorCode.SW0009);
            var item = request.Adapt<PatientInspection>();
            // An unchanged record returns true without touching the database or the queue.
            // IsChangeAsync may still refresh the stored origin hash.
            if (!await IsChangeAsync(item, cancellationToken))
            {
                // 没有变化时，直接返回
                return true;
            }
            bool result = false;
            if (item.HasVal())
            {
                // IgnoreColumns(true) skips null properties of the mapped entity, so fields
                // missing from the request do not overwrite stored values.
                var count = await _repository.AsUpdateable(item).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);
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
        /// 判断数据是否有变化
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private async Task<bool> IsChangeAsync(PatientInspection item, CancellationToken cancellationToken = default)
        {
            if (item == null) Oops.Oh(ErrorCode.SW0001);
            // The new hash is computed from the entity. The stored hashes are fetched by table
            // name, provider name and external id, not by the database Id.
            string newMD5 = item.ToMD5();
            string oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest
            {
                TableName = "PatientInspection",
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            string originMD5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest
            {
                TableName = "PatientInspection",
                ProviderName = item.ProviderName,
                OutId = item.OutId
            }, cancellationToken);
            // The comparison ignores case, so the same hash in upper and lower case counts as
            // unchanged.
            bool result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
            if (!result)
            {
                // When the content is unchanged but the stored origin hash is blank or differs
                // from the entity's OriginMd5, the sync item is rewritten. This keeps the origin
                // hash current without updating the row or publishing.
                if (string.IsNullOrWhiteSpace(originMD5) || !string.Equals(originMD5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
                {
                    await SetSyncItemAsync(item, cancellationToken);
                }
            }
            return result;
        }

        /// <summary>
        /// 设置数据同步项表
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private Task<bool> SetSyncItemAsync(PatientInspection item, CancellationToken cancellationToken = default)
        {
            if (item == null) Oops.Oh(ErrorCode.SW0001);
            // TableId, the provider pair and both hashes are written in one call. The DataMD5 sent
            // here is the same ToMD5 value that IsChangeAsync compares against later.
            return _syncItemsClient.SetAsync(new SetSyncItemsRequest
            {
                TableName = "PatientInspection",
                TableId = item.Id,
                ProviderName = item.ProviderName,
                OutId = item.OutId,
                DataMD5 = item.ToMD5(),
                OriginMd5 = item.OriginMd5
            }, cancellationToken);
        }

        /// <summary>
        /// 推送到消息队列
        /// </summary>
        /// <param name="item"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private async Task PushSyncAsync(PatientInspection item, CancellationToken cancellationToken = default)
        {
            // A push without a valid sync setting is silently skipped, which leaves the row's sync
            // status unchanged.
            if (_syncSetting == null || !_syncSetting.IsValid()) return;
            // The id translation below is done on a clone, so the caller's entity keeps its local
            // ids. Each lookup uses the local id from the original item.
            var newItem = item.Clone();
            // Each positive foreign key is replaced by the business id that the sync items table
            // holds for the referenced table. If any lookup gives zero or less, the method returns
            // without publishing, because the referenced record has not been synced yet. For
            // example, an AuditDoctorId with no synced user stops the push, and
            // SyncUnfinishedAsync tries again later.
            if (newItem.AuditDoctorId > 0)
            {
                newItem.AuditDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.UserInfo,
                        TableId = item.AuditDoctorId
                    },
                    cancellationToken);
                if (newItem.AuditDoctorId <= 0) return;
            }

            // The hospital stay reference is resolved against the PatientBeHospitalized table,
            // with the same stop-on-missing rule.
            if (newItem.BeHospitalizedId > 0)
            {
                newItem.BeHospitalizedId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.PatientBeHospitalized,
                        TableId = item.BeHospitalizedId
                    },
                    cancellationToken);
                if (newItem.BeHospitalizedId <= 0) return;
            }

            // The operating doctor is looked up in the UserInfo table, like the audit doctor.
            if (newItem.OperateDoctorId > 0)
            {
                newItem.OperateDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.UserInfo,
                        TableId = item.OperateDoctorId
                    },
                    cancellationToken);
                if (newItem.OperateDoctorId <= 0) return;
            }

            // The operating organization maps through the Organization table.
            if (newItem.OperateOrgId > 0)
            {
                newItem.OperateOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.Organization,
                        TableId = item.OperateOrgId
                    },
                    cancellationToken);
                if (newItem.OperateOrgId <= 0) return;
            }

            // OrgId also maps through the Organization table. A zero or negative value is left as
            // it is and not looked up.
            if (newItem.OrgId > 0)
            {
                newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.Organization,
                        TableId = item.OrgId
                    },
                    cancellationToken);
                if (newItem.OrgId <= 0) return;
            }

            // The sending doctor follows the same UserInfo lookup.
            if (newItem.SendDoctorId > 0)
            {
                newItem.SendDoctorId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.UserInfo,
                        TableId = item.SendDoctorId
                    },
                    cancellationToken);
                if (newItem.SendDoctorId <= 0) return;
            }

            // The sending organization is the last reference. Only after all seven fields have
            // passed is the message published.
            if (newItem.SendOrgId > 0)
            {
                newItem.SendOrgId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest
                    {
                        TableName = TableNames.Organization,
                        TableId = item.SendOrgId
                    },
                    cancellationToken);
                if (newItem.SendOrgId <= 0) return;
            }
           
            // The clone is mapped from PatientInspection to the configured request type. It is
            // sent with the local Id, the current BusinessId and a result event id whose text ends
            // in SetSyncResult, matching SetSyncResultAsync, which records the outcome.
            await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>
            {
                Id = newItem.Id,
                TableName = "PatientInspection",
                BusinessId = newItem.BusinessId,
                ResultEventId = "Rendanix.DataSync.PatientInspection:SetSyncResult",
                Data = newItem.Adapt(_sourceType, _destinationType)
            }, cancellationToken);
        }
    }
}
