/*
 * Lists, reads, saves, deletes and syncs Adapters records, keeping AssemblyName unique across
 * them. SetAsync and SyncAsync first resolve which stored record a request refers to, by Id or by
 * AssemblyName, then hand off to the private UpdateAsync or AddAsync. Both of those throw
 * DuplicateName when another record already holds the name. SyncAsync publishes its result through
 * MessageCenter only on success, and only when the request names a ResultEventId. Deletion goes
 * through FakeDeleteAsync.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

using Rendanix.DataAccess.SqlSugar;
using Rendanix.Service;
using Rendanix.Model;
using Rendanix.Model.Request;

using Mapster;

using SqlSugar;

using Furion.DynamicApiController;
using Furion.FriendlyException;

using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;

using Yitter.IdGenerator;

using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.DataSync.DataEntity;
using Rendanix.CAP;

namespace Rendanix.DataSync.Service
{
	/// <summary>
	/// 数据拉取/推送适配器服务类
	/// </summary>
	[ApiDescriptionSettings("DataSyncTask", Module = "dataTask", Order = 901)]
	[DisplayName("数据拉取/推送适配器服务类")]
	[Description("数据拉取/推送适配器服务类")]
	public class AdaptersService : IAdaptersService
	{
		private readonly IServiceProvider _provider;
		private readonly ISqlSugarRepository<Adapters> _repository;

		/// <summary>
		/// 依赖注入在当前实例
		/// </summary>
		/// <param name="provider"></param>
		/// <param name="repository"></param>
		public AdaptersService(IServiceProvider provider, ISqlSugarRepository<Adapters> repository)
		{
			_provider = provider;
			_repository = repository;
		}

		#region 公共

		/// <summary>
		/// 获取数据拉取/推送适配器分页列表
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[HttpGet, ApiDescriptionSettings(Name = "page"), DisplayName("获取数据拉取/推送适配器分页列表")]
		public virtual async Task<IPagedList<AdaptersItemResponse>> PageAsync([FromQuery] PageAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			// OrderBuilder takes its ordering from the request, and ToPagedListAsync pages the
			// query and projects each row to AdaptersItemResponse.
			return await _repository
			   .AsQueryable()
			   .OrderBuilder(request)
			   .ToPagedListAsync<Adapters, AdaptersItemResponse>(request, cancellationToken);
		}

		/// <summary>
		/// 获取数据拉取/推送适配器列表
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[DisplayName("获取数据拉取/推送适配器列表")]
		public virtual async Task<IEnumerable<AdaptersItemResponse>> GetListAsync([FromQuery] ListAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			// Returns the rows unpaged, ordered by ModifyTime descending.
			return await _repository
			   .AsQueryable()
			   .OrderByDescending(x => x.ModifyTime)
			   .Select<AdaptersItemResponse>()
			   .ToListAsync(cancellationToken);
		}

		/// <summary>
		/// 获取单条数据拉取/推送适配器对象实例
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		/// <exception cref="AppFriendlyException"></exception>
		[HttpGet, ApiDescriptionSettings(Name = "Get"), DisplayName("获取单条数据拉取/推送适配器对象实例")]
		public virtual Task<AdaptersResponse> GetAsync([FromQuery] KeyAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			if (request is null)
			{
				throw Oops.Oh(ErrorCode.NullParameter);
			}

			return _repository
				.AsQueryable()
				.Where(x => x.Id == request.Id)
				.Select<AdaptersResponse>()
				.FirstAsync(cancellationToken);
		}

		/// <summary>
		/// 设置数据拉取/推送适配器
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		/// <exception cref="AppFriendlyException"></exception>
		[HttpPost, ApiDescriptionSettings(Name = "Set"), DisplayName("设置数据拉取/推送适配器")]
		public virtual async Task<bool> SetAsync(SetAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.NullParameter);
			}

			// A request with Id 0 that carries an AssemblyName is matched to a stored record by
			// name, which turns the save into an update. For example, Id 0 with a name stored
			// under Id 7 updates record 7.
			if (request.Id == 0 && request.AssemblyName.HasVal())
			{
				var id = await _repository
					.AsQueryable()
					.Where(x => x.AssemblyName == request.AssemblyName)
					.Select(x => x.Id)
					.FirstAsync(cancellationToken);

				request.Id = id;
			}

			var result = false;
			// The short circuit skips the query when Id is 0 or less. A positive Id with no stored
			// row is added as new rather than rejected.
			var isExistsId = request.Id > 0 && await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
			if (isExistsId)
			{
				result = await UpdateAsync(request, cancellationToken);
			}
			else
			{
				// The new id from AddAsync is dropped here; callers get only the success flag.
				result = (await AddAsync(request, cancellationToken)).result;
			}

			return result;
		}

		#endregion 公共

		#region 同步

		/// <summary>
		/// 数据同步
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		[NonAction, DisplayName("同步数据拉取/推送适配器")]
		public virtual async Task<bool> SyncAsync(SyncRequest<SetAdaptersRequest> request, CancellationToken cancellationToken = default)
		{
			// Starts as Fail, so a request that neither deletes nor carries Data returns false and
			// publishes nothing. An IsDeleted request without a positive BusinessId falls through
			// to the Data branch.
			var syncRes = SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
			if (request.IsDeleted && request.BusinessId > 0)
			{
				syncRes = await DeleteAsync(new KeyAdaptersRequest { Id = request.BusinessId }, cancellationToken)
				? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
				: SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
			}
			else if (request.Data.HasVal())
			{
				if (request.BusinessId > 0)
				{
					// BusinessId replaces whatever Id the payload carries.
					request.Data.Id = request.BusinessId;
				}

				var isExistsName = false;
				if (!isExistsName && request.Data.AssemblyName.HasVal())
				{
					isExistsName = await _repository.IsAnyAsync(x => x.AssemblyName == request.Data.AssemblyName, cancellationToken);
				}

				// A stored record with the same AssemblyName takes precedence over BusinessId. For
				// example, BusinessId 5 with a name stored under Id 9 updates record 9 and reports
				// BusinessId 9.
				if (isExistsName)
				{
					var existingId = await _repository
						.AsQueryable()
						.Where(x => x.AssemblyName == request.Data.AssemblyName)
						.Select(x => x.Id)
						.FirstAsync(cancellationToken);

					request.Data.Id = existingId;
					if (request.Data.Id > 0)
					{
						request.BusinessId = request.Data.Id;
					}
				}

				// A positive Id is checked against the store; an Id with no stored row goes to
				// AddAsync.
				var isExistsId = request.Data.Id > 0;
				if (isExistsId)
				{
					isExistsId = await _repository.IsAnyAsync(x => x.Id == request.Data.Id, cancellationToken);
				}

				if (isExistsId)
				{
					request.BusinessId = request.Data.Id;
					syncRes = await UpdateAsync(request.Data, cancellationToken)
						? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
						: SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
				}
				else
				{
					var result = await AddAsync(request.Data, cancellationToken);
					if (result.result)
					{
						// BusinessId takes the newly inserted Id, so the published result points
						// at the new record.
						request.BusinessId = result.id;
					}
					syncRes = result.result
						? SyncResult.Success(request.TableName, request.Id, request.BusinessId)
						: SyncResult.Fail(request.TableName, request.Id, request.BusinessId);
				}
			}

			// Only a successful result with a ResultEventId is published and returns true. A
			// successful sync without ResultEventId still returns false.
			if (syncRes != null && syncRes.SyncStatus == SyncStatus.Success && !string.IsNullOrWhiteSpace(request.ResultEventId))
			{
				//发布一个消息
				await MessageCenter.PublishSyncResultAsync(request.ResultEventId, syncRes, cancellationToken);

				return true;
			}

			return false;
		}

		#endregion 同步

		#region 删除

		/// <summary>
		/// 删除数据拉取/推送适配器
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		/// <exception cref="AppFriendlyException"></exception>
		[HttpDelete, ApiDescriptionSettings(Name = "Delete"), DisplayName("删除数据拉取/推送适配器")]
		public virtual async Task<bool> DeleteAsync([FromQuery] KeyAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			if (request is null)
			{
				throw Oops.Oh(ErrorCode.NullParameter);
			}

			// A missing record throws MissingEntity instead of returning false.
			var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
			if (!entity.HasVal())
			{
				throw Oops.Oh(ErrorCode.MissingEntity);
			}

			// Returns true when FakeDeleteAsync reports at least one affected row.
			return await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
		}

		#endregion 删除

		#region 私有方法

		/// <summary>
		/// Rejects an AssemblyName that any record already holds, then maps the request to a new
		/// Adapters entity. It succeeds only if the insert succeeds and the entity then holds a
		/// positive Id. The returned id is 0 on failure.
		/// </summary>
		private async Task<(bool result, long id)> AddAsync(SetAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.NullParameter);
			}

			if (await _repository.IsAnyAsync(x => x.AssemblyName == request.AssemblyName, cancellationToken))
			{
				throw Oops.Oh(ErrorCode.DuplicateName);
			}

			var entity = request.Adapt<Adapters>();

			var result = false;
			if (entity.HasVal())
			{
				if (await _repository.InsertAsync(entity, cancellationToken))
				{
					result = entity.Id > 0;
				}
			}

			return (result, result ? entity.Id : 0);
		}

		private async Task<bool> UpdateAsync(SetAdaptersRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.NullParameter);
			}

			// Excluding the record's own Id lets an update keep its current name.
			if (await _repository.IsAnyAsync(x => x.AssemblyName == request.AssemblyName && x.Id != request.Id, cancellationToken))
			{
				throw Oops.Oh(ErrorCode.DuplicateName);
			}

			var entity = request.Adapt<Adapters>();

			var result = false;
			if (entity.HasVal())
			{
				// Columns whose mapped value is null are left out of the update, so a partial
				// request keeps the stored values. Success means at least one row was affected.
				result = await _repository
					.AsUpdateable(entity)
					.IgnoreColumns(ignoreAllNullColumns: true)
					.ExecuteCommandAsync(cancellationToken) > 0;
			}

			return result;
		}

		#endregion 私有方法
	}
}
