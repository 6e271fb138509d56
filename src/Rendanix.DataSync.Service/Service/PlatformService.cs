/*
 * Serves CRUD and sync operations for third-party platform records, kept in a SqlSugar repository
 * of Platform rows, with per-tenant bindings and credentials held by ITenantPlatformService.
 * Listing and paging join each platform to its adapter, its tenant bindings and the bound tenant,
 * and fall back to tenant-level credentials when a binding has none. SetAsync first resolves or
 * generates a platform id, then writes the tenant binding, and only then inserts or updates the
 * platform row through the private AddAsync and UpdateAsync. SyncAsync applies a replicated
 * delete, update or insert and publishes the outcome to a message center event on success.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Rendanix.Caching;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using SqlSugar;
using Yitter.IdGenerator;

namespace Rendanix.DataSync.Service
{
    /// <summary>
    /// 第三方平台服务类
    /// </summary>
    [Description("第三方平台服务类")]
    [DisplayName("第三方平台服务类")]
    [ApiDescriptionSettings("DataSyncTask", Module = "dataTask", Order = 901)]
    public class PlatformService : IDynamicApiController, IPlatformService
    {
        /// <summary>
        /// Repository for the Platform table; every platform read and write in this class goes
        /// through it.
        /// </summary>
        private readonly ISqlSugarRepository<Platform> _repository;
        /// <summary>
        /// Binding service; SetAsync reads a binding by its id and writes the binding before
        /// touching the platform row.
        /// </summary>
        private readonly ITenantPlatformService _tenantPlatformService;
        /// <summary>
        /// Service provider used to resolve IUserManager only when a request carries no tenant id.
        /// </summary>
        private readonly IServiceProvider _provider;

        public PlatformService(IServiceProvider provider,
            ISqlSugarRepository<Platform> repository,
            ITenantPlatformService tenantPlatformService)
        {
            _provider = provider;
            _repository = repository;
            _tenantPlatformService = tenantPlatformService;
        }

        /// <summary>
        /// 获取第三方平台分页列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取第三方平台分页列表")]
        [HttpGet, ApiDescriptionSettings(Name = "page")]
        public virtual async Task<IPagedList<PlatformItemResponse>> PageAsync([FromQuery] PagePlatformRequest request, CancellationToken cancellationToken = default)
        {
            // Tenant resolution: a positive request TenantId is used as given; otherwise the
            // current user's tenant is used, and the configured system tenant maps to 0. A 0
            // switches off the tenant filter below. For example, with request TenantId 0 and
            // SysTenantId 1, a user in tenant 5 gets rows filtered to tp.TenantId == 5, while a
            // user in tenant 1 gets rows for every tenant.
            long tenantId = request.TenantId;
            if (tenantId <= 0)
            {
                var userManager = _provider.GetService<IUserManager>()!;
                tenantId = userManager.TenantId;

                //如果是系统租户返回0
                var sysTenantId = App.GetConfig<long>("SysTenantId");
                if (tenantId == sysTenantId) tenantId = 0;
            }

            //查询表达式
            var list = await _repository
                .AsQueryable()
                .LeftJoin<Adapters>((p, a) => p.AdapterId == a.Id)
                .LeftJoin<TenantPlatform>((p, a, tp) => tp.PlatformId == p.Id)
                .LeftJoin<Tenant>((p, a, tp, t) => tp.TenantId == t.Id)
                .WhereIF(request.PlatformId > 0, (p, a, tp, t) => p.Id == request.PlatformId)
                .WhereIF(request.AdapterId > 0, (p, a, tp, t) => p.AdapterId == request.AdapterId)
                .WhereIF(tenantId > 0, (p, a, tp, t) => tp.TenantId == tenantId)
                .OrderByDescending((p, a, tp, t) => p.ModifyTime)
                .Select((p, a, tp, t) => new PlatformItemResponse
                {
                    Id = p.Id,
                    Name = p.Name,
                    AdapterId = p.AdapterId,
                    AssemblyName = a.AssemblyName,
                    ProviderName = p.ProviderName,
                    HostUrl = p.HostUrl,
                    CollectMethod = a.CollectMethod,
                    AppKey = SqlFunc.IsNullOrEmpty(tp.AppKey) ? t.AppKey : tp.AppKey,
                    AppSecret = SqlFunc.IsNullOrEmpty(tp.AppSecret) ? t.AppSecret : tp.AppSecret,
                    Remark = p.Remark,
                    Disabled = tp.Disabled,
                    TenantPlatformId = tp.Id,
                    CreateTime = p.CreateTime,
                    ModifyTime = p.ModifyTime,
                    IsDeleted = p.IsDeleted
                })
                .ToPagedListAsync(request, cancellationToken);

            // Because TenantPlatform is left-joined, a platform bound to several tenants yields
            // one row per binding when no tenant filter applies, and an unbound platform yields
            // one row with empty binding fields. AppKey and AppSecret take the binding's value
            // unless it is null or empty, in which case the tenant's own credentials are used.
            // Rows come newest-modified first, paged by the request.
            return list;
        }

        /// <summary>
        /// 获取第三方平台列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("获取第三方平台列表")]
        public virtual async Task<IEnumerable<PlatformItemResponse>> GetListAsync([FromQuery] ListPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // Same tenant resolution as PageAsync: a non-positive TenantId falls back to the
            // user's tenant, and the system tenant maps to 0, meaning no tenant filter.
            long tenantId = request.TenantId;
            if (tenantId <= 0)
            {
                var userManager = _provider.GetService<IUserManager>()!;
                tenantId = userManager.TenantId;

                //如果是系统租户返回0
                var sysTenantId = App.GetConfig<long>("SysTenantId");
                if (tenantId == sysTenantId) tenantId = 0;
            }

            //查询表达式
            var list = await _repository
                .AsQueryable()
                .LeftJoin<Adapters>((p, a) => p.AdapterId == a.Id)
                .LeftJoin<TenantPlatform>((p, a, tp) => tp.PlatformId == p.Id)
                .LeftJoin<Tenant>((p, a, tp, t) => tp.TenantId == t.Id)
                .WhereIF(request.PlatformId > 0, (p, a, tp, t) => p.Id == request.PlatformId)
                .WhereIF(request.AdapterId > 0, (p, a, tp, t) => p.AdapterId == request.AdapterId)
                .WhereIF(tenantId > 0, (p, a, tp, t) => tp.TenantId == tenantId)
                .OrderByDescending((p, a, tp, t) => p.ModifyTime)
                .Select((p, a, tp, t) => new PlatformItemResponse
                {
                    Id = p.Id,
                    Name = p.Name,
                    AdapterId = p.AdapterId,
                    AssemblyName = a.AssemblyName,
                    ProviderName = p.ProviderName,
                    HostUrl = p.HostUrl,
                    CollectMethod = a.CollectMethod,
                    AppKey = SqlFunc.IsNullOrEmpty(tp.AppKey) ? t.AppKey : tp.AppKey,
                    AppSecret = SqlFunc.IsNullOrEmpty(tp.AppSecret) ? t.AppSecret : tp.AppSecret,
                    Remark = p.Remark,
                    Disabled = tp.Disabled,
                    TenantPlatformId = tp.Id,
                    CreateTime = p.CreateTime,
                    ModifyTime = p.ModifyTime,
                    IsDeleted = p.IsDeleted
                })
                .ToListAsync(cancellationToken);

            // Same joins, filters, ordering and projection as PageAsync, but returned unpaged.
            return list;
        }


        /// <summary>
        /// 获取单条第三方平台对象实例
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [HttpGet, DisplayName("获取单条第三方平台对象实例"), ApiDescriptionSettings(Name = "Get")]
        public virtual Task<PlatformResponse> GetAsync([FromQuery] KeyPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // A null request is rejected with R0001 before any query runs.
            if (request is null) throw Oops.Oh(ErrorCode.R0001);

            // Looks up a single platform by id, joined only to its adapter for assembly name and
            // collect method; no binding or tenant is joined, so the result carries no
            // credentials.
            return _repository
               .AsQueryable()
               .LeftJoin<Adapters>((p, a) => p.AdapterId == a.Id)
               .Where(p => p.Id == request.Id)
               .Select((p, a) => new PlatformResponse
               {
                   Id = p.Id,
                   Name = p.Name,
                   AssemblyName = a.AssemblyName,
                   ProviderName = p.ProviderName,
                   HostUrl = p.HostUrl,
                   CollectMethod = a.CollectMethod,
                   Remark = p.Remark,
                   CreateTime = p.CreateTime,
                   ModifyTime = p.ModifyTime,
                   IsDeleted = p.IsDeleted
               })
               .FirstAsync(cancellationToken);
        }
        /// <summary>
        /// 设置第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("设置第三方平台")]
        [HttpPost, ApiDescriptionSettings(Name = "Set")]
        public virtual async Task<bool> SetAsync(SetPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // A null request is rejected with R0001.
            if (request is null) throw Oops.Oh(ErrorCode.R0001);

            bool result = false;

            //平台Id
            long platformId = 0;

            //根据ProviderName获取平台Id
            if (request.ProviderName.HasVal())
            {
                // Step one of resolving the platform id: an existing platform with the same
                // ProviderName takes precedence over request.Id.
                platformId = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName)
                    .Select(x => x.Id).FirstAsync(cancellationToken);
            }
            //根据租户平台Id获取平台Id
            if (request.Id > 0&&platformId<=0)
            {
                // Step two, only when no provider match was found: request.Id is read as a
                // tenant-platform binding id, not a platform id, and the binding's PlatformId is
                // adopted.
                var tenantPlatform = await _tenantPlatformService.GetAsync(new KeyTenantPlatformRequest()
                {
                    Id = request.Id
                }, cancellationToken);
                // A binding that cannot be found leaves platformId unchanged, so the next step
                // generates a new id.
                if(tenantPlatform.HasVal())
                {
                    platformId = tenantPlatform.PlatformId;
                }
            }
            //生成平台Id
            if (platformId <= 0)
            {
                // Step three: with no existing platform found, a new one is about to be created. A
                // duplicate Name is rejected here, before any binding is written, and a fresh id
                // is taken from the Yitter generator.
                if (await _repository.IsAnyAsync(x => x.Name == request.Name, cancellationToken)) throw Oops.Oh(ErrorCode.D6009);
                platformId = YitIdHelper.NextId();
            }

            // The binding is written before the platform row. It links request.TenantId to the
            // resolved platform id with the request's credentials and flags. If this write reports
            // failure, the platform row is not touched.
            result = await _tenantPlatformService.SetAsync(new SetTenantPlatformRequest()
            {
                Id = request.Id,
                TenantId = request.TenantId,
                PlatformId = platformId,
                AppKey = request.AppKey,
                AppSecret = request.AppSecret,
                Disabled = request.Disabled,
                Remark = request.Remark
            }, cancellationToken);

            if (!result) return result;
            // The platform write uses a clone whose Id is set to the platform id, because
            // request.Id refers to the binding.
            var clone = request.Clone();
            clone.Id = platformId;

            // Decides between update and insert. A freshly generated id has no row yet, so it goes
            // to AddAsync.
            bool exist = platformId > 0;
            if (exist) exist = await _repository.IsAnyAsync(x => x.Id == clone.Id, cancellationToken);
            // An existing row is updated through UpdateAsync. Otherwise AddAsync inserts it, and
            // its returned id is discarded because platformId is already known.
            if (exist)
            {
                result = await UpdateAsync(clone, cancellationToken);
            }
            else
            {
                (result, _) = await AddAsync(clone, cancellationToken);
            }

            return result;
        }

        /// <summary>
        /// 设置第三方平台 采集方式
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("设置第三方平台采集方式")]
        [HttpPost, ApiDescriptionSettings(Name = "SetCollectMethod")]
        public virtual async Task<bool> SetCollectMethodAsync(SetCollectMethodRequest request, CancellationToken cancellationToken = default)
        {
            // A null request is rejected with R0001.
            if (request is null) throw Oops.Oh(ErrorCode.R0001);
            // Enum.IsDefined rejects any numeric value that is not a declared CollectMethod
            // member, such as a cast 99, with D6047.
            if (!Enum.IsDefined(typeof(CollectMethod), request.CollectMethod)) throw Oops.Oh(ErrorCode.D6047);

            // Starts as true, so an unknown platform id returns true without writing anything.
            bool result = true;
            var info = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (info.HasVal())
            {
                // ReSetValue sets CollectMethod on the loaded entity. Columns that are null on it
                // are skipped, so the other columns are written back with their loaded values.
                var count = await _repository.AsUpdateable(info)
                    .ReSetValue(x => x.CollectMethod = request.CollectMethod)
                    .IgnoreColumns(ignoreAllNullColumns: true)
                    .ExecuteCommandAsync(cancellationToken);
                // Success means at least one row was reported as affected.
                result = count > 0;
            }
            return result;
        }

        /// <summary>
        /// 同步第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [NonAction, DisplayName("同步第三方平台")]
        public virtual async Task<bool> SyncAsync(SyncRequest<SetPlatformRequest> request, CancellationToken cancellationToken = default)
        {
            // Starts as a failure, which stays unchanged when the request neither deletes with a
            // positive BusinessId nor carries Data.
            SyncResult syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

            // The delete branch needs a positive BusinessId. DeleteAsync throws D2005 when no
            // platform has that id, so the exception propagates instead of producing a Fail
            // result.
            if (request.IsDeleted && request.BusinessId > 0)
            {
                syncResult = await this.DeleteAsync(new KeyPlatformRequest()
                {
                    Id = request.BusinessId
                }, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            }
            else if (request.Data.HasVal())
            {
                //请求中的 BusinessId覆盖 Data 中的Id
                if (request.BusinessId > 0) request.Data.Id = request.BusinessId;

                // An Id of 0 or less skips the lookup and goes straight to insert. A positive Id
                // inserts only when no row with that id exists.
                bool exist = request.Data.Id > 0;
                if (exist) exist = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
                if (exist)
                {
                    // Update follows UpdateAsync's uniqueness checks, which throw on a clash
                    // rather than returning false.
                    syncResult = await this.UpdateAsync(request.Data, cancellationToken) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                else
                {
                    // After an insert, BusinessId is replaced with the new platform id, so the
                    // published result carries it.
                    var (isAdd, id) = await this.AddAsync(request.Data, cancellationToken);
                    if (isAdd) request.BusinessId = id;
                    syncResult = isAdd ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
            }

            // The return value means "succeeded and published", not just "applied". For example, a
            // successful insert with a blank ResultEventId returns false, and a failure is never
            // published.
            if (syncResult != null && syncResult.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.ResultEventId))
            {
                //发布消息
                await MessageCenter.PublishAsync(request.ResultEventId, syncResult, cancellationToken);
                return true;
            }

            return false;
        }

        /// <summary>
        /// 删除第三方平台
        /// </summary>
        /// <param name="request"></param>
        /// <param name="cancellationToken"></param>
        /// <returns></returns>
        [DisplayName("删除第三方平台"), HttpDelete, ApiDescriptionSettings(Name = "Delete")]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeyPlatformRequest request, CancellationToken cancellationToken = default)
        {
            // A null request is rejected with R0001.
            if (request is null) throw Oops.Oh(ErrorCode.R0001);

            // The platform must exist; a missing id throws D2005 rather than returning false.
            var info = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
            if (!info.HasVal()) throw Oops.Oh(ErrorCode.D2005);

            // Goes through FakeDeleteAsync and reports true when it returns a positive count.
            var count = await _repository.FakeDeleteAsync(info, cancellationToken);
            return count > 0;
        }

        /// <summary>
        /// Insert helper shared by SetAsync and SyncAsync. It returns (true, id) only when the
        /// insert succeeds and the entity ends up with a positive Id, and (false, 0) in every other
        /// non-throwing case.
        /// </summary>
        private async Task<(bool, long)> AddAsync(SetPlatformRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.R0001);

            // Name and ProviderName must each be unique across all existing rows; either clash
            // throws the same D6009.
            if (await _repository.IsAnyAsync(x => x.Name == request.Name, cancellationToken)) throw Oops.Oh(ErrorCode.D6009);
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName, cancellationToken)) throw Oops.Oh(ErrorCode.D6009);

            // Mapster copies same-named request properties onto a new Platform, including Id, so
            // the caller's chosen id is what gets inserted.
            var entity = request.Adapt<Platform>();
            bool result = false;
            if (entity.HasVal())
            {
                if (await _repository.InsertAsync(entity, cancellationToken))
                {
                    result = entity.Id > 0;
                }
            }

            return (result, result ? entity.Id : 0);
        }

        /// <summary>
        /// Update helper that checks uniqueness against every other row, excluding itself. For
        /// example, renaming platform 7 to a name held by platform 9 throws D6009, while platform 7
        /// keeping its own name passes.
        /// </summary>
        private async Task<bool> UpdateAsync(SetPlatformRequest request, CancellationToken cancellationToken = default)
        {
            if (request is null) throw Oops.Oh(ErrorCode.R0001);

            if (await _repository.IsAnyAsync(x => x.Name == request.Name && x.Id != request.Id, cancellationToken)) throw Oops.Oh(ErrorCode.D6009);
            if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.Id != request.Id, cancellationToken)) throw Oops.Oh(ErrorCode.D6009);

            var entity = request.Adapt<Platform>();
            bool result = false;
            if (entity.HasVal())
            {
                // Null properties on the mapped entity are left as stored, so callers can send a
                // partial request without blanking columns.
                var count = await _repository.AsUpdateable(entity)
                    .IgnoreColumns(ignoreAllNullColumns: true)
                    .ExecuteCommandAsync(cancellationToken);
                // Success means at least one row was reported as affected.
                result = count > 0;
            }

            return result;
        }
    }
}
