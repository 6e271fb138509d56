/*
 * Stores organization-to-operator relation records in a SqlSugar repository and serves them as
 * paged, list and single-record queries. Each save also sends the record to a message bus for
 * synchronization. SetAsync inserts or updates depending on whether the id already exists. Both
 * paths register a sync item with the sync-items client and then call PushSyncAsync. That method
 * swaps the local OrgId and UserId for business ids and publishes a SyncRequest on the configured
 * event id. SetSyncResultAsync stores the returned status and business id, and SyncUnfinishedAsync
 * re-pushes records that have not yet succeeded.
 */
using Rendanix;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync;
using Rendanix.DataSync.Client;
using Rendanix.DataSync.DataEntity;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Response;
using Rendanix.Model;
using Rendanix.Model.Request;
using Furion.DatabaseAccessor;
using Furion.DynamicApiController;
using Furion.FriendlyException;
using Mapster;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Options;
using SqlSugar;
using System.ComponentModel;

namespace Rendanix.DataSync.Service
{
	/// <summary>
	/// 机构与操作员关系信息服务类
	/// </summary>
	[DisplayName("机构与操作员关系信息服务类")]
	[Description("机构与操作员关系信息服务类")]
	[ApiDescriptionSettings("DataSync", Module = "data", Order = 914)]
	public class OrgUserRelationService : IOrgUserRelationService
	{
		private readonly IServiceProvider _provider;
		private readonly ISqlSugarRepository<OrgUserRelation> _repository;

		private readonly ISyncItemsClient _syncItemsClient;
		/// <summary>
		/// Read from the "OrgUserRelation" settings entry and may be null or invalid; PushSyncAsync
		/// and SyncUnfinishedAsync test it before doing any work.
		/// </summary>
		private readonly SysncSetting _syncSetting;

		private readonly Type _sourceType;
		private readonly Type _destinationType;
		private readonly string _syncEventId;

		/// <summary>
		/// Caps how many records one SyncUnfinishedAsync run loads; zero or a negative value means
		/// no cap.
		/// </summary>
		private readonly int _batchSize;
		public OrgUserRelationService(
			IServiceProvider provider,
				  ISqlSugarRepository<OrgUserRelation> repository,
			ISyncItemsClient syncItemsClient,
			IOptions<SyncSettingsOptions> syncOptions)
		{
			_provider = provider;

			_syncItemsClient = syncItemsClient;

			//同步源类型
			_sourceType = typeof(OrgUserRelation);

			_batchSize = syncOptions.Value.BatchSize;
			_syncSetting = syncOptions.Value?["OrgUserRelation"];
			// The destination type and event id are set only for a valid setting and otherwise
			// stay null, which is why every publishing path checks the setting first.
			if (_syncSetting != null && _syncSetting.IsValid())
			{
				//同步目标类型
				_destinationType = _syncSetting.RequestType;
				//事件id
				_syncEventId = _syncSetting.EventId;
			}
			_repository = repository;
		}

		/// <summary>
		/// 获取机构与操作员关系信息分页列表
		/// </summary>   
		/// <returns></returns>
		[DisplayName("获取机构与操作员关系信息分页列表")]
		[HttpGet, ApiDescriptionSettings(Name = "page")]
		public virtual async Task<IPagedList<OrgUserRelationItemResponse>> PageAsync([FromQuery] PageOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			// OrderBuilder applies the request's sorting, then the query is paged and each entity
			// mapped to an item response.
			return await _repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<OrgUserRelation, OrgUserRelationItemResponse>(request, cancellationToken);
		}

		/// <summary>
		/// 获取机构与操作员关系信息列表
		/// </summary>   
		/// <returns></returns>
		[DisplayName("获取机构与操作员关系信息列表")]
		public virtual async Task<IEnumerable<OrgUserRelationItemResponse>> GetListAsync([FromQuery] ListOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			// Loads every row, newest ModifyTime first, projected to item responses.
			return await _repository.AsQueryable().OrderByDescending(x => x.ModifyTime).Select<OrgUserRelationItemResponse>().ToListAsync(cancellationToken);
		}
		/// <summary>
		/// 获取单条机构与操作员关系信息对象实例
		/// </summary>   
		/// <returns></returns>
		[HttpGet, ApiDescriptionSettings(Name = "Get"), DisplayName("获取单条机构与操作员关系信息对象实例")]
		public virtual Task<OrgUserRelationResponse> GetAsync([FromQuery] KeyOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}

			return _repository.AsQueryable().Where(x => x.Id == request.Id).Select<OrgUserRelationResponse>().FirstAsync(cancellationToken);

		}

		/// <summary>
		/// 设置机构与操作员关系信息
		/// </summary>
		/// <returns></returns>
		[HttpPost, ApiDescriptionSettings(Name = "Set")]
		[DisplayName("设置机构与操作员关系信息"), UnitOfWork]
		public virtual async Task<bool> SetAsync(SetOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}
			bool result = false;
			// An id of zero or less always means insert; a positive id that is not in the table
			// also inserts, e.g. Id 5 with no row 5 goes to AddAsync.
			bool editing = request.Id > 0;
			if (editing)
			{
				editing = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
			}
			if (editing)
			{
				result = await UpdateAsync(request, cancellationToken);
			}
			else
			{
				// Only the success flag reaches the caller.
				var (success, newId) = await AddAsync(request, cancellationToken);
				result = success;
			}
			return result;
		}
		/// <summary>
		/// 设置机构与操作员关系信息同步状态
		/// </summary>
		/// <returns></returns>
		[HttpPost, ApiDescriptionSettings(Name = "SetSyncStatus")]
		[DisplayName("设置机构与操作员关系信息同步状态")]
		public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}
			// Rejects integers that are not declared members of SyncStatus, such as an arbitrary
			// value cast to the enum.
			if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
			{
				throw Oops.Oh(ErrorCode.D1024);
			}

			bool result = true;
			var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
			// A missing record is not an error here: result stays true and nothing is written.
			if (item.HasVal())
			{
				// Only SyncStatus is changed on the loaded entity, and IgnoreColumns(true) leaves
				// columns whose value is null out of the update.
				int row = await _repository.AsUpdateable(item)
					.ReSetValue(x =>
					{
						x.SyncStatus = request.SyncStatus;
					}).IgnoreColumns(true)
					.ExecuteCommandAsync(cancellationToken);

				result = row > 0;
			}
			return result;
		}

		/// <summary>
		/// 设置机构与操作员关系信息同步结果
		/// </summary>
		/// <returns></returns>
		[HttpPost, ApiDescriptionSettings(Name = "SetSyncResult")]
		[DisplayName("设置机构与操作员关系信息同步结果")]
		[UnitOfWork]
		public virtual async Task<bool> SetSyncResultAsync(Rendanix.Model.Request.SyncResultRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}
			if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
			{
				throw Oops.Oh(ErrorCode.D1024);
			}

			bool result = true;
			var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
			if (item.HasVal())
			{
				int row = await _repository.AsUpdateable(item)
					.ReSetValue(x =>
					{
						x.SyncStatus = request.SyncStatus;
						x.BusinessId = request.BusinessId;
						x.SyncBusinessTime = request.SyncTime;
					}).IgnoreColumns(true)
					.ExecuteCommandAsync(cancellationToken);

				result = row > 0;

				// The client is told the business id only when the local row was updated, and the
				// method returns true only if both steps succeed.
				if (result)
				{
					result &= await _syncItemsClient.SetBusinessIdAsync(new Rendanix.DataSync.Request.SetBusinessIdRequest()
					{
						TableName = "OrgUserRelation",
						TableId = request.Id,
						BusinessId = request.BusinessId,
					}, cancellationToken);
				}
			}

			return result;
		}


		/// <summary>
		/// 同步机构与操作员关系信息未完成的任务
		/// </summary>
		/// <returns></returns>
		[HttpPost, ApiDescriptionSettings(Name = "SyncUnfinished")]
		[DisplayName("同步机构与操作员关系信息未完成的任务")]
		public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
		{
			// Without a valid sync setting this reports success without touching any record.
			if (_syncSetting == null || !_syncSetting.IsValid())
				return true;

			bool result = false;
			try
			{
				// Selects records not yet SyncSuccees, optionally only those with LatestTime at or
				// before dateTime, oldest first; with a batch size of 100 only the 100 oldest are
				// taken.
				var query = _repository.AsQueryable().Where(u => u.SyncStatus != SyncStatus.SyncSuccees)//未同步或者同步失败
					.WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
					.OrderBy(u => u.LatestTime);
				if (_batchSize > 0)
					query = query.Take(_batchSize);

				var items = await query.ToListAsync(cancellationToken);
				foreach (var item in items)
				{
					// Records are pushed one at a time, so an exception on one stops the rest of
					// the batch.
					await PushSyncAsync(item, cancellationToken);
				}
				result = true;

			}
			catch (Exception)
			{
				// Any exception from the query or a push surfaces as this single generic error.
				throw Oops.Oh("同步机构与操作员关系信息未完成的任务失败");
			}
			return result;
		}

		/// <summary>
		/// 删除机构与操作员关系信息
		/// </summary>
		/// <returns></returns>
		[HttpDelete, ApiDescriptionSettings(Name = "Delete")]
		[DisplayName("删除机构与操作员关系信息")]
		public virtual async Task<bool> DeleteAsync([FromQuery] KeyOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}

			var item = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);

			// Unlike the sync-status setters, a missing record raises D1006 here.
			if (!item.HasVal())
			{
				throw Oops.Oh(ErrorCode.D1006);
			}

			var count = await _repository.FakeDeleteAsync(item, cancellationToken);
			return count > 0;
		}

		/// <summary>
		/// 添加记录
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		/// <exception cref="Oops"></exception>
		private async Task<(bool, long)> AddAsync(SetOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}
			var item = request.Adapt<OrgUserRelation>();
			bool result = false;
			if (item.HasVal())
			{
				if (await _repository.InsertAsync(item, cancellationToken))
				{
					// Success requires a positive Id on the entity after InsertAsync reports true.
					result = item.Id > 0;
				}
				if (result)
				{
					// The sync item is registered before the bus message is published.
					await SetSyncItemAsync(item, cancellationToken);
					await PushSyncAsync(item, cancellationToken);
				}
			}
			return (result, result ? item.Id : 0);
		}

		/// <summary>
		/// 更新记录
		/// </summary>
		/// <param name="request"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		/// <exception cref="Oops"></exception>
		private async Task<bool> UpdateAsync(SetOrgUserRelationRequest request, CancellationToken cancellationToken = default)
		{
			if (request == null)
			{
				throw Oops.Oh(ErrorCode.D1001);
			}
			// The whole entity is built from the request; because of IgnoreColumns(true),
			// properties left null in the request do not overwrite stored values.
			var item = request.Adapt<OrgUserRelation>();
			//获取是否变更
			if (!await IsChangeAsync(item, cancellationToken))
			{
				return true;
			}

			bool result = false;
			if (item.HasVal())
			{
				int row = await _repository.AsUpdateable(item)
					.IgnoreColumns(true)
					.ExecuteCommandAsync(cancellationToken);

				result = row > 0;
				if (result)
				{
					await SetSyncItemAsync(item, cancellationToken);
					await PushSyncAsync(item, cancellationToken);
				}
			}
			return result;
		}

		/// <summary>
		/// 检查是否变化
		/// </summary>
		/// <param name="item"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		private Task<bool> IsChangeAsync(OrgUserRelation item, CancellationToken cancellationToken = default)
		{
			return Task.FromResult(true);
		}

		/// <summary>
		/// 设置关联DataId
		/// </summary>
		/// <param name="item"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		private Task<bool> SetSyncItemAsync(OrgUserRelation item, CancellationToken cancellationToken = default)
		{
			if (item == null)
			{
				Oops.Oh(ErrorCode.D1001);
			}

			// OutId joins the two keys, e.g. OrgId 3 and UserId 7 give "3_7"; DataMD5 is the
			// entity's hash and OriginMd5 is sent empty.
			return _syncItemsClient.SetAsync(new Rendanix.DataSync.Request.SetSyncItemsRequest()
			{
				TableName = "OrgUserRelation",
				TableId = item.Id,
				ProviderName = item.ProviderName,
				OutId = $"{item.OrgId}_{item.UserId}",
				DataMD5 = item.ToMD5(),
				OriginMd5 = string.Empty
			}, cancellationToken);
		}

		/// <summary>
		/// 消息推送到Bus
		/// </summary>
		/// <param name="item"></param>
		/// <param name="cancellationToken"></param>
		/// <returns></returns>
		private async Task PushSyncAsync(OrgUserRelation item, CancellationToken cancellationToken = default)
		{
			if (_syncSetting == null || !_syncSetting.IsValid())
				return;
			// Business ids are written to newItem, while the lookups below read the ids from item.
			var newItem = item.Clone();
			string resultEventId = nameof(Rendanix) + "." + nameof(DataSync) + ".OrgUserRelation:SetSyncResult";
			// A relation missing either id is not published; it is marked as succeeded locally
			// with business id 0.
			if (newItem.OrgId > 0 && newItem.UserId > 0)
			{
				#region 关联业务出去
				if (newItem.OrgId > 0)
				{
					newItem.OrgId = await _syncItemsClient.GetBusinessIdAsync(new Rendanix.DataSync.Request.GetBusinessIdRequest()
					{
						TableName = TableNames.Organization,
						TableId = item.OrgId
					}, cancellationToken);
					// If the organization has no business id yet, the push stops and the record's
					// status is left unchanged, so a later SyncUnfinishedAsync run picks it up
					// again.
					if (newItem.OrgId <= 0)
						return;
				}
				#endregion

				#region 关联业务员
				if (newItem.UserId > 0)
				{
					newItem.UserId = await _syncItemsClient.GetBusinessIdAsync(new Rendanix.DataSync.Request.GetBusinessIdRequest()
					{
						TableName = TableNames.UserInfo,
						TableId = item.UserId
					}, cancellationToken);
					// Same rule for the user: without a business id nothing is published.
					if (newItem.UserId <= 0)
						return;
				}
				#endregion

				// Data is mapped from the entity type to the configured destination type, and
				// ResultEventId names the event on which the receiver reports the outcome.
				await MessageCenter.PublishAsync(_syncEventId, new SyncRequest<object>()
				{
					Id = newItem.Id,
					TableName = "OrgUserRelation",
					BusinessId = newItem.BusinessId,
					ResultEventId = resultEventId,
					Data = newItem.Adapt(_sourceType, _destinationType)
				}, cancellationToken);
			}
			else
			{
				// Goes through SetSyncResultAsync, so the sync-items client is also sent business
				// id 0 for this record.
				await SetSyncResultAsync(new Rendanix.Model.Request.SyncResultRequest
				{
					Id = item.Id,
					BusinessId = 0,
					SyncStatus = SyncStatus.SyncSuccees,
					SyncTime = DateTime.Now,
					ResultEventId = resultEventId
				}, cancellationToken);
			}
		}
	}
}
