/*
 * Serves fetch task trigger records through a dynamic API controller over a SqlSugar repository:
 * paged and full listing, single fetch, create-or-update, status and cron-format changes, and
 * deletion. SetAsync and SyncAsync both decide between the private UpdateAsync and AddAsync by
 * checking whether a positive Id already exists. SetAsync can first find that Id from the tenant
 * platform and task pair. SyncAsync takes it from the message's BusinessId. AddAsync allows one
 * record per tenant platform and task pair, and SyncAsync publishes a successful outcome to the
 * event named in the request.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Rendanix.CAP;
using Rendanix.DataAccess;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Rendanix.Service;
using Furion.DependencyInjection;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using SqlSugar;
using Mapster;
using Microsoft.AspNetCore.Mvc;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 抓取任务触发器服务类
    /// </summary>
    [Description("抓取任务触发器服务类")]
    [DisplayName("抓取任务触发器服务类")]
    [ApiDescriptionSettings("DataSyncTask", Module = "dataTask", Order = 904)]
    public class FetchTaskTriggerService : IFetchTaskTriggerService, IDynamicApiController, ITransient
    {
        private readonly IServiceProvider _provider;
        private readonly ISqlSugarRepository<FetchTaskTrigger> _repository;
        public FetchTaskTriggerService(IServiceProvider provider, ISqlSugarRepository<FetchTaskTrigger> repository)
        {
            _provider = provider;
            _repository = repository;
        }

        /// <summary>
        /// 获取抓取任务触发器分页列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取抓取任务触发器分页列表")]
        [ApiDescriptionSettings(Name = "page"), HttpGet]
        public virtual async Task<IPagedList<FetchTaskTriggerItemResponse>> PageAsync([FromQuery] PageFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            // OrderBuilder applies the sort given in the request and otherwise sorts by ascending
            // Id. ToPagedListAsync then maps each entity to an item response and pages using the
            // request's paging values.
            return (await _repository.AsQueryable().OrderBuilder(request, defaultOrderField: nameof(FetchTaskTrigger.Id), defaultIsAsc: true).ToPagedListAsync<FetchTaskTrigger, FetchTaskTriggerItemResponse>(request, cancellationToken));
        }

        /// <summary>
        /// 获取抓取任务触发器列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取抓取任务触发器列表")]
        public virtual async Task<IEnumerable<FetchTaskTriggerItemResponse>> GetListAsync([FromQuery] ListFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            // Returns the whole table projected to item responses, most recently modified first,
            // without narrowing it by the request's fields.
            return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime)
                .Select<FetchTaskTriggerItemResponse>().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条抓取任务触发器对象实例
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Get"), HttpGet]
        [DisplayName("获取单条抓取任务触发器对象实例")]
        public virtual Task<FetchTaskTriggerResponse> GetAsync([FromQuery] KeyFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            // A null request is rejected with D1001 before any query; every entry point here
            // starts with the same guard.
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // FirstAsync gives null when no row has this Id, so a missing record returns a null
            // response rather than an error.
            return _repository.AsQueryable().Where(x => x.Id == request.Id)
                .Select<FetchTaskTriggerResponse>().FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 设置抓取任务触发器
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Set"), HttpPost]
        [DisplayName("设置抓取任务触发器")]
        public virtual async Task<bool> SetAsync(SetFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // When no Id is given but both the tenant platform and task are, the stored record for
            // that pair is looked up. A repeated Set then updates it instead of failing AddAsync's
            // duplicate check; with no match Id stays 0.
            var result = false;
            // 设置业务数据Id
            if (request.Id == 0L && request.TenantPlatformId.HasVal() && request.TaskId.HasVal())
            {
                // 业务数据Id
                request.Id = await _repository.AsQueryable().Where(x =>
                        x.TenantPlatformId == request.TenantPlatformId &&  x.TaskId == request.TaskId
                    )
                    .Select(x => x.Id).FirstAsync(cancellationToken);
            }

            // The Id must be positive and present in the table. For example, Id 42 stored leads to
            // an update. Id 0 with an unknown pair leads to an insert. A positive Id that matches
            // no row also goes to AddAsync, which throws D1009 if its pair is already taken.
            var isExists = request.Id > 0L && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            if (isExists)
            {
                result = await this.UpdateAsync(request, cancellationToken);
            }
            else
            {
                // Only AddAsync's success flag is returned; the new Id is not passed back to the
                // caller.
                result = (await this.AddAsync(request, cancellationToken)).result;
            }

            return result;
        }

        /// <summary>
        /// 设置抓取任务触发器Cron 表达式格式化类型
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "SetCronStringFormat"), HttpPost]
        [DisplayName("设置抓取任务触发器Cron 表达式格式化类型")]
        public virtual async Task<bool> SetCronStringFormatAsync(SetCronStringFormatRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // 判断是否是有效枚举值
            if (!Enum.IsDefined(typeof(Furion.TimeCrontab.CronStringFormat), request.CronStringFormat))
            {
                // Values outside Furion's CronStringFormat enum are rejected with D1047 before
                // touching the database.
                throw Oops.Oh(ErrorCode.D1047);
            }

            // Starts true, so an Id with no matching record reports success without writing
            // anything.
            var result = true;

            var fetchTaskTrigger = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (fetchTaskTrigger.HasVal())
            {
                // ReSetValue changes the format on the loaded entity. IgnoreColumns(true) leaves
                // its null-valued columns out of the UPDATE, so other columns are written back as
                // they were loaded.
                var count = await _repository.AsUpdateable(fetchTaskTrigger).ReSetValue(x =>
                {
                    x.CronStringFormat = request.CronStringFormat;
                }).IgnoreColumns(true).ExecuteCommandAsync(cancellationToken);

                // Success means at least one row was affected.
                result = count > 0;
            }

            return result;
        }

        /// <summary>
        /// 设置任务触发器启/禁用状态
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "SetStatus"), HttpPost]
        [DisplayName("设置任务触发器启/禁用状态")]
        public virtual async Task<bool> SetStatusAsync(SetStatusRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // 判断是否是有效枚举值
            if (!Enum.IsDefined(typeof(BaseStatus), request.Status))
            {
                throw Oops.Oh(ErrorCode.D1047);
            }

            // As with the cron format, a missing record yields true with no write.
            var result = true;

            var taskTrigger = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (taskTrigger.HasVal())
            {
                // The enum collapses to the Disabled flag: only BaseStatus.Disabled stores true,
                // and any other defined status stores false.
                var disabled = request.Status == BaseStatus.Disabled;
                result = await _repository.AsUpdateable(taskTrigger).ReSetValue(x =>
                {
                    x.Disabled = disabled;
                }).IgnoreColumns(true).ExecuteCommandHasChangeAsync(cancellationToken);
            }

            return result;
        }

        /// <summary>
        /// 同步抓取任务触发器
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [NonAction]
        [DisplayName("同步抓取任务触发器")]
        public virtual async Task<bool> SyncAsync(SyncRequest<SetFetchTaskTriggerRequest> request, CancellationToken cancellationToken = default)
        {
            // Starts as a failure. A message that is neither a delete with a positive BusinessId
            // nor carries data therefore ends failed and publishes nothing.
            var syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

            // 删除操作
            if (request.IsDeleted && request.BusinessId > 0L)
            {
                // DeleteAsync throws D1005 when the record is absent, so that case propagates as
                // an exception instead of becoming a Fail result.
                syncResult = await this.DeleteAsync(new KeyFetchTaskTriggerRequest
                {
                    Id = request.BusinessId
                }, cancellationToken)
                    ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                    : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else if (request.Data.HasVal())
            {
                if (request.BusinessId > 0L)
                {
                    // A positive BusinessId from the message overrides whatever Id the data
                    // carries, so the sync targets the record it names.
                    request.Data.Id = request.BusinessId;
                }

                var isExists = request.Data.Id > 0L && await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
                if (isExists)
                {
                    syncResult = await this.UpdateAsync(request.Data, cancellationToken)
                        ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                        : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                else
                {
                    var result = await this.AddAsync(request.Data, cancellationToken);
                    if (result.result)
                    {
                        // On a successful insert the new Id is written into BusinessId, so the
                        // published success result carries the created record's Id.
                        request.BusinessId = result.newId;
                    }
                    syncResult = result.result
                        ? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
                        : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
            }

            // 发布同步消息
            if (syncResult != null && syncResult.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.ResultEventId))
            {
                // Only successes are published, and only when a result event Id is present. The
                // return value says whether a message went out, not whether the sync itself
                // succeeded.
                await MessageCenter.PublishAsync(request.ResultEventId, syncResult, cancellationToken);
                return true;
            }
            // 无需发布消息
            return false;
        }

        /// <summary>
        /// 删除抓取任务触发器
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [ApiDescriptionSettings(Name = "Delete"), HttpDelete]
        [DisplayName("删除抓取任务触发器")]
        public virtual async Task<bool> DeleteAsync([FromQuery]KeyFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // A missing record throws D1005 rather than returning false.
            var fetchTaskTrigger = await _repository.AsQueryable().FirstAsync(x=>x.Id ==request.Id, cancellationToken);
            if (!fetchTaskTrigger.HasVal())
            {
                throw Oops.Oh(ErrorCode.D1005);
            }

            // Returns true when the repository's FakeDeleteAsync reports at least one affected
            // row.
            return await _repository.FakeDeleteAsync(fetchTaskTrigger, cancellationToken) > 0;
        }

        /// <summary>
        /// 增加
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private async Task<(bool result, long newId)> AddAsync(SetFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }
            // 判断租户平台数据是否已存在
            var isExists = await _repository.IsAnyAsync(x => x.TenantPlatformId == request.TenantPlatformId &&x.TaskId == request.TaskId, cancellationToken);
            // Each tenant platform and task pair may exist once; a second add for the same pair
            // throws D1009.
            if (isExists)
            {
                throw Oops.Oh(ErrorCode.D1009);
            }

            // Mapster copies the request onto a new entity by matching member names.
            var fetchTaskTrigger = request.Adapt<FetchTaskTrigger>();

            var result = false;
            if (fetchTaskTrigger.HasVal())
            {
                if (await _repository.InsertAsync(fetchTaskTrigger, cancellationToken))
                {
                    // Success needs both the insert to report true and the entity to hold a
                    // positive Id afterwards.
                    result = fetchTaskTrigger.Id > 0;
                }
            }

            // newId is 0 whenever the insert did not succeed.
            return (result, result ? fetchTaskTrigger.Id : 0L);
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        private Task<bool> UpdateAsync(SetFetchTaskTriggerRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.D1001);
            }

            // TenantPlatformId and TaskId are written only when positive, so sending 0 keeps the
            // stored values. The cron expression, format, time offset and Disabled are always
            // overwritten, even with default values. For example, {Id 42, TaskId 0} keeps record
            // 42's task but replaces its cron fields. The result is true if the row changed.
            return _repository.AsUpdateable()
               .SetColumnsIF(request.TenantPlatformId>0, x => x.TenantPlatformId == request.TenantPlatformId)
            .SetColumnsIF(request.TaskId>0, x => x.TaskId == request.TaskId)
            .SetColumns(x => x.CronExpression == request.CronExpression)
            .SetColumns(x => x.CronStringFormat == request.CronStringFormat)
            .SetColumns(x => x.TimeOffset == request.TimeOffset)
            .SetColumns(x => x.Disabled == request.Disabled).Where(x=>x.Id==request.Id).ExecuteCommandHasChangeAsync(cancellationToken);
        }
    }
}
