/*
 * Keeps a mapping table that links each row of a local table to a record from an outside provider,
 * and stores the MD5 values of the data and of its source. Each mapping has two keys: the external
 * one (TableName, ProviderName, OutId) and the local one (TableName, TableId). SetAsync and
 * SyncAsync find the existing row, then send the work to the private AddAsync or UpdateAsync,
 * which reject any clash on either key. On success they write three cache entries under the
 * external key. The Get*Async lookups read the cache first, fall back to the database, and cache
 * only non-blank or positive results. DeleteAsync and SetBusinessIdAsync keep the same cache
 * entries in step.
 */
using Rendanix.Caching;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Service;
using Furion.FriendlyException;
using System.ComponentModel;
using Rendanix.Model;
using Rendanix.Model.Request;
using Microsoft.AspNetCore.Mvc;
using Furion.DynamicApiController;
using Furion.DependencyInjection;
using Mapster;
using Rendanix.DataAccess;
using SqlSugar;

namespace Rendanix.DataSync.Service
{
     /// <summary>
     /// 同步项服务类
     /// </summary>
     [DisplayName("同步项服务类")]
     [Description("同步项服务类")]
     [ApiDescriptionSettings(new string[] { "DataSync" }, Module = "data", Order = 920)]
    public class SyncItemsService : IDynamicApiController, ISyncItemsService, IService, ITransient, IPrivateDependency
    {
        private readonly IServiceProvider _provider;
        private readonly ISqlSugarRepository<SyncItems> _repository;
        private readonly ICacheService _cacheService;
        // The three external-key formats take table name, provider name and out id in that order.
        // For example, table "Orders", provider "P" and out id "42" give
        // "SyncItemsService_DataMD5_Orders_P_42".
        private const string DataMD5_CacheKeyFormat = "SyncItemsService_DataMD5_{0}_{1}_{2}";
        private const string OriginMD5_CacheKeyFormat = "SyncItemsService_OriginMD5_{0}_{1}_{2}";
        private const string Id_CacheKeyFormat = "SyncItemsService_Id_{0}_{1}_{2}";
        // Takes only table name and table id. The business id cache is keyed by the local row, not
        // by the external record.
        private const string BusinessId_CacheKeyFormat = "SyncItemsService_BusinessId_{0}_{1}";
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="provider"></param>
        /// <param name="repository"></param>
        /// <param name="cacheService"></param>
        public SyncItemsService(IServiceProvider provider, ISqlSugarRepository<SyncItems> repository, ICacheService cacheService)
        {
            _provider = provider;
            _repository = repository;
            _cacheService = cacheService;
        }

        /// <summary>
        /// 获取同步项分页列表
        /// </summary>
        /// <param name="request">分页请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>分页结果</return>
        [DisplayName("获取同步项分页列表")]
        [ApiDescriptionSettings(Name = "page")]
        [HttpGet]
        public virtual async Task<IPagedList<SyncItemsItemResponse>> PageAsync([FromQuery] PageSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            // Applies the sort from the request before paging, and projects each entity to the
            // item response type.
            return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<SyncItems, SyncItemsItemResponse>(request, cancellationToken);
        }

        /// <summary>
        /// 获取同步项列表
        /// </summary>
        /// <param name="request">列表请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>同步项列表</return>
        [DisplayName("获取同步项列表")]
        public virtual async Task<IEnumerable<SyncItemsItemResponse>> GetListAsync([FromQuery] ListSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            return await _repository.AsQueryable().Select<SyncItemsItemResponse>().ToListAsync(cancellationToken);
        }

        /// <summary>
        /// 获取单条同步项对象实例
        /// </summary>
        /// <param name="request">单条请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>单个同步项对象实例</return>
        [DisplayName("获取单条同步项对象实例")]
        [ApiDescriptionSettings(Name = "Get")]
        [HttpGet]
        public virtual Task<SyncItemsResponse> GetAsync([FromQuery] KeySyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            // A missing request fails with the Main error code before any query runs.
            if(request == null)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<SyncItemsResponse>().FirstAsync(cancellationToken);
        }

        /// <summary>
        /// 同步项
        /// </summary>
        /// <param name="request">设置请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>是否成功</return>
        [ApiDescriptionSettings(Name = "Set")]
        [HttpPost]
        [DisplayName("设置同步项")]
        public virtual async Task<bool> SetAsync(SetSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            bool result = false;
            // An Id of 0 means the caller did not name a row, so the row is first looked up by the
            // external key. If nothing matches, Id stays 0 and the lookup by local key below gets
            // its turn.
            if (request.Id == 0 && request.TableName.HasVal() && request.ProviderName.HasVal() && request.OutId.HasVal())
            {
                request.Id = await _repository.AsQueryable().Where(x => x.TableName == request.TableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);
            }
            // The second fallback uses the local key. It runs only when the external-key lookup
            // left Id at 0 or was skipped for lack of OutId or ProviderName.
            if (request.Id == 0 && request.TableName.HasVal() && request.TableId.HasVal())
            {
                request.Id = await _repository.AsQueryable().Where(x => x.TableName == request.TableName && x.TableId == request.TableId).Select(x => x.Id).FirstAsync(cancellationToken);
            }
            bool exist = false;
            // A positive Id that matches no stored row is not trusted. exist stays false and the
            // request goes down the add path.
            if (request.Id > 0)
            {
                exist = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
            }
            if (exist)
            {
                // UpdateAsync throws Other_Data_Exist_Duplicate when another row already holds
                // either key. That exception leaves SetAsync without touching the cache.
                result = await UpdateAsync(request, cancellationToken);
            }
            else
            {
                // Only the success flag is used here. The new row id from AddAsync is not returned
                // to the caller.
                result = (await AddAsync(request, cancellationToken)).result;
            }
            // The cache is refreshed only after a successful write and only when OutId is
            // non-blank, because OutId is part of every key. The values come straight from the
            // request. The BusinessId cache entry is not touched on this path.
            if (result && !string.IsNullOrWhiteSpace(request.OutId))
            {
                string cacheKey = string.Format(DataMD5_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
                _cacheService.Set(cacheKey, request.DataMD5);
                cacheKey = string.Format(OriginMD5_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
                _cacheService.Set(cacheKey, request.OriginMd5);
                cacheKey = string.Format(Id_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
                _cacheService.Set(cacheKey, request.TableId);
            }
            return result;
        }

        /// <summary>
        /// 同步同步项
        /// </summary>
        /// <param name="request">同步请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>是否成功</return>
        [NonAction]
        [DisplayName("同步同步项")]
        public virtual async Task<bool> SyncAsync(SyncRequest<SetSyncItemsRequest> request, CancellationToken cancellationToken = default)
        {
            // Starts as Fail, so a request that neither deletes nor carries Data ends with a false
            // return and no event.
            SyncResult? syncResult = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
            // On the delete path BusinessId is used as the mapping row's Id. DeleteAsync throws
            // Other_Data_NotExist when no such row exists, and the exception leaves this method.
            if (request.IsDeleted && request.BusinessId > 0)
            {
                syncResult = (await DeleteAsync(new KeySyncItemsRequest { Id = request.BusinessId }, cancellationToken)) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);

            }
            else if (request.Data.HasVal())
            {
                // A positive BusinessId overrides Data.Id, so the incoming message picks the
                // mapping row to update.
                if (request.BusinessId > 0)
                {
                    request.Data.Id = request.BusinessId;
                }
                var exist = false;
                if (request.Data.Id > 0)
                {
                    exist = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
                }
                if (exist)
                {
                    syncResult = (await UpdateAsync(request.Data, cancellationToken)) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                else
                {
                    // AddAsync throws on a duplicate of either key rather than returning a failed
                    // tuple.
                    var result = await AddAsync(request.Data, cancellationToken);
                    if (result.result)
                    {
                        // After an insert, BusinessId takes the new row id, so the published
                        // SyncResult reports which row was created.
                        request.BusinessId = result.id;
                    }
                    syncResult = (result.result) ? SyncResult.Success(request.TableName, request.Id, request.BusinessId) : SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
                }
                // Refreshes the same three cache entries as SetAsync, keyed by the values inside
                // Data rather than the outer request.
                if (syncResult.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.Data.OutId))
                {
                    _cacheService.Set(string.Format(DataMD5_CacheKeyFormat, request.Data.TableName, request.Data.ProviderName, request.Data.OutId), request.Data.DataMD5);
                    _cacheService.Set(string.Format(OriginMD5_CacheKeyFormat, request.Data.TableName, request.Data.ProviderName, request.Data.OutId), request.Data.OriginMd5);
                    _cacheService.Set(string.Format(Id_CacheKeyFormat, request.Data.TableName, request.Data.ProviderName, request.Data.OutId), request.Data.TableId);
                }
            }
            // Returns false on failure, and also after a successful write when ResultEventId is
            // blank. In that case no event is published.
            if (syncResult == null || syncResult.SyncStatus != SyncStatus.Success || string.IsNullOrWhiteSpace(request.ResultEventId))
            {
                return false;
            }
            // Publishes the SyncResult under the event name taken from the request. The method
            // reports true only after the publish call completes.
            await MessageCenter.PublishAsync(request.ResultEventId, syncResult, cancellationToken: cancellationToken);
            return true;
        }

        /// <summary>
        /// 删除同步项
        /// </summary>
        /// <param name="request">删除请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <return>是否成功</return>
        [ApiDescriptionSettings(Name = "Delete")]
        [HttpDelete]
        [DisplayName("删除同步项")]
        public virtual async Task<bool> DeleteAsync([FromQuery] KeySyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            // Checked first so that an unknown id raises Other_Data_NotExist instead of returning
            // false.
            if (!await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Other_Data_NotExist);
            }
            // The row is read before deletion because its TableName, ProviderName, OutId and
            // TableId are needed afterwards to build the cache keys.
            var item = await _repository.GetFirstAsync(x => x.Id == request.Id, cancellationToken);
            var result = await _repository.DeleteAsync(x => x.Id == request.Id, cancellationToken);
            if (result)
            {
                // Clears all four cache entries, so later lookups for this record fall through to
                // the database. The business id key is built from table name and table id.
                _cacheService.Remove(string.Format(DataMD5_CacheKeyFormat, item.TableName, item.ProviderName, item.OutId));
                _cacheService.Remove(string.Format(OriginMD5_CacheKeyFormat, item.TableName, item.ProviderName, item.OutId));
                _cacheService.Remove(string.Format(Id_CacheKeyFormat, item.TableName, item.ProviderName, item.OutId));
                _cacheService.Remove(string.Format(BusinessId_CacheKeyFormat, item.TableName, item.TableId));
            }
            return result;
        }

        /// <summary>
        /// 获取数据MD5
        /// </summary>
        /// <param name="request">请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <returns>数据MD5</returns>
        [DisplayName("获取数据MD5")]
        [ApiDescriptionSettings(Name = "md5")]
        [HttpGet]
        public async Task<string> GetMD5Async([FromQuery] GetOutRequest request, CancellationToken cancellationToken = default)
        {
            // Cache-aside read: a null or blank cached value counts as a miss.
            var cacheKey = string.Format(DataMD5_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
            var result = _cacheService.Get<string>(cacheKey);
            if (string.IsNullOrWhiteSpace(result))
            {
                string tableName = request.TableName;
                // On a miss, the DataMD5 is read from the row that matches the external key. A
                // blank stored value is not cached, so each later call for that record queries the
                // database again.
                result = await _repository.AsQueryable().Where(x => x.TableName == tableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.DataMD5).FirstAsync(cancellationToken);
                if (!string.IsNullOrWhiteSpace(result))
                {
                    _cacheService.Set(cacheKey, result);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取源数据MD5
        /// </summary>
        /// <param name="request">请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <returns>源数据MD5</returns>
        [DisplayName("获取源数据MD5")]
        [ApiDescriptionSettings(Name = "originMd5")]
        [HttpGet]
        public async Task<string> GetOriginMd5Async([FromQuery] GetOutRequest request, CancellationToken cancellationToken = default)
        {
            // Works the same way as GetMD5Async, but with the OriginMD5 key format and the
            // OriginMd5 column.
            var cacheKey = string.Format(OriginMD5_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
            var result = _cacheService.Get<string>(cacheKey);
            if (string.IsNullOrWhiteSpace(result))
            {
                string tableName = request.TableName;
                result = await _repository.AsQueryable().Where(x => x.TableName == tableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.OriginMd5).FirstAsync(cancellationToken);
                if (!string.IsNullOrWhiteSpace(result))
                {
                    _cacheService.Set(cacheKey, result);
                }
            }
            return result;
        }

        /// <summary>
        /// 获取Id
        /// </summary>
        /// <param name="request">请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <returns>Id</returns>
        [DisplayName("获取在本平台 Id")]
        [ApiDescriptionSettings(Name = "Id")]
        [HttpGet]
        public async Task<long> GetIdAsync([FromQuery] GetOutRequest request, CancellationToken cancellationToken = default)
        {
            var cacheKey = string.Format(Id_CacheKeyFormat, request.TableName, request.ProviderName, request.OutId);
            // Only a positive cached value is returned directly. Zero or a negative value is
            // treated as a miss.
            var result = _cacheService.Get<long>(cacheKey);
            if (result > 0)
            {
                return result;
            }
            string tableName = request.TableName;
            // Reads TableId, the local row id recorded for the external record. A result of 0 or
            // less is returned without being cached.
            result = await _repository.AsQueryable().Where(x => x.TableName == tableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.TableId).FirstAsync(cancellationToken);
            if (result > 0)
            {
                _cacheService.Set(cacheKey, result);
            }
            return result;
        }

        /// <summary>
        /// 获取业务平台 Id
        /// </summary>
        /// <param name="request">请求对象</param>
        /// <param name="cancellationToken"><see cref="CancellationToken"/></param>
        /// <returns>Id</returns>
        [DisplayName("获取业务平台 Id")]
        [ApiDescriptionSettings(Name = "businessId")]
        [HttpGet]
        public async Task<long> GetBusinessIdAsync([FromQuery] GetBusinessIdRequest request, CancellationToken cancellationToken = default)
        {
            // For example, table "Orders" with table id 7 gives the key
            // "SyncItemsService_BusinessId_Orders_7".
            var cacheKey = string.Format(BusinessId_CacheKeyFormat, request.TableName, request.TableId);
            var result = _cacheService.Get<long>(cacheKey);
            if (result > 0)
            {
                return result;
            }
            string tableName = request.TableName;
            // Reads BusinessId from the row matching the local key. Only a positive result is
            // cached.
            result = await _repository.AsQueryable().Where(x => x.TableName == tableName && x.TableId == request.TableId).Select(x => x.BusinessId).FirstAsync(cancellationToken);
            if (result > 0)
            {
                _cacheService.Set(cacheKey, result);
            }
            return result;
        }

        /// <summary>
        /// 设置业务平台唯一标识
        /// </summary>
        [DisplayName("设置业务平台唯一标识")]
        [ApiDescriptionSettings(Name = "SetBusinessId")]
        [HttpPost]
        public async Task<bool> SetBusinessIdAsync(SetBusinessIdRequest request, CancellationToken cancellationToken = default)
        {
            // Preconditions: the request exists, TableName is non-blank and TableId is at least 1.
            // Anything else throws the Main error.
            if (request == null || string.IsNullOrWhiteSpace(request.TableName) || request.TableId < 1)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            var exist = await _repository.IsAnyAsync(x => x.TableName == request.TableName && x.TableId == request.TableId, cancellationToken);
            if (!exist)
            {
                // With no mapping row for this local key there is nothing to update, so the method
                // reports success without creating a row or touching the cache.
                return true;
            }
            // Updates only the BusinessId column on rows matching the local key. The result is
            // true when at least one row changed.
            var result = await _repository.AsUpdateable().SetColumns(x => x.BusinessId == request.BusinessId).Where(x => x.TableName == request.TableName && x.TableId == request.TableId).IgnoreColumns(true, false).ExecuteCommandAsync(cancellationToken) > 0;
            if (result)
            {
                var cacheKey = string.Format(BusinessId_CacheKeyFormat, request.TableName, request.TableId);
                // Writes the new value straight into the cache, so GetBusinessIdAsync returns it
                // without a database read.
                _cacheService.Set(cacheKey, request.BusinessId);
            }
            return result;
        }

        // Inserts a new mapping row and returns (true, new id) on success. Otherwise it returns
        // (false, 0). Duplicates on either key throw instead of returning false.
        private async Task<(bool result, long id)> AddAsync(SetSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            // Both uniqueness checks run on whatever values the request holds. Blank OutId or
            // ProviderName values are compared as they are.
            if (await _repository.IsAnyAsync(x => x.TableName == request.TableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Other_Data_Exist_Duplicate);
            }
            if (await _repository.IsAnyAsync(x => x.TableName == request.TableName && x.TableId == request.TableId, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Other_Data_Exist_Duplicate);
            }
            // Mapster copies the request onto a new entity. Success also requires item.Id to be
            // positive after InsertAsync.
            var item = request.Adapt<SyncItems>();
            bool result = false;
            if (item.HasVal())
            {
                if (await _repository.InsertAsync(item, cancellationToken))
                {
                    result = item.Id > 0;
                }
            }
            return (result, result ? item.Id : 0);
        }

        // Applies the same two uniqueness rules as AddAsync, but excludes the row being updated
        // through the Id comparison.
        private async Task<bool> UpdateAsync(SetSyncItemsRequest request, CancellationToken cancellationToken = default)
        {
            if (request == null)
            {
                throw Oops.Oh(ErrorCode.Main);
            }
            if (await _repository.IsAnyAsync(x => x.TableName == request.TableName && x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Other_Data_Exist_Duplicate);
            }
            if (await _repository.IsAnyAsync(x => x.TableName == request.TableName && x.TableId == request.TableId && x.Id != request.Id, cancellationToken))
            {
                throw Oops.Oh(ErrorCode.Other_Data_Exist_Duplicate);
            }
            var item = request.Adapt<SyncItems>();
            bool result = false;
            if (item.HasVal())
            {
                // IgnoreColumns(true, false) leaves out null properties, so fields the request
                // left null keep their stored values. The result is true when at least one row was
                // affected.
                result = await _repository.AsUpdateable(item).IgnoreColumns(true, false).ExecuteCommandAsync(cancellationToken) > 0;
            }
            return result;
        }
    }
}
