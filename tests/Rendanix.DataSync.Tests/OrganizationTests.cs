/*
 * Drives the sync entities over HTTP and CAP and checks what ends up in the database tables, in
 * the sync items and at the downstream subscriber. Rows are read straight from PostgreSQL by
 * ProviderName, so SetAsync can return the stored id even though Set answers only a boolean.
 * AnswerAsync plays the downstream: it publishes SetSyncResult and waits until the business id is
 * on both the row and its sync item. PushesAsync sends a marker on the downstream topic and waits
 * for it, so that by the time the marker arrives earlier pushes have been delivered and an empty
 * result really means nothing was pushed.
 */
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Rendanix.DataSync.Options;
using Rendanix.DataSync.Request;
using Rendanix.DataSync.Service;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>
/// Organisations, wards, beds, staff and their relations, and the push-to-downstream loop.
/// Every record here has its own ProviderName, by which its row is read from the database.
/// </summary>
[Collection("host")]
public class OrganizationTests(HostFixture host)
{
    /// <summary>
    /// One timestamp for the whole class, used as the default LatestTime. A later Set that should
    /// change only LatestTime uses Now.AddHours(1).
    /// </summary>
    private static readonly DateTime Now = DateTime.Now;

    private async Task<JsonElement[]> RowsAsync(string table, string provider)
    {
        await using var connection = new NpgsqlConnection(host.Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DataSync"));
        await connection.OpenAsync();
        // json_agg turns the matching rows into one JSON array keyed by column name, and coalesce
        // makes it an empty array when no row matches. Properties therefore keep the column casing
        // (Id, BusinessId), unlike the camelCase HTTP answers.
        await using var command = new NpgsqlCommand($"SELECT coalesce(json_agg(t), '[]')::text FROM \"{table}\" t WHERE \"ProviderName\" = @p", connection);
        command.Parameters.AddWithValue("p", provider);
        return JsonSerializer.Deserialize<JsonElement[]>((string)(await command.ExecuteScalarAsync())!)!;
    }

    /// <summary>
    /// Fails unless exactly one row has this provider, which is why each caller gives every record
    /// its own ProviderName.
    /// </summary>
    private async Task<JsonElement> RowAsync(string table, string provider) => Assert.Single(await RowsAsync(table, provider));

    /// <summary>HTTP Set with this ProviderName (and LatestTime now unless given); the id of the one row stored.</summary>
    private async Task<long> SetAsync(string entity, string provider, object body)
    {
        // The body becomes a JsonObject so ProviderName can be forced, and LatestTime is filled
        // only when the caller gave none or null.
        var json = JsonSerializer.SerializeToNode(body)!.AsObject();
        json["ProviderName"] = provider;
        json["LatestTime"] ??= Now;
        Assert.True((await host.Client.PostJsonAsync($"/api/data/{entity}/Set", json)).GetBoolean());
        // The id is read back by provider, so a repeated Set that updates the same row answers the
        // same id.
        return (await RowAsync(entity, provider)).GetProperty("Id").GetInt64();
    }

    /// <summary>The downstream's answer on SetSyncResult: synced with this business id, on the record and its sync item.</summary>
    private async Task AnswerAsync(string entity, string provider, long id, long businessId)
    {
        // Published rather than posted, so the handler runs in the background; both the row and
        // the sync item are polled until they carry the business id.
        await host.PublishAsync($"Rendanix.DataSync.{entity}:SetSyncResult", new { Id = id, BusinessId = businessId, SyncStatus = 1 });
        await TestExtensions.WaitForAsync(() => RowAsync(entity, provider), r => r.GetProperty("BusinessId").GetInt64() == businessId);
        await TestExtensions.WaitForAsync(() => SyncItemAsync(entity, id), i => i.GetProperty("businessId").GetInt64() == businessId);
    }

    /// <summary>
    /// Reads the subscriber's queue as it is now, without waiting; callers run PushesAsync first
    /// when they need all earlier pushes to have arrived.
    /// </summary>
    private static JsonElement[] Pushed(string entity, long id) => DownstreamSubscriber.Pushed
        .Where(p => p.GetProperty("TableName").GetString() == entity && p.GetProperty("Id").GetInt64() == id).ToArray();

    /// <summary>
    /// The pushes of a record, once at least <paramref name="count"/> arrived and everything published before
    /// has reached the downstream (a marker sent last arrived: one consumer reads the event in order).
    /// </summary>
    private async Task<JsonElement[]> PushesAsync(string entity, long id, int count)
    {
        // A random id keeps this marker apart from the markers of earlier calls.
        var marker = Random.Shared.NextInt64();
        await host.PublishAsync(HostFixture.Downstream, new { TableName = "marker", Id = marker });
        await TestExtensions.WaitForAsync(() => Task.FromResult(Pushed("marker", marker)), p => p.Length == 1);
        // Waits for at least count pushes of the record. With count 0 it returns right after the
        // marker, with whatever had arrived by then.
        return await TestExtensions.WaitForAsync(() => Task.FromResult(Pushed(entity, id)), p => p.Length >= count);
    }

    /// <summary>
    /// Single requires exactly one sync item per table and record id; repeated Sets of the same
    /// record update that item.
    /// </summary>
    private async Task<JsonElement> SyncItemAsync(string entity, long id)
        => (await host.Client.GetJsonAsync("/api/data/SyncItems/GetList")).EnumerateArray()
            .Single(i => i.GetProperty("tableName").GetString() == entity && i.GetProperty("tableId").GetInt64() == id);

    [Fact]
    public async Task Ward_and_bed_are_pushed_with_business_ids_wait_for_their_links_and_resync_oldest_first()
    {
        var orgId = await SetAsync("Organization", "loop-org", new { OutId = "o", Name = "内科" });
        await AnswerAsync("Organization", "loop-org", orgId, 9100);

        // a ward through CAP: stored, recorded with its MD5, pushed with its organisation's business id
        await host.PublishAsync("Rendanix.DataSync.WardInfo:Set", new { ProviderName = "loop-ward", OutId = "w", OrgId = orgId, WardName = "一病区", LatestTime = Now });
        var wardId = (await TestExtensions.WaitForAsync(() => RowsAsync("WardInfo", "loop-ward"), r => r.Length == 1))[0].GetProperty("Id").GetInt64();
        var push = Assert.Single(await PushesAsync("WardInfo", wardId, 1));
        // BusinessId is 0 because the ward has none yet. Data.OrgId, by contrast, is already the
        // organisation's business id 9100, not its local id.
        Assert.Equal(0, push.GetProperty("BusinessId").GetInt64());
        Assert.Equal("Rendanix.DataSync.WardInfo:SetSyncResult", push.GetProperty("ResultEventId").GetString());
        Assert.Equal((9100L, "一病区"), (push.GetProperty("Data").GetProperty("OrgId").GetInt64(), push.GetProperty("Data").GetProperty("WardName").GetString()));
        var md5 = (await SyncItemAsync("WardInfo", wardId)).GetProperty("dataMD5").GetString();
        // The sync item holds the MD5 of the ward's data as 32 lowercase hex digits; a later
        // change is detected by comparing against it.
        Assert.Matches("^[0-9a-f]{32}$", md5);

        // four old beds: bed 1 waits for its ward's business id, the others are pushed; bed 0 gets synced
        var beds = new long[4];
        for (var i = 0; i < 4; i++)
            beds[i] = await SetAsync("BedInfo", $"loop-bed{i}", new { OutId = "b", OrgId = orgId, WardId = i == 1 ? wardId : 0, BedName = $"{i}床", LatestTime = new DateTime(1900, 1, 1 + i) });
        await AnswerAsync("BedInfo", "loop-bed0", beds[0], 9300);
        // Count 0 with the marker flush checks that bed 1 was not pushed.
        Assert.Empty(await PushesAsync("BedInfo", beds[1], 0));

        // the downstream answers the ward: sync status and business id on the record and on its sync item
        await AnswerAsync("WardInfo", "loop-ward", wardId, 9200);
        Assert.Equal(1, (await RowAsync("WardInfo", "loop-ward")).GetProperty("SyncStatus").GetInt32());
        Assert.Equal(9200, (await SyncItemAsync("WardInfo", wardId)).GetProperty("businessId").GetInt64());

        // SyncUnfinished: the unsynced beds oldest first, BatchSize (2) of them: bed 1, now with its ward, and bed 2
        await host.Client.PostJsonAsync("/api/data/BedInfo/SyncUnfinished?dateTime=1900-12-31", new { });
        var bed = Assert.Single(await PushesAsync("BedInfo", beds[1], 1)).GetProperty("Data");
        // Bed 1 now carries the organisation's 9100 and the ward's 9200 as business ids.
        Assert.Equal((9100L, 9200L, "1床"), (bed.GetProperty("OrgId").GetInt64(), bed.GetProperty("WardId").GetInt64(), bed.GetProperty("BedName").GetString()));
        Assert.False(bed.TryGetProperty("SyncStatus", out _)); // converted to the configured SetBedInfoRequest
        // Pushes per bed: bed 0 once (synced before the batch), bed 1 once (this batch), bed 2
        // twice (on Set and in this batch), and bed 3 once (left out by BatchSize 2).
        Assert.Equal(new[] { 1, 1, 2, 1 }, beds.Select(b => Pushed("BedInfo", b).Length));

        // the same ward again (a later LatestTime only) is found by ProviderName+OutId and not pushed;
        // a change updates that row and is pushed again
        await SetAsync("WardInfo", "loop-ward", new { OutId = "w", OrgId = orgId, WardName = "一病区", LatestTime = Now.AddHours(1) });
        // Still a single push for the ward, since only LatestTime changed.
        Assert.Single(await PushesAsync("WardInfo", wardId, 1));
        // No Id is given; the row is found by ProviderName and OutId, so the id stays the same.
        Assert.Equal(wardId, await SetAsync("WardInfo", "loop-ward", new { OutId = "w", OrgId = orgId, WardName = "一病区东" }));
        push = (await PushesAsync("WardInfo", wardId, 2))[1];
        Assert.Equal("一病区东", (await RowAsync("WardInfo", "loop-ward")).GetProperty("WardName").GetString());
        var item = await SyncItemAsync("WardInfo", wardId);
        // The MD5 follows the changed data, so it differs from the first one.
        Assert.NotEqual(md5, item.GetProperty("dataMD5").GetString());
    }

    [Fact]
    public async Task Organization_waits_for_its_parent_business_id()
    {
        var parentId = await SetAsync("Organization", "org-parent", new { OutId = "p", Name = "外科" });
        var childId = await SetAsync("Organization", "org-child", new { OutId = "c", Name = "普外科", ParentId = parentId });
        // The child names its parent, which has no business id yet, so only the parent is pushed.
        Assert.Single(await PushesAsync("Organization", parentId, 1));
        Assert.Empty(Pushed("Organization", childId));

        await AnswerAsync("Organization", "org-parent", parentId, 9400);
        // Setting the child again after the parent's answer pushes it with the parent's business
        // id in ParentId.
        await SetAsync("Organization", "org-child", new { OutId = "c", Name = "普通外科", ParentId = parentId });
        var data = Assert.Single(await PushesAsync("Organization", childId, 1)).GetProperty("Data");
        Assert.Equal((9400L, "普通外科"), (data.GetProperty("ParentId").GetInt64(), data.GetProperty("Name").GetString()));
    }

    [Theory]
    [InlineData("OrgUserRelation")]
    [InlineData("OrgLeaderInfo")]
    public async Task Relation_is_pushed_once_its_organisation_and_user_have_business_ids(string entity)
    {
        var orgId = await SetAsync("Organization", $"{entity}-org", new { OutId = "o", Name = "儿科" });
        await AnswerAsync("Organization", $"{entity}-org", orgId, 9500);
        var userId = await SetAsync("UserInfo", $"{entity}-user", new { OutId = "u", RealName = "张三" });
        Assert.Equal("张三", Assert.Single(await PushesAsync("UserInfo", userId, 1)).GetProperty("Data").GetProperty("RealName").GetString());

        var id = await SetAsync(entity, $"{entity}-rel", new { OrgId = orgId, UserId = userId, Remark = "r1" });
        // The relation waits while the user has no business id, even though its organisation
        // already has one.
        Assert.Empty(await PushesAsync(entity, id, 0));
        await AnswerAsync("UserInfo", $"{entity}-user", userId, 9600);
        // Given Id, the same row is updated, and the push now carries the new remark.
        Assert.Equal(id, await SetAsync(entity, $"{entity}-rel", new { Id = id, OrgId = orgId, UserId = userId, Remark = "r2" }));
        var data = Assert.Single(await PushesAsync(entity, id, 1)).GetProperty("Data");
        Assert.Equal((9500L, 9600L, "r2"), (data.GetProperty("OrgId").GetInt64(), data.GetProperty("UserId").GetInt64(), data.GetProperty("Remark").GetString()));
        await AnswerAsync(entity, $"{entity}-rel", id, 9700);
        Assert.Equal(9700, (await SyncItemAsync(entity, id)).GetProperty("businessId").GetInt64());

        // one without an organisation is marked synced, not pushed
        var loneId = await SetAsync(entity, $"{entity}-lone", new { UserId = userId });
        // SyncStatus 1 is written directly, since there is no organisation to wait for.
        Assert.Equal(1, (await RowAsync(entity, $"{entity}-lone")).GetProperty("SyncStatus").GetInt32());
        Assert.Empty(await PushesAsync(entity, loneId, 0));
    }

    [Fact]
    public async Task Entity_without_sync_settings_is_stored_and_recorded_but_not_pushed()
    {
        // the host configures every entity: the service is built here as the host builds it, with no SyncSettings
        using var scope = host.Factory.Services.CreateScope();
        // Options.Create with an empty SyncSettingsOptions gives the service no entry to push to;
        // its other dependencies come from the host's scope.
        var service = ActivatorUtilities.CreateInstance<UserInfoService>(scope.ServiceProvider, Microsoft.Extensions.Options.Options.Create(new SyncSettingsOptions()));
        Assert.True(await service.SetAsync(new SetUserInfoRequest { ProviderName = "unconfigured", OutId = "u", RealName = "李四", LatestTime = Now }));
        var id = (await RowAsync("UserInfo", "unconfigured")).GetProperty("Id").GetInt64();
        Assert.Matches("^[0-9a-f]{32}$", (await SyncItemAsync("UserInfo", id)).GetProperty("dataMD5").GetString());
        // The sync item is still written, as the MD5 check above shows, but nothing reaches the
        // downstream.
        Assert.Empty(await PushesAsync("UserInfo", id, 0));
    }

    [Theory]
    [InlineData("BedInfo", "SetBedStatus", "BedStatus", 1, "参数错误")]
    [InlineData("UserInfo", "SetGender", "Gender", 1, "参数错误")]
    [InlineData("UserInfo", "SetCardType", "CardType", 1, "参数错误")]
    [InlineData("UserInfo", "SetCultureLevel", "CultureLevel", 1, "参数错误")]
    [InlineData("UserInfo", "SetPoliticalStatus", "PoliticalStatus", 1, "参数错误")]
    [InlineData("UserInfo", "SetWorkStatus", "WorkStatus", 1, "参数错误")]
    [InlineData("UserInfo", "SetUserType", "UserType", 1, "参数错误")]
    [InlineData("OrgLeaderInfo", "SetUserType", "UserType", 1, "枚举值无效")]
    [InlineData("Organization", "SetSyncStatus", "SyncStatus", 2, "枚举值无效")]
    [InlineData("WardInfo", "SetSyncStatus", "SyncStatus", 2, "参数错误")]
    [InlineData("BedInfo", "SetSyncStatus", "SyncStatus", 2, "参数错误")]
    [InlineData("UserInfo", "SetSyncStatus", "SyncStatus", 2, "参数错误")]
    [InlineData("OrgUserRelation", "SetSyncStatus", "SyncStatus", 2, "同步状态无效")]
    [InlineData("OrgLeaderInfo", "SetSyncStatus", "SyncStatus", 2, "枚举值无效")]
    public async Task Enum_setter_changes_only_its_field_and_refuses_an_undefined_value(string entity, string action, string field, int value, string error)
    {
        var provider = $"{entity}-{action}";
        // Only OutId is set, so the other columns keep their defaults and the whole row can be
        // compared afterwards.
        await SetAsync(entity, provider, new { OutId = "s" });
        var expected = JsonNode.Parse((await RowAsync(entity, provider)).GetRawText())!;
        var body = new JsonObject { ["Id"] = expected["Id"]!.GetValue<long>(), [field] = value };
        Assert.True((await host.Client.PostJsonAsync($"/api/data/{entity}/{action}", body)).GetBoolean());
        // The test expects 50 to be undefined for every listed enum. Each setter answers 400, and
        // the message differs by entity as the data rows give.
        body[field] = 50;
        Assert.Equal(error, (await host.Client.PostJsonAsync($"/api/data/{entity}/{action}", body, 400)).GetProperty("message").GetString());
        expected[field] = value;
        // The stored row must equal the row read before the changes, except for the one field, so
        // a setter that also touched another column would fail here.
        Assert.True(JsonNode.DeepEquals(expected, JsonNode.Parse((await RowAsync(entity, provider)).GetRawText())));
    }

    [Theory]
    [InlineData("Organization", true)]
    [InlineData("WardInfo", true)]
    [InlineData("OrgUserRelation", true)]
    [InlineData("OrgLeaderInfo", true)]
    [InlineData("BedInfo", false)]
    [InlineData("UserInfo", false)]
    public async Task Page_list_get_answer_the_stored_data_and_delete_soft_deletes(string entity, bool hasQueries)
    {
        var api = $"/api/data/{entity}";
        var id = await SetAsync(entity, $"{entity}-delete", new { OutId = "d", Remark = $"{entity}备注" });
        bool Stored(JsonElement r) => r.GetProperty("id").GetInt64() == id && r.GetProperty("remark").GetString() == $"{entity}备注";
        // BedInfo and UserInfo are called with false, so for them only the delete half runs.
        if (hasQueries)
        {
            Assert.True(Stored(await host.Client.GetJsonAsync($"{api}/Get?Id={id}")));
            Assert.Contains((await host.Client.GetJsonAsync($"{api}/GetList")).EnumerateArray(), Stored);
            Assert.Contains((await host.Client.GetJsonAsync($"{api}/page?PageIndex=1&PageSize=1000")).GetProperty("items").EnumerateArray(), Stored);
        }
        Assert.True((await host.Client.DeleteJsonAsync($"{api}/Delete?Id={id}")).GetBoolean());
        // The deleted row is still in the table, read directly, with IsDeleted true.
        Assert.True((await RowAsync(entity, $"{entity}-delete")).GetProperty("IsDeleted").GetBoolean());
    }
}
