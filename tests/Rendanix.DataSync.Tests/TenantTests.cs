/*
 * Checks tenant create, update, read, paging and delete both through the HTTP API and through
 * published messages that the host handles asynchronously. All tests share one host fixture, so
 * records persist between them, and each test uses its own tenant names so that name lookups
 * cannot pick up another test's data.
 */
using System.Text.Json;
using Xunit;

namespace Rendanix.DataSync.Tests;

[Collection("host")]
public class TenantTests(HostFixture host)
{
    private const string Api = "/api/dataTask/Tenant";

    private async Task<JsonElement> FindByNameAsync(string name)
    {
        var list = await host.Client.GetJsonAsync($"{Api}/GetList");
        // When no tenant has the name, FirstOrDefault returns a default JsonElement whose
        // ValueKind is Undefined rather than null, which is why callers test ValueKind instead of
        // null.
        return list.EnumerateArray().FirstOrDefault(t => t.GetProperty("name").GetString() == name);
    }

    [Fact]
    public async Task Http_set_update_page_get_and_delete()
    {
        Assert.True((await host.Client.PostJsonAsync($"{Api}/Set", new { Name = "医院甲", Remark = "r1" })).GetBoolean());
        var tenant = await FindByNameAsync("医院甲");
        var id = tenant.GetProperty("id").GetInt64();
        // The first Set, sent without an Id, creates the tenant and is expected to generate a
        // 32-character appKey.
        Assert.Equal(32, tenant.GetProperty("appKey").GetString()!.Length);

        // Sending the same Set with the existing Id updates that row, so Get then returns remark
        // r2.
        Assert.True((await host.Client.PostJsonAsync($"{Api}/Set", new { Id = id, Name = "医院甲", Remark = "r2" })).GetBoolean());
        var got = await host.Client.GetJsonAsync($"{Api}/Get?Id={id}");
        Assert.Equal("r2", got.GetProperty("remark").GetString());

        var page = await host.Client.GetJsonAsync($"{Api}/page?PageIndex=1&PageSize=100");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), t => t.GetProperty("id").GetInt64() == id);

        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/Delete?Id={id}")).GetBoolean());
        // Delete is soft: Get still returns the row, now with isDeleted true.
        Assert.True((await host.Client.GetJsonAsync($"{Api}/Get?Id={id}")).GetProperty("isDeleted").GetBoolean());
    }

    [Fact]
    public async Task Http_refuses_a_duplicate_name_and_an_unknown_delete()
    {
        await host.Client.PostJsonAsync($"{Api}/Set", new { Name = "医院乙" });
        var id = (await FindByNameAsync("医院乙")).GetProperty("id").GetInt64();
        await host.Client.PostJsonAsync($"{Api}/Set", new { Name = "医院丙" });

        // renaming another tenant to an existing name
        var error = await host.Client.PostJsonAsync($"{Api}/Set", new { Id = id, Name = "医院丙" }, 400);
        Assert.Equal("租户名已存在", error.GetProperty("message").GetString());

        // Id 1 is expected not to exist, so the call must answer 400.
        error = await host.Client.DeleteJsonAsync($"{Api}/Delete?Id=1", 400);
        Assert.Equal("数据不存在", error.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Cap_set_sync_and_delete()
    {
        await host.PublishAsync("Rendanix.DataSync.Tenant:Set", new { Name = "医院丁" });
        // Published messages are handled later, so this polls until the name lookup yields an
        // object.
        await TestExtensions.WaitForAsync(() => FindByNameAsync("医院丁"), t => t.ValueKind == JsonValueKind.Object);

        await host.PublishAsync("Rendanix.DataSync.Tenant:Sync", new
        {
            Id = 7001, TableName = "Tenant", ResultEventId = HostFixture.Results, Data = new { Name = "医院戊" },
        });
        // The Sync carries ResultEventId, so the outcome is published back and collected by
        // DownstreamSubscriber, matched here by message Id 7001.
        var result = await TestExtensions.WaitForAsync(
            () => Task.FromResult(DownstreamSubscriber.Results.FirstOrDefault(r => r.GetProperty("Id").GetInt64() == 7001)),
            r => r.ValueKind == JsonValueKind.Object);
        var tenant = await FindByNameAsync("医院戊");
        Assert.Equal(1, result.GetProperty("SyncStatus").GetInt32());
        Assert.Equal(tenant.GetProperty("id").GetInt64(), result.GetProperty("BusinessId").GetInt64());

        // A second Sync with the same message Id, the created BusinessId and IsDeleted true
        // soft-deletes that tenant.
        await host.PublishAsync("Rendanix.DataSync.Tenant:Sync", new { Id = 7001, BusinessId = tenant.GetProperty("id").GetInt64(), IsDeleted = true });
        await TestExtensions.WaitForAsync(() => FindByNameAsync("医院戊"), t => t.GetProperty("isDeleted").GetBoolean());

        var other = await FindByNameAsync("医院丁");
        await host.PublishAsync("Rendanix.DataSync.Tenant:Delete", new { Id = other.GetProperty("id").GetInt64() });
        await TestExtensions.WaitForAsync(() => FindByNameAsync("医院丁"), t => t.GetProperty("isDeleted").GetBoolean());
    }
}
