/*
 * Serves list, page, get, set, status-change and delete endpoints for hospitalization records
 * stored through a SqlSugar repository, and feeds each saved record into a sync pipeline. SetAsync
 * resolves an existing row by its ProviderName and OutId pair, then calls AddAsync or UpdateAsync.
 * Both of those record the row's MD5 with the sync-items client and then call PushSyncAsync.
 * PushSyncAsync translates foreign-key ids into business ids and publishes a message on the
 * configured event id. SyncUnfinishedAsync re-pushes rows whose status is not Completed. All
 * publishing is skipped when SyncSettingsOptions has no valid setting under this entity's class
 * name.
 */
using System.ComponentModel;
using Rendanix.CAP;
using Rendanix.DataAccess.SqlSugar;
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

namespace Rendanix.DataSync.Service;
/// <summary>
/// 病人住院信息服务
/// </summary>
[Description("病人住院信息服务类")]
[DisplayName("病人住院信息服务类")]
[ApiDescriptionSettings("DataSync", Module = "data", Order = 920)]
public class PatientBeHospitalizedService : IDynamicApiController, IPatientBeHospitalizedService
{
	private readonly IServiceProvider _provider;
	private readonly ISqlSugarRepository<PatientBeHospitalized> _repository;
	private readonly ISyncItemsClient _syncItemsClient;
	private readonly SysncSetting _syncSetting;

	/// <summary>
	/// Source type for the runtime Mapster adapt in PushSyncAsync. _destinationType and
	/// _syncEventId stay null when the setting is missing or invalid, and PushSyncAsync checks that
	/// before using them.
	/// </summary>
	private readonly Type _sourceType;
	private readonly Type _destinationType;
	private readonly string _syncEventId;
	/// <summary>
	/// Caps how many rows one SyncUnfinishedAsync call loads; zero or a negative value means no
	/// cap.
	/// </summary>
	private readonly int _batchSize;

	/// <summary>
	/// 构造函数
	/// </summary>
	/// <param name="provider"></param>
	/// <param name="repository"></param>
	/// <param name="syncItemsClient"></param>
	/// <param name="syncOptions"></param>
	public PatientBeHospitalizedService(IServiceProvider provider,
		ISqlSugarRepository<PatientBeHospitalized> repository,
		ISyncItemsClient syncItemsClient, IOptions<SyncSettingsOptions> syncOptions)
	{
		_provider = provider;
		_syncItemsClient = syncItemsClient;
		// 是由 Model 类转换而来，用于数据库存储，所以使用 Model
		_sourceType = typeof(PatientBeHospitalized);
		_batchSize = syncOptions.Value.BatchSize;
		// The per-table setting is looked up by the entity class name, so the configuration key
		// must match PatientBeHospitalized exactly.
		_syncSetting = syncOptions.Value?[nameof(PatientBeHospitalized)];
		// The destination type and event id are taken only when the setting exists and IsValid
		// passes; otherwise syncing is treated as switched off.
		if (_syncSetting != default && _syncSetting.IsValid())
		{
			// 转换为目标类型
			_destinationType = _syncSetting.RequestType;
			_syncEventId = _syncSetting.EventId;
		}
		_repository = repository;
	}

	/// <summary>
	/// 分页查询
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("获取病人住院信息分页列表")]

	[ApiDescriptionSettings(Name = "page")]
	[HttpGet]
	public virtual async Task<IPagedList<PatientBeHospitalizedItemResponse>> PageAsync([FromQuery] PagePatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		// OrderBuilder applies the ordering carried by the request, then ToPagedListAsync pages
		// the rows and projects them to item responses.
		return await (_repository.AsQueryable().OrderBuilder(request).ToPagedListAsync<PatientBeHospitalized, PatientBeHospitalizedItemResponse>(request, cancellationToken));
	}

	/// <summary>
	/// 查询列表
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[DisplayName("获取病人住院信息列表")]
	public virtual async Task<IEnumerable<PatientBeHospitalizedItemResponse>> GetListAsync([FromQuery] ListPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		// The query has no Where clause; rows are sorted newest ModifyTime first and projected to
		// item responses.
		return await _repository.AsQueryable()
			.OrderByDescending(u => u.ModifyTime)
			.Select<PatientBeHospitalizedItemResponse>()
			.ToListAsync(cancellationToken);
	}

	/// <summary>
	/// 获取单个对象
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "Get")]
	[HttpGet]
	[DisplayName("获取单条病人住院信息对象实例")]
	public virtual Task<PatientBeHospitalizedResponse> GetAsync([FromQuery] KeyPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		// Looks the record up by primary key and projects it to the full response type.
		return _repository.AsQueryable()
				.Where(x => x.Id == request.Id)
				.Select<PatientBeHospitalizedResponse>()
				.FirstAsync(cancellationToken);
	}


	/// <summary>
	/// 设置对象（Id为0添加,反则更新）
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "Set")]
	[HttpPost]
	[DisplayName("设置病人住院信息")]
	[UnitOfWork]
	public virtual async Task<bool> SetAsync(SetPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		bool result = false;
		// When no Id is given but the external key pair is present, the Id of a stored row with
		// the same pair is reused. For example, Id 0 with a ProviderName and OutId already stored
		// as row 42 sets Id to 42, so the update path runs instead of the insert path.
		if (request.Id == 0 && request.ProviderName.HasVal() && request.OutId.HasVal())
		{
			request.Id = await _repository.AsQueryable().Where(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId).Select(x => x.Id).FirstAsync(cancellationToken);
		}
		// Id不为0视为更新
		bool isUpdate = request.Id > 0;
		// 可能前端输入了Id，但是并没有这个主键的情况 需要处理这种情况
		if (isUpdate)
		{
			// A positive Id that matches no row is downgraded to an insert, so a client-supplied
			// Id alone never causes an update.
			isUpdate = await _repository.IsAnyAsync(x => x.Id == request.Id, cancellationToken);
		}

		if (isUpdate)
		{
			result = await UpdateAsync(request, cancellationToken);
		}
		else
		{
			// AddAsync returns a (success, new Id) pair; only the success flag is passed back
			// here.
			result = (await AddAsync(request, cancellationToken)).Item1;
		}
		return result;
	}

	/// <summary>
	/// 设置病人住院信息护理级别
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "SetNurseLevel")]
	[HttpPost]
	[DisplayName("设置病人住院信息护理级别")]
	public virtual async Task<bool> SetNurseLevelAsync(SetNurseLevelRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		// Values outside the NurseLevel enum are rejected with D1503 before any database access.
		if (!Enum.IsDefined(typeof(NurseLevel), request.NurseLevel))
		{
			throw Oops.Oh(ErrorCode.D1503);
		}

		// Starts as true, so a request whose Id matches no row returns true without writing
		// anything.
		bool result = true;
		PatientBeHospitalized patientBeHospitalized = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
		if (patientBeHospitalized.HasVal())
		{
			// Updates the loaded entity with only NurseLevel replaced; IgnoreColumns(true) leaves
			// null-valued columns out of the UPDATE.
			var row = await _repository.AsUpdateable(patientBeHospitalized)
				.ReSetValue(x =>
				{
					x.NurseLevel = request.NurseLevel;
				})
				.IgnoreColumns(true)
				.ExecuteCommandAsync(cancellationToken);
			result = row > 0;
		}
		return result;
	}

	/// <summary>
	/// 设置病人住院信息病情状态
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "SetPathosisStatus")]
	[HttpPost]
	[DisplayName("设置病人住院信息病情状态")]
	public virtual async Task<bool> SetPathosisStatusAsync(SetPathosisStatusRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		if (!Enum.IsDefined(typeof(PathosisStatus), request.PathosisStatus))
		{
			throw Oops.Oh(ErrorCode.D1503);
		}

		// true同步成功，false 需要稍后再同步，会写日志
		bool result = true;
		PatientBeHospitalized patientBeHospitalized = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
		if (patientBeHospitalized.HasVal())
		{
			// Same load-then-update pattern as SetNurseLevelAsync; only PathosisStatus changes.
			var row = await _repository.AsUpdateable(patientBeHospitalized)
				.ReSetValue(x =>
				{
					x.PathosisStatus = request.PathosisStatus;
				})
				.IgnoreColumns(true)
				.ExecuteCommandAsync(cancellationToken);
			result = row > 0;
		}
		return result;
	}

	/// <summary>
	/// 设置病人住院信息贫困户类别
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "SetPatientType")]
	[HttpPost]
	[DisplayName("设置病人住院信息贫困户类别")]
	public virtual async Task<bool> SetPatientTypeAsync(SetPatientTypeRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		if (!Enum.IsDefined(typeof(PatientType), request.PatientType))
		{
			throw Oops.Oh(ErrorCode.D1503);
		}

		// true同步成功，false 需要稍后再同步，会写日志
		bool result = true;
		PatientBeHospitalized patientBeHospitalized = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
		if (patientBeHospitalized.HasVal())
		{
			// Same load-then-update pattern; only PatientType changes, after the enum check above.
			var row = await _repository.AsUpdateable(patientBeHospitalized)
				.ReSetValue(x =>
				{
					x.PatientType = request.PatientType;
				})
				.IgnoreColumns(true)
				.ExecuteCommandAsync(cancellationToken);
			result = row > 0;
		}
		return result;
	}

	/// <summary>
	/// 设置病人住院信息同步状态
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "SetSyncStatus")]
	[HttpPost]
	[DisplayName("设置病人住院信息同步状态")]
	public virtual async Task<bool> SetSyncStatusAsync(SetSyncStatusRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
		{
			throw Oops.Oh(ErrorCode.D1503);
		}

		// true同步成功，false 需要稍后再同步，会写日志
		bool result = true;
		PatientBeHospitalized patientBeHospitalized = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
		if (patientBeHospitalized.HasVal())
		{
			// Sets only SyncStatus; unlike SetSyncResultAsync, it neither writes a BusinessId nor
			// notifies the sync-items client.
			var row = await _repository.AsUpdateable(patientBeHospitalized)
				.ReSetValue(x =>
				{
					x.SyncStatus = request.SyncStatus;
				})
				.IgnoreColumns(true)
				.ExecuteCommandAsync(cancellationToken);
			result = row > 0;
		}
		return result;
	}

	/// <summary>
	/// 设置病人住院信息同步结果
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[UnitOfWork]
	[ApiDescriptionSettings(Name = "SetSyncResult")]
	[HttpPost]
	[DisplayName("设置病人住院信息同步结果")]
	public virtual async Task<bool> SetSyncResultAsync(SyncResultRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		if (!Enum.IsDefined(typeof(SyncStatus), request.SyncStatus))
		{
			throw Oops.Oh(ErrorCode.D1503);
		}

		// true同步成功，false 需要稍后再同步，会写日志
		bool result = true;
		PatientBeHospitalized patientBeHospitalized = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);
		if (patientBeHospitalized.HasVal())
		{
			// Stores the sync outcome on the row: status, the business Id assigned elsewhere, and
			// the sync time.
			var row = await _repository.AsUpdateable(patientBeHospitalized)
				.ReSetValue(x =>
				{
					x.SyncStatus = request.SyncStatus;
					x.BusinessId = request.BusinessId;
					x.SyncBusinessTime = request.SyncTime;
				})
				.IgnoreColumns(true)
				.ExecuteCommandAsync(cancellationToken);
			result = row > 0;
			// The business Id is sent to the sync-items client only after the local row was
			// updated. It is keyed by table name and local Id, so GetBusinessIdAsync lookups for
			// this table and Id can return it.
			if (result)
			{
				// 设置业务Id
				result &= await _syncItemsClient.SetBusinessIdAsync(new SetBusinessIdRequest()
				{
					TableName = nameof(PatientBeHospitalized),
					TableId = request.Id,
					BusinessId = request.BusinessId
				}, cancellationToken);
			}
		}
		// False when either the row update or the client call failed; true when the Id matched no
		// row.
		return result;
	}
	/// <summary>
	/// 同步未完成的任务
	/// </summary>
	/// <param name="dateTime">同步小于这个时间的数据</param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "SyncUnfinished")]
	[HttpPost]
	[DisplayName("同步病人住院信息未完成的任务")]
	public virtual async Task<bool> SyncUnfinishedAsync(DateTime? dateTime, CancellationToken cancellationToken = default)
	{
		// With syncing off there is nothing to resend, and the call reports success.
		if (_syncSetting == default || !_syncSetting.IsValid())
		{
			return true;
		}
		bool result = false;
		try
		{
			// Selects rows not yet Completed, optionally only those with LatestTime at or before
			// dateTime, oldest first, so a capped batch works through the backlog in order.
			var queryable = _repository.AsQueryable()
				.Where(u => u.SyncStatus != SyncStatus.Completed)
				.WhereIF(dateTime.HasValue, u => u.LatestTime <= dateTime)
				.OrderBy(u => u.LatestTime, OrderByType.Asc);

			if (_batchSize > 0)
			{
				// With a batch size of 100, at most 100 rows are pushed per call; the rest wait
				// for later calls.
				queryable = queryable.Take(_batchSize);
			}

			var items = await queryable.ToListAsync(cancellationToken);
			// Items are pushed one after another. An exception on one item stops the remaining
			// items, and the exception is replaced by a friendly exception with a fixed message.
			foreach (var item in items)
			{
				await PushSyncAsync(item, cancellationToken);
			}
			result = true;
		}
		catch (Exception)
		{
			throw Oops.Oh("同步病人住院信息未完成的任务失败");
		}
		return result;
	}

	/// <summary>
	/// 删除
	/// </summary>
	/// <param name="request"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	[ApiDescriptionSettings(Name = "Delete")]
	[HttpDelete]
	[DisplayName("删除病人住院信息")]
	public virtual async Task<bool> DeleteAsync([FromQuery] KeyPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		// Delete needs the loaded entity, so a missing Id is reported as D1002 instead of
		// returning false.
		var entity = await _repository.AsQueryable().FirstAsync(x => x.Id == request.Id, cancellationToken);

		if (!entity.HasVal())
		{
			throw Oops.Oh(ErrorCode.D1002);
		}

		// Returns true when FakeDeleteAsync reports at least one affected row.
		return await _repository.FakeDeleteAsync(entity, cancellationToken) > 0;
	}

	/// <summary>
	/// 添加数据
	/// </summary>
	/// <param name="request"></param>
	/// <returns></returns>
	private async Task<(bool, long)> AddAsync(SetPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		// The ProviderName and OutId pair must be unique; a second insert with the same pair fails
		// with D9000.
		if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId, cancellationToken))
		{
			throw Oops.Oh(ErrorCode.D9000);
		}

		var item = request.Adapt<PatientBeHospitalized>();

		bool result = false;
		if (item.HasVal())
		{
			// Success requires InsertAsync to report true and the entity to hold a positive Id
			// afterwards.
			if (await _repository.InsertAsync(item, cancellationToken))
			{
				result = item.Id > 0;
			}
			if (result)
			{
				// The sync-items record, with its data MD5, is written before the push. Later
				// IsChangeAsync calls compare against that stored MD5.
				await SetSyncItemAsync(item, cancellationToken);
				await PushSyncAsync(item, cancellationToken);
			}
		}
		// The new Id is returned only on success; a failed insert yields (false, 0).
		return (result, result ? item.Id : 0);
	}

	/// <summary>
	/// 更新数据
	/// </summary>
	/// <param name="request"></param>
	/// <returns></returns>
	private async Task<bool> UpdateAsync(SetPatientBeHospitalizedRequest request, CancellationToken cancellationToken = default)
	{
		if (request == null)
		{
			throw Oops.Oh(ErrorCode.D1000);
		}

		// Excludes this row's own Id, so keeping the same external key pair is allowed while
		// taking another row's pair fails with D9000.
		if (await _repository.IsAnyAsync(x => x.ProviderName == request.ProviderName && x.OutId == request.OutId && x.Id != request.Id, cancellationToken))
		{
			throw Oops.Oh(ErrorCode.D9000);
		}

		var item = request.Adapt<PatientBeHospitalized>();
		// When the content hash is unchanged, the method returns success without writing the row
		// or pushing a sync message.
		if (!await IsChangeAsync(item, cancellationToken))
		{
			return true;
		}
		bool result = false;
		if (item.HasVal())
		{
			// IgnoreColumns(true) leaves null request properties out of the UPDATE, so the stored
			// values for those columns are kept.
			var row = await _repository.AsUpdateable(item)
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
	/// 判断修改的内容是否发生改变
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	private async Task<bool> IsChangeAsync(PatientBeHospitalized item, CancellationToken cancellationToken = default)
	{
		if (item == null)
		{
			Oops.Oh(ErrorCode.D1000);
		}
		// The new hash comes from the entity's ToMD5, the same call SetSyncItemAsync uses to store
		// DataMD5, so the two are comparable.
		var newMD5 = item.ToMD5();
		// Both stored hashes are fetched by table name plus the ProviderName and OutId pair, not
		// by local Id.
		var oldMD5 = await _syncItemsClient.GetMD5Async(new GetOutRequest()
		{
			TableName = nameof(PatientBeHospitalized),
			ProviderName = item.ProviderName,
			OutId = item.OutId,
		}, cancellationToken);
		var originMd5 = await _syncItemsClient.GetOriginMd5Async(new GetOutRequest()
		{
			TableName = nameof(PatientBeHospitalized),
			ProviderName = item.ProviderName,
			OutId = item.OutId,
		}, cancellationToken);
		// The comparison ignores case; any other difference in the hash counts as a change.
		bool result = !string.Equals(newMD5, oldMD5, StringComparison.OrdinalIgnoreCase);
		if (!result)
		{
			// 如果新的 OriginMd5 值和老的 OriginMd5 值不一样，则根据最新的 OriginMd5 重新设置同步队列
			if (string.IsNullOrWhiteSpace(originMd5) || !string.Equals(originMd5, item.OriginMd5, StringComparison.OrdinalIgnoreCase))
			{
				await SetSyncItemAsync(item, cancellationToken);
			}
		}
		return result;
	}

	/// <summary>
	/// 设置同步队列
	/// </summary>
	/// <param name="item"></param>
	/// <returns></returns>
	private Task<bool> SetSyncItemAsync(PatientBeHospitalized item, CancellationToken cancellationToken = default)
	{
		if (item == null)
		{
			Oops.Oh(ErrorCode.D1000);
		}
		// Uses item.Id, which on the update path comes from the Id resolved in SetAsync, so the
		// record points at the existing row.
		var syncItem = new SetSyncItemsRequest()
		{
			TableName = nameof(PatientBeHospitalized),
			TableId = item.Id,
			ProviderName = item.ProviderName,
			OutId = item.OutId,
			DataMD5 = item.ToMD5(),
			OriginMd5 = item.OriginMd5,
		};
		// Returns the client's success flag without awaiting it here.
		return _syncItemsClient.SetAsync(syncItem, cancellationToken);
	}
	/// <summary>
	/// 推送同步事件
	/// </summary>
	/// <param name="item"></param>
	/// <param name="cancellationToken"></param>
	/// <returns></returns>
	private async Task PushSyncAsync(PatientBeHospitalized item, CancellationToken cancellationToken = default)
	{
		// Nothing is published when syncing is off, and the row's status is left unchanged.
		if (_syncSetting == default || !_syncSetting.IsValid()) return;
		// The result event id travels with each message published below and with the early
		// Completed result.
		var resultEventId = "Rendanix.DataSync.PatientBeHospitalized:SetSyncResult";
		var defaultDatetime = new DateTime(1900, 1, 1);
		// 需患者Id不为空时才能同步
		if (item.PatientId <= 0 || (item.InHospatilDate <= defaultDatetime && item.OutHospatilDate <= defaultDatetime))
		{
			// A row with no positive PatientId, or with both dates at or before 1900-01-01, is
			// marked Completed with BusinessId 0 instead of being published. SyncUnfinishedAsync
			// never selects it again.
			await SetSyncResultAsync(new SyncResultRequest()
			{
				Id = item.Id,
				BusinessId = 0,
				SyncStatus = SyncStatus.Completed,
				SyncTime = DateTime.Now,
				ResultEventId = resultEventId,
			}, cancellationToken);
			return;
		}
		// The clone receives the translated ids, while the lookups read the original local ids
		// from item, so the caller's entity is not altered.
		PatientBeHospitalized newItem = item.Clone();
		// 查找外键Id对应的BusinessId
		long businessId;
		if (newItem.BedId > 0)
		{
			// Each positive foreign key is replaced by the business id recorded for that table and
			// local id. For example, BedId 15 is looked up under the BedInfo table. Keys of zero
			// or less stay as they are.
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.BedInfo,
				TableId = item.BedId,
			}, cancellationToken);
			newItem.BedId = businessId;
		}
		if (newItem.DutyDoctorId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.UserInfo,
				TableId = item.DutyDoctorId,
			}, cancellationToken);
			newItem.DutyDoctorId = businessId;
		}
		if (newItem.DutyNurseId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.UserInfo,
				TableId = item.DutyNurseId,
			}, cancellationToken);
			newItem.DutyNurseId = businessId;
		}
		if (newItem.InOrgId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.Organization,
				TableId = item.InOrgId,
			}, cancellationToken);
			newItem.InOrgId = businessId;
		}
		if (newItem.InUserId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.UserInfo,
				TableId = item.InUserId,
			}, cancellationToken);
			newItem.InUserId = businessId;
		}
		if (newItem.OrgId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.Organization,
				TableId = item.OrgId,
			}, cancellationToken);
			newItem.OrgId = businessId;
		}
		if (newItem.OutOrgId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.Organization,
				TableId = item.OutOrgId,
			}, cancellationToken);
			newItem.OutOrgId = businessId;
		}
		if (newItem.OutUserId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.UserInfo,
				TableId = item.OutUserId,
			}, cancellationToken);
			newItem.OutUserId = businessId;
		}
		if (newItem.PatientId > 0)
		{
			businessId = await _syncItemsClient.GetBusinessIdAsync(new GetBusinessIdRequest()
			{
				TableName = TableNames.PatientInfo,
				TableId = item.PatientId,
			}, cancellationToken);
			newItem.PatientId = businessId;
			// 患者Id做了非空要求，如果没有则不进行同步
			if (newItem.PatientId <= 0) return;
		}
		// Converts the translated entity to the request type named in the sync setting, using the
		// runtime types.
		var sourceData = newItem.Adapt(_sourceType, _destinationType);
		// The message carries the local Id and the row's current BusinessId, alongside the
		// converted data.
		var request = new SyncRequest<object>()
		{
			Id = newItem.Id,
			TableName = nameof(PatientBeHospitalized),
			BusinessId = newItem.BusinessId,
			ResultEventId = resultEventId,
			Data = sourceData
		};
		// Publishes on the event id from the sync setting through MessageCenter.
		await MessageCenter.PublishAsync(_syncEventId, request, cancellationToken);
	}
}
