/*
 * Tests the platform, tenant-platform binding, adapter and sync item services through their HTTP
 * endpoints and their CAP events Set, SetStatus or SetCollectMethod, Sync and Delete. Names and
 * ids are randomised per run, so rows from earlier runs in the shared database do not match the
 * filters. Work done by CAP is asynchronous, so those checks poll HTTP reads until the expected
 * state appears. SyncAsync publishes a Sync request naming the fixture's result event and waits
 * for the matching answer, whose BusinessId is the id of the row created or found. Errors come
 * back as HTTP 400 with a message property that the tests compare.
 */
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>Platforms, tenant-platform bindings, adapters and sync items.</summary>
[Collection("host")]
public class PlatformTests(HostFixture host)
{
    /// <summary>
    /// Platform and TenantPlatform routes sit under dataTask, while sync items sit under the data
    /// API.
    /// </summary>
    private const string Platform = "/api/dataTask/Platform", Binding = "/api/dataTask/TenantPlatform";
    private const string Adapters = "/api/dataTask/Adapters", Items = "/api/data/SyncItems";

    /// <summary>
    /// Ten hex characters of a new GUID make names, assembly names and out ids unique for each run.
    /// </summary>
    private static string Unique() => Guid.NewGuid().ToString("N")[..10];
    /// <summary>
    /// A random id between 1e9 and 9e9 serves as a request id or as tenant and platform ids.
    /// </summary>
    private static long NewId() => Random.Shared.NextInt64(1_000_000_000, 9_000_000_000);

    /// <summary>
    /// Values are compared as strings, so a long id and a JSON number match just as text does.
    /// </summary>
    private async Task<JsonElement[]> ListAsync(string url, string property, object value)
        => (await host.Client.GetJsonAsync(url)).EnumerateArray()
            .Where(x => x.GetProperty(property).ToString() == value.ToString()).ToArray();

    /// <summary>
    /// The wait requires exactly one matching row, because callers then take Single.
    /// </summary>
    private Task<JsonElement[]> WaitListAsync(string url, string property, object value)
        => TestExtensions.WaitForAsync(() => ListAsync(url, property, value), rows => rows.Length == 1);

    /// <summary>
    /// Each poll must answer 200; the predicate decides when the state has arrived.
    /// </summary>
    private Task<JsonElement> WaitGetAsync(string url, Func<JsonElement, bool> until)
        => TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync(url, 200), until);

    /// <summary>Publishes a Sync request and returns the SyncResult answered on the result event.</summary>
    private async Task<JsonElement> SyncAsync(string entity, object data)
    {
        // A fresh request id lets this call's answer be picked out of the shared results list.
        var id = NewId();
        await host.PublishAsync($"Rendanix.DataSync.{entity}:Sync", new { Id = id, TableName = entity, ResultEventId = HostFixture.Results, Data = data });
        // FirstOrDefault gives a default JsonElement whose ValueKind is Undefined, so the wait
        // ends only once a real object is found.
        var result = await TestExtensions.WaitForAsync(
            () => Task.FromResult(DownstreamSubscriber.Results.FirstOrDefault(r => r.GetProperty("Id").GetInt64() == id)),
            r => r.ValueKind == JsonValueKind.Object);
        // Every Sync here is expected to succeed, with status 1.
        Assert.Equal(1, result.GetProperty("SyncStatus").GetInt32());
        return result;
    }

    private static string? Str(JsonElement e, string name) => e.GetProperty(name).GetString();

    [Fact]
    public async Task Platform_set_list_get_collect_method_sync_and_delete()
    {
        var u = Unique();
        await host.Client.PostJsonAsync("/api/dataTask/Tenant/Set", new { Name = "平台租户" + u });
        // The tenant is found by its unique name, and its own appKey is checked later.
        var tenant = (await ListAsync("/api/dataTask/Tenant/GetList", "name", "平台租户" + u)).Single();
        var tenantId = tenant.GetProperty("id").GetInt64();
        await host.Client.PostJsonAsync($"{Adapters}/Set", new { Name = "适配器" + u, AssemblyName = "Asm.P" + u });
        var adapterId = (await ListAsync($"{Adapters}/GetList", "assemblyName", "Asm.P" + u)).Single().GetProperty("id").GetInt64();

        // Id 0 makes Set add a platform and bind it to the tenant.
        var set = new { Id = 0L, TenantId = tenantId, Name = "平台" + u, ProviderName = "P" + u, HostUrl = "http://a", AdapterId = adapterId, AppKey = "k1", AppSecret = "s1" };
        Assert.True((await host.Client.PostJsonAsync($"{Platform}/Set", set)).GetBoolean());
        var item = (await host.Client.GetJsonAsync($"{Platform}/GetList?TenantId={tenantId}")).EnumerateArray().Single();
        // The list joins the adapter's assembly name and the binding's key and secret, and reports
        // collect method 2.
        Assert.Equal(("Asm.P" + u, 2, "k1", "s1"), (Str(item, "assemblyName"), item.GetProperty("collectMethod").GetInt32(), Str(item, "appKey"), Str(item, "appSecret")));
        var id = item.GetProperty("id").GetInt64();
        // a new provider under a taken name is refused before the tenant is bound to it
        Assert.Equal("名称或提供程序名称已存在", Str(await host.Client.PostJsonAsync($"{Platform}/Set", set with { ProviderName = "Q" + u }, 400), "message"));
        // The refusal left the tenant with only its first binding.
        Assert.Single(await ListAsync($"{Binding}/GetList", "tenantId", tenantId));

        // a second Set with the binding's Id updates the binding and the platform
        Assert.True((await host.Client.PostJsonAsync($"{Platform}/Set", set with { Id = item.GetProperty("tenantPlatformId").GetInt64(), HostUrl = "http://b", AppKey = "k2" })).GetBoolean());
        var page = await host.Client.GetJsonAsync($"{Platform}/page?PlatformId={id}&AdapterId={adapterId}&TenantId={tenantId}");
        item = page.GetProperty("items").EnumerateArray().Single();
        Assert.Equal(("http://b", "k2", "s1"), (Str(item, "hostUrl"), Str(item, "appKey"), Str(item, "appSecret")));
        // Filtering by an adapter the platform does not use returns a total of 0.
        Assert.Equal(0, (await host.Client.GetJsonAsync($"{Platform}/page?PlatformId={id}&AdapterId=1")).GetProperty("totalCount").GetInt32());

        // a binding without a key lists the tenant's key
        var connection = host.Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DataSync");
        await using (var db = new NpgsqlConnection(connection))
        {
            await db.OpenAsync();
            // AppKey is blanked in the database directly, since no endpoint stores an empty key.
            await new NpgsqlCommand($"UPDATE \"TenantPlatform\" SET \"AppKey\" = '' WHERE \"PlatformId\" = {id}", db).ExecuteNonQueryAsync();
        }
        item = (await host.Client.GetJsonAsync($"{Platform}/GetList?PlatformId={id}")).EnumerateArray().Single();
        // With an empty binding key, the list falls back to the tenant's appKey.
        Assert.Equal(Str(tenant, "appKey"), Str(item, "appKey"));

        var got = await host.Client.GetJsonAsync($"{Platform}/Get?Id={id}");
        Assert.Equal(("平台" + u, "Asm.P" + u), (Str(got, "name"), Str(got, "assemblyName")));
        // Collect method 2 is accepted and 9 is refused with a 400.
        Assert.True((await host.Client.PostJsonAsync($"{Platform}/SetCollectMethod", new { Id = id, CollectMethod = 2 })).GetBoolean());
        var error = await host.Client.PostJsonAsync($"{Platform}/SetCollectMethod", new { Id = id, CollectMethod = 9 }, 400);
        Assert.Equal("采集方式无效", Str(error, "message"));

        // CAP: Set creates a platform with a binding (generated key), Sync adds and deletes, Delete
        await host.PublishAsync("Rendanix.DataSync.Platform:Set", new { TenantId = tenantId, Name = "平台C" + u, ProviderName = "PC" + u, AdapterId = adapterId });
        var capItem = (await WaitListAsync($"{Platform}/GetList?AdapterId={adapterId}", "providerName", "PC" + u)).Single();
        // A platform added over CAP gets a generated 32-character key.
        Assert.Equal(32, Str(capItem, "appKey")!.Length);
        await host.PublishAsync("Rendanix.DataSync.Platform:SetCollectMethod", new { Id = capItem.GetProperty("id").GetInt64(), CollectMethod = 2 });
        // The answer's BusinessId is the id of the newly added platform, which Get then returns.
        var synced = (await SyncAsync("Platform", new { Name = "平台S" + u, ProviderName = "PS" + u, AdapterId = adapterId })).GetProperty("BusinessId").GetInt64();
        Assert.Equal("平台S" + u, Str(await host.Client.GetJsonAsync($"{Platform}/Get?Id={synced}"), "name"));
        // A Sync carrying a BusinessId and IsDeleted true soft-deletes that platform.
        await host.PublishAsync("Rendanix.DataSync.Platform:Sync", new { Id = NewId(), BusinessId = synced, IsDeleted = true });
        await WaitGetAsync($"{Platform}/Get?Id={synced}", p => p.GetProperty("isDeleted").GetBoolean());
        await host.PublishAsync("Rendanix.DataSync.Platform:Delete", new { Id = capItem.GetProperty("id").GetInt64() });
        await WaitGetAsync($"{Platform}/Get?Id={capItem.GetProperty("id").GetInt64()}", p => p.GetProperty("isDeleted").GetBoolean());

        // HTTP Delete is soft: Get still returns the row, flagged deleted.
        Assert.True((await host.Client.DeleteJsonAsync($"{Platform}/Delete?Id={id}")).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Platform}/Get?Id={id}")).GetProperty("isDeleted").GetBoolean());
        // Id 1 is expected not to exist, so Delete answers 400 with a message.
        Assert.Equal("数据不存在", Str(await host.Client.DeleteJsonAsync($"{Platform}/Delete?Id=1", 400), "message"));
    }

    [Fact]
    public async Task Tenant_platform_set_status_sync_and_delete()
    {
        // Random tenant and platform ids keep this binding apart from other rows.
        long tenantId = NewId(), platformId = NewId();
        var set = new { Id = 0L, TenantId = tenantId, PlatformId = platformId, AppKey = "k" + Unique(), AppSecret = "s", Remark = "r1" };
        Assert.True((await host.Client.PostJsonAsync($"{Binding}/Set", set)).GetBoolean());
        // found again by tenant, platform and key: updated, not added
        Assert.True((await host.Client.PostJsonAsync($"{Binding}/Set", set with { Remark = "r2" })).GetBoolean());
        var row = (await ListAsync($"{Binding}/GetList", "platformId", platformId)).Single();
        Assert.Equal("r2", Str(row, "remark"));
        var id = row.GetProperty("id").GetInt64();

        // Status 1 sets disabled, 0 clears it, and 7 is refused.
        Assert.True((await host.Client.PostJsonAsync($"{Binding}/SetStatus", new { Id = id, Status = 1 })).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Binding}/Get?Id={id}")).GetProperty("disabled").GetBoolean());
        Assert.True((await host.Client.PostJsonAsync($"{Binding}/SetStatus", new { Id = id, Status = 0 })).GetBoolean());
        Assert.False((await host.Client.GetJsonAsync($"{Binding}/Get?Id={id}")).GetProperty("disabled").GetBoolean());
        Assert.Equal("指定启禁用状态无效", Str(await host.Client.PostJsonAsync($"{Binding}/SetStatus", new { Id = id, Status = 7 }, 400), "message"));
        var page = await host.Client.GetJsonAsync($"{Binding}/page?PageIndex=1&PageSize=50");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), b => b.GetProperty("id").GetInt64() == id);
        Assert.True((await host.Client.DeleteJsonAsync($"{Binding}/Delete?Id={id}")).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Binding}/Get?Id={id}")).GetProperty("isDeleted").GetBoolean());

        // CAP: Set (key and secret generated), SetStatus, Sync add and delete, Delete
        var capPlatform = NewId();
        await host.PublishAsync("Rendanix.DataSync.TenantPlatform:Set", new { TenantId = tenantId, PlatformId = capPlatform });
        var capRow = (await WaitListAsync($"{Binding}/GetList", "platformId", capPlatform)).Single();
        // Over CAP, both key and secret are generated with 32 characters each.
        Assert.Equal((32, 32), (Str(capRow, "appKey")!.Length, Str(capRow, "appSecret")!.Length));
        var capId = capRow.GetProperty("id").GetInt64();
        await host.PublishAsync("Rendanix.DataSync.TenantPlatform:SetStatus", new { Id = capId, Status = 1 });
        await WaitGetAsync($"{Binding}/Get?Id={capId}", b => b.GetProperty("disabled").GetBoolean());
        // platformId + 1 gives a pair not yet bound, so Sync adds a binding whose id is the
        // BusinessId.
        var synced = (await SyncAsync("TenantPlatform", new { TenantId = tenantId, PlatformId = platformId + 1 })).GetProperty("BusinessId").GetInt64();
        Assert.Equal(platformId + 1, (await host.Client.GetJsonAsync($"{Binding}/Get?Id={synced}")).GetProperty("platformId").GetInt64());
        await host.PublishAsync("Rendanix.DataSync.TenantPlatform:Sync", new { Id = NewId(), BusinessId = synced, IsDeleted = true });
        await WaitGetAsync($"{Binding}/Get?Id={synced}", b => b.GetProperty("isDeleted").GetBoolean());
        await host.PublishAsync("Rendanix.DataSync.TenantPlatform:Delete", new { Id = capId });
        await WaitGetAsync($"{Binding}/Get?Id={capId}", b => b.GetProperty("isDeleted").GetBoolean());
    }

    [Fact]
    public async Task Adapters_set_by_assembly_name_refuse_duplicate_sync_and_delete()
    {
        var u = Unique();
        // The first Set adds the adapter with remark r1.
        Assert.True((await host.Client.PostJsonAsync($"{Adapters}/Set", new { Name = "A" + u, AssemblyName = "Asm.A" + u, Remark = "r1" })).GetBoolean());
        // no Id: found by assembly name and updated; a null remark is left as it was
        Assert.True((await host.Client.PostJsonAsync($"{Adapters}/Set", new { Name = "A2" + u, AssemblyName = "Asm.A" + u })).GetBoolean());
        var row = (await ListAsync($"{Adapters}/GetList", "assemblyName", "Asm.A" + u)).Single();
        // The second Set kept r1 and renamed the adapter, and the adapter reports collect method
        // 2.
        Assert.Equal(("A2" + u, "r1", 2), (Str(row, "name"), Str(row, "remark"), row.GetProperty("collectMethod").GetInt32()));
        var id = row.GetProperty("id").GetInt64();

        await host.Client.PostJsonAsync($"{Adapters}/Set", new { Name = "B" + u, AssemblyName = "Asm.B" + u });
        var idB = (await ListAsync($"{Adapters}/GetList", "assemblyName", "Asm.B" + u)).Single().GetProperty("id").GetInt64();
        // Giving adapter B the assembly name held by A is refused with a 400.
        var error = await host.Client.PostJsonAsync($"{Adapters}/Set", new { Id = idB, Name = "B" + u, AssemblyName = "Asm.A" + u }, 400);
        Assert.Equal("名称重复", Str(error, "message"));
        var page = await host.Client.GetJsonAsync($"{Adapters}/page?PageIndex=1&PageSize=50");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), a => a.GetProperty("id").GetInt64() == id);

        // CAP: Sync finds the adapter by assembly name and answers its id; Set; Delete
        var synced = await SyncAsync("Adapters", new { Name = "A3" + u, AssemblyName = "Asm.A" + u });
        Assert.Equal(id, synced.GetProperty("BusinessId").GetInt64());
        Assert.Equal("A3" + u, Str(await host.Client.GetJsonAsync($"{Adapters}/Get?Id={id}"), "name"));
        // A new assembly name over CAP adds an adapter.
        await host.PublishAsync("Rendanix.DataSync.Adapters:Set", new { Name = "C" + u, AssemblyName = "Asm.C" + u });
        var idC = (await WaitListAsync($"{Adapters}/GetList", "assemblyName", "Asm.C" + u)).Single().GetProperty("id").GetInt64();
        await host.PublishAsync("Rendanix.DataSync.Adapters:Delete", new { Id = idC });
        await WaitGetAsync($"{Adapters}/Get?Id={idC}", a => a.GetProperty("isDeleted").GetBoolean());

        // Adapter deletes are soft, and Id 1 is expected not to exist.
        Assert.True((await host.Client.DeleteJsonAsync($"{Adapters}/Delete?Id={idB}")).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Adapters}/Get?Id={idB}")).GetProperty("isDeleted").GetBoolean());
        Assert.Equal("数据不存在", Str(await host.Client.DeleteJsonAsync($"{Adapters}/Delete?Id=1", 400), "message"));
    }

    [Fact]
    public async Task Sync_items_set_lookups_business_id_duplicate_sync_and_delete()
    {
        var u = Unique();
        var tableId = NewId();
        // Id 0 adds an item keyed by table name, provider and out id; DataMD5 and OriginMd5 are
        // its two checksums.
        var set = new { Id = 0L, TableName = "T3", TableId = tableId, ProviderName = "P3", OutId = "o" + u, DataMD5 = "m1", OriginMd5 = "g1" };
        Assert.True((await host.Client.PostJsonAsync($"{Items}/Set", set)).GetBoolean());
        var query = $"TableName=T3&ProviderName=P3&OutId=o{u}";
        // The md5 endpoints return the raw string, not JSON.
        Assert.Equal("m1", await host.Client.GetStringAsync($"{Items}/md5?{query}"));
        Assert.Equal("g1", await host.Client.GetStringAsync($"{Items}/originMd5?{query}"));
        Assert.Equal(tableId, (await host.Client.GetJsonAsync($"{Items}/Id?{query}")).GetInt64());
        // no Id: found by table, provider and out id, updated
        Assert.True((await host.Client.PostJsonAsync($"{Items}/Set", set with { DataMD5 = "m2" })).GetBoolean());
        Assert.Equal("m2", await host.Client.GetStringAsync($"{Items}/md5?{query}"));

        // The business id is set by table name and table id, not by item id.
        Assert.True((await host.Client.PostJsonAsync($"{Items}/SetBusinessId", new { TableName = "T3", TableId = tableId, BusinessId = 77 })).GetBoolean());
        Assert.Equal(77, (await host.Client.GetJsonAsync($"{Items}/businessId?TableName=T3&TableId={tableId}")).GetInt64());
        var row = (await ListAsync($"{Items}/GetList", "outId", "o" + u)).Single();
        Assert.Equal((77L, "m2", "g1"), (row.GetProperty("businessId").GetInt64(), Str(row, "dataMD5"), Str(row, "originMd5")));
        // CAP Sync updating the item refreshes its cached checksum
        await SyncAsync("SyncItems", new { Id = row.GetProperty("id").GetInt64(), TableName = "T3", TableId = tableId, ProviderName = "P3", OutId = "o" + u, DataMD5 = "m5" });
        Assert.Equal("m5", await host.Client.GetStringAsync($"{Items}/md5?{query}"));

        // another row may not take the same table, provider and out id
        await host.Client.PostJsonAsync($"{Items}/Set", set with { TableId = tableId + 1, OutId = "p" + u });
        var id2 = (await ListAsync($"{Items}/GetList", "outId", "p" + u)).Single().GetProperty("id").GetInt64();
        // Moving the p item onto the first item's key is refused with a 400 and a message.
        var error = await host.Client.PostJsonAsync($"{Items}/Set", set with { Id = id2, TableId = tableId + 1 }, 400);
        Assert.Equal("数据已存在", Str(error, "message"));

        // CAP Sync adds; Delete drops the cached checksum and id
        var synced = (await SyncAsync("SyncItems", new { TableName = "T3", TableId = tableId + 2, ProviderName = "P3", OutId = "q" + u, DataMD5 = "m3" })).GetProperty("BusinessId").GetInt64();
        Assert.Equal("m3", await host.Client.GetStringAsync($"{Items}/md5?TableName=T3&ProviderName=P3&OutId=q{u}"));
        Assert.Equal(tableId + 2, (await host.Client.GetJsonAsync($"{Items}/Id?TableName=T3&ProviderName=P3&OutId=q{u}")).GetInt64());
        // Sync item deletes are hard: Get answers 204, and the lookups give an empty checksum and
        // id 0.
        Assert.True((await host.Client.DeleteJsonAsync($"{Items}/Delete?Id={synced}")).GetBoolean());
        await host.Client.GetJsonAsync($"{Items}/Get?Id={synced}", 204);
        Assert.Equal("", await host.Client.GetStringAsync($"{Items}/md5?TableName=T3&ProviderName=P3&OutId=q{u}"));
        Assert.Equal(0, (await host.Client.GetJsonAsync($"{Items}/Id?TableName=T3&ProviderName=P3&OutId=q{u}")).GetInt64());

        // CAP Set, SetBusinessId, Delete
        await host.PublishAsync("Rendanix.DataSync.SyncItems:Set", set with { TableId = tableId + 3, OutId = "r" + u, DataMD5 = "m4" });
        await WaitListAsync($"{Items}/GetList", "outId", "r" + u);
        Assert.Equal("m4", await host.Client.GetStringAsync($"{Items}/md5?TableName=T3&ProviderName=P3&OutId=r{u}"));
        await host.PublishAsync("Rendanix.DataSync.SyncItems:SetBusinessId", new { TableName = "T3", TableId = tableId + 3, BusinessId = 88 });
        // The CAP SetBusinessId is applied asynchronously, so the read is polled until it returns
        // 88.
        await TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync($"{Items}/businessId?TableName=T3&TableId={tableId + 3}"), b => b.GetInt64() == 88);
        await host.PublishAsync("Rendanix.DataSync.SyncItems:Delete", new { Id = id2 });
        // The CAP Delete is hard, so the p item disappears from GetList.
        await TestExtensions.WaitForAsync(() => ListAsync($"{Items}/GetList", "outId", "p" + u), rows => rows.Length == 0);
    }
}
