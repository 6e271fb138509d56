using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>
/// Operations, surgery stages, inspections, childbirths, blood bags, doctor's orders and frequencies:
/// each service's own Set/push/answer paths, its linked ids, setters, delete and queries.
/// Records meant to be re-pushed by SyncUnfinished get the oldest LatestTime of their table and are answered
/// (synced) before their test ends, so they never stand in the batch of another test.
/// </summary>
[Collection("host")]
public class ClinicalTests(HostFixture host)
{
    /// <summary>
    /// Versions and ids are read through "/api/data"; entity routes hang below it as
    /// {entity}/{action}.
    /// </summary>
    private const string Api = "/api/data";
    /// <summary>
    /// LatestTime base for records that SyncUnfinished must re-push. Body(…, Old.AddDays(k)) and
    /// Old.AddYears(1) keep them older than the DateTime.Now records of every other test.
    /// </summary>
    private static readonly DateTime Old = new(2000, 1, 1);

    /// <summary>The linked-id fields that each service translates into business ids before a push.</summary>
    private static readonly Dictionary<string, string[]> Links = new()
    {
        ["PatientOperation"] = ["BeHospitalizedId", "OperateUserId", "OrgId"],
        ["PatientSurgeryStage"] = ["BeHospitalizedId", "OrgId"],
        ["PatientInspection"] = ["AuditDoctorId", "BeHospitalizedId", "OperateDoctorId", "OperateOrgId", "OrgId", "SendDoctorId", "SendOrgId"],
        ["PatientChildbirth"] = ["BeHospitalizedId", "OrgId"],
        ["PatientBloodBagInfo"] = ["AdviceId", "BeHospitalizedId", "OrgId"],
        ["DoctorAdvice"] = ["BeginExecuteId", "BeHospitalizedId", "EnterDoctorId", "OrgId", "StopDoctorId"],
        ["FrequencyInfo"] = [],
        ["FrequencyTime"] = ["FrequencyId", "OrgId"],
    };

    /// <summary>
    /// Every field not named here (OperateUserId, AuditDoctorId, EnterDoctorId, …) links to a
    /// UserInfo record. A new non-user link field in Links needs its own case.
    /// </summary>
    private static string LinkOf(string field) => field switch
    {
        "BeHospitalizedId" => "PatientBeHospitalized",
        "OrgId" or "OperateOrgId" or "SendOrgId" => "Organization",
        "AdviceId" => "DoctorAdvice",
        "FrequencyId" => "FrequencyInfo",
        _ => "UserInfo",
    };

    public static IEnumerable<object[]> Entities => Links.Keys.Select(e => new object[] { e });
    /// <summary>
    /// FrequencyInfo has no links and is left out, since the waiting test makes one record per link
    /// field.
    /// </summary>
    public static IEnumerable<object[]> LinkedEntities => Links.Where(l => l.Value.Length > 0).Select(l => new object[] { l.Key });

    /// <summary>
    /// Random answer ids from 1,000,000 up to 8,999,999 (the upper bound is exclusive). Tests
    /// compare pushes against the value they drew.
    /// </summary>
    private static long NewBusinessId() => Random.Shared.NextInt64(1_000_000, 9_000_000);

    /// <summary>
    /// One shape serves all eight entities. Remark "r" is what the push and query tests assert.
    /// </summary>
    private static JsonObject Body(string provider, string outId, DateTime latest) => new()
    {
        ["ProviderName"] = provider, ["OutId"] = outId, ["LatestTime"] = latest,
        ["Remark"] = "r", ["Name"] = outId, ["FrequencyCode"] = outId,
    };

    private async Task<JsonElement> RowAsync(string table, long id)
    {
        await using var connection = new NpgsqlConnection(host.Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DataSync"));
        await connection.OpenAsync();
        // Table names are quoted PascalCase identifiers. row_to_json keeps the column names, so
        // rows are read as "BusinessId", while HTTP answers are camelCase.
        await using var command = new NpgsqlCommand($"SELECT row_to_json(t)::text FROM \"{table}\" t WHERE \"Id\" = @id", connection);
        command.Parameters.AddWithValue("id", id);
        // The ! cast assumes the row exists: a missing id gives a null scalar and the
        // deserialisation throws.
        return JsonSerializer.Deserialize<JsonElement>((string)(await command.ExecuteScalarAsync())!);
    }

    /// <summary>The table id recorded in the sync items for this record (0 when none).</summary>
    private async Task<long> IdAsync(string entity, string provider, string outId)
        => (await host.Client.GetJsonAsync($"{Api}/SyncItems/Id?TableName={entity}&ProviderName={provider}&OutId={outId}")).GetInt64();

    /// <summary>HTTP Set; the id of the record, read from its sync item.</summary>
    private async Task<long> SetAsync(string entity, JsonObject body)
    {
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", body)).GetBoolean());
        return await IdAsync(entity, body["ProviderName"]!.GetValue<string>(), body["OutId"]!.GetValue<string>());
    }

    /// <summary>A linked record (organisation, staff, stay, doctor's order, frequency); synced with this business id unless 0.</summary>
    private async Task<long> LinkAsync(string entity, long businessId)
    {
        // A fresh Guid OutId makes each call a record of its own, never an update of an earlier
        // link.
        var id = await SetAsync(entity, Body("clinical-link", Guid.NewGuid().ToString("N"), DateTime.Now));
        // Business id 0 leaves the link unsynced, which the waiting test needs.
        if (businessId > 0) await AnswerLinkAsync(entity, id, businessId);
        return id;
    }

    /// <summary>
    /// Over HTTP the call returns after the answer is stored, so unlike AnswerAsync nothing is
    /// polled.
    /// </summary>
    private async Task AnswerLinkAsync(string entity, long id, long businessId)
        => Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/SetSyncResult", new { Id = id, BusinessId = businessId, SyncStatus = 1 })).GetBoolean());

    /// <summary>The downstream's answer over CAP: synced with this business id.</summary>
    private async Task AnswerAsync(string entity, long id, long businessId)
    {
        await host.PublishAsync($"Rendanix.DataSync.{entity}:SetSyncResult", new { Id = id, BusinessId = businessId, SyncStatus = 1 });
        // CAP delivery is asynchronous: poll the row until the answered business id shows.
        await TestExtensions.WaitForAsync(() => RowAsync(entity, id), r => r.GetProperty("BusinessId").GetInt64() == businessId);
    }

    private static JsonElement[] Pushed(string entity, long id) => DownstreamSubscriber.Pushed
        .Where(p => p.GetProperty("TableName").GetString() == entity && p.GetProperty("Id").GetInt64() == id).ToArray();

    /// <summary>
    /// The pushes of a record once at least <paramref name="count"/> arrived and everything published before has
    /// reached the downstream (a marker sent last arrived: the downstream's one consumer reads in order).
    /// </summary>
    private async Task<JsonElement[]> PushesAsync(string entity, long id, int count)
    {
        // The marker goes through the same downstream queue, so once it arrived every earlier push
        // has too. With count 0 the wait below returns at once, which lets callers assert that
        // nothing was pushed.
        var marker = Random.Shared.NextInt64();
        await host.PublishAsync(HostFixture.Downstream, new { TableName = "marker", Id = marker });
        await TestExtensions.WaitForAsync(() => Task.FromResult(Pushed("marker", marker)), p => p.Length == 1);
        return await TestExtensions.WaitForAsync(() => Task.FromResult(Pushed(entity, id)), p => p.Length >= count);
    }

    [Theory, MemberData(nameof(Entities))]
    public async Task Set_stores_by_provider_and_out_id_pushes_with_business_ids_takes_the_answer_and_resyncs(string entity)
    {
        // A provider per entity keeps OutId "a" unique for each theory case.
        var provider = $"main-{entity}";
        var body = Body(provider, "a", Old.AddYears(1));
        var businessIds = new Dictionary<string, long>();
        foreach (var field in Links[entity])
            body[field] = await LinkAsync(LinkOf(field), businessIds[field] = NewBusinessId());

        // through CAP: stored, recorded as a sync item, pushed with the linked records' business ids
        await host.PublishAsync($"Rendanix.DataSync.{entity}:Set", body);
        var id = await TestExtensions.WaitForAsync(() => IdAsync(entity, provider, "a"), i => i > 0);
        var push = Assert.Single(await PushesAsync(entity, id, 1));
        Assert.Equal($"Rendanix.DataSync.{entity}:SetSyncResult", push.GetProperty("ResultEventId").GetString());
        Assert.Equal("r", push.GetProperty("Data").GetProperty("Remark").GetString());
        foreach (var (field, businessId) in businessIds)
            Assert.Equal(businessId, push.GetProperty("Data").GetProperty(field).GetInt64());

        // over HTTP: the same data is not pushed again; changed data updates the same record and is pushed
        Assert.Equal(id, await SetAsync(entity, body));
        // Assert.Single after the marker proves the unchanged Set added no push, not merely that
        // none arrived yet.
        Assert.Single(await PushesAsync(entity, id, 1));
        body["Remark"] = "r2";
        Assert.Equal(id, await SetAsync(entity, body));
        Assert.Equal("r2", (await RowAsync(entity, id)).GetProperty("Remark").GetString());
        // Exactly two: the changed Set pushed once more.
        Assert.Equal(2, (await PushesAsync(entity, id, 2)).Length);

        // SyncUnfinished pushes it again while unsynced; the answer stores status and business id; then no more pushes
        await host.PublishAsync($"Rendanix.DataSync.{entity}:SyncUnfinished", (DateTime?)DateTime.Now);
        // Third push: still unsynced, so SyncUnfinished sends it again.
        await PushesAsync(entity, id, 3);
        var answer = NewBusinessId();
        await AnswerAsync(entity, id, answer);
        Assert.Equal(1, (await RowAsync(entity, id)).GetProperty("SyncStatus").GetInt32());
        Assert.Equal(answer, (await host.Client.GetJsonAsync($"{Api}/SyncItems/businessId?TableName={entity}&TableId={id}")).GetInt64());
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/SyncUnfinished", new { })).GetBoolean());
        // Still three after the HTTP SyncUnfinished: an answered record is not pushed again.
        Assert.Equal(3, (await PushesAsync(entity, id, 3)).Length);

        // another provider's record with the same OutId is a record of its own
        var other = await SetAsync(entity, Body($"other-{entity}", "a", DateTime.Now));
        Assert.NotEqual(id, other);
        Assert.Equal(provider, (await RowAsync(entity, id)).GetProperty("ProviderName").GetString());
    }

    [Theory, MemberData(nameof(LinkedEntities))]
    public async Task Push_waits_for_each_linked_business_id_and_SyncUnfinished_sends_it_once_set(string entity)
    {
        var provider = $"wait-{entity}";
        // One record per link field, with only that field set, so each push waits on exactly one
        // business id. OutId is the field name and LatestTime grows by a day per k.
        for (var k = 0; k < Links[entity].Length; k++)
        {
            var field = Links[entity][k];
            var link = await LinkAsync(LinkOf(field), 0);
            var body = Body(provider, field, Old.AddDays(k));
            body[field] = link;
            var id = await SetAsync(entity, body);
            Assert.True(id > 0);
            // Empty after the marker means the record was held back while its link had no business
            // id.
            Assert.Empty(await PushesAsync(entity, id, 0));

            var businessId = NewBusinessId();
            await AnswerLinkAsync(LinkOf(field), link, businessId);
            await host.PublishAsync($"Rendanix.DataSync.{entity}:SyncUnfinished", (DateTime?)DateTime.Now);
            var push = Assert.Single(await PushesAsync(entity, id, 1));
            Assert.Equal(businessId, push.GetProperty("Data").GetProperty(field).GetInt64());
            // Answered before the next round so it does not stay unsynced and join another test's
            // SyncUnfinished batch.
            await AnswerAsync(entity, id, NewBusinessId());
        }
    }

    [Theory]
    [InlineData("PatientSurgeryStage", "NarcosisType", 4, 5)]
    [InlineData("PatientInspection", "ReportFileType", 4, 9)]
    [InlineData("PatientBloodBagInfo", "BloodKind", 5, null)]
    [InlineData("PatientBloodBagInfo", "BloodType", 4, null)]
    [InlineData("PatientBloodBagInfo", "BloodWay", 1, null)]
    [InlineData("DoctorAdvice", "AdvicePeriodType", 1, 5)]
    [InlineData("FrequencyInfo", "FreqIntervalUnit", 4, 9)]
    [InlineData("PatientOperation", "SyncStatus", 2, 7)]
    [InlineData("PatientSurgeryStage", "SyncStatus", 2, 7)]
    [InlineData("PatientInspection", "SyncStatus", 2, 7)]
    [InlineData("PatientChildbirth", "SyncStatus", 2, 7)]
    [InlineData("PatientBloodBagInfo", "SyncStatus", 2, 7)]
    [InlineData("DoctorAdvice", "SyncStatus", 2, 7)]
    [InlineData("FrequencyInfo", "SyncStatus", 2, 7)]
    [InlineData("FrequencyTime", "SyncStatus", 2, 7)]
    public async Task Setter_changes_its_field_and_refuses_an_undefined_value(string entity, string field, int value, int? undefined)
    {
        var id = await SetAsync(entity, Body($"set-{entity}-{field}", "s", DateTime.Now));
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set{field}", new JsonObject { ["Id"] = id, [field] = value })).GetBoolean());
        Assert.Equal(value, (await RowAsync(entity, id)).GetProperty(field).GetInt32());

        // the blood-bag setters check no value (null): only the change is theirs
        if (undefined is null) return;
        // The third argument is the expected status (400). The row must still hold the earlier
        // value.
        await host.Client.PostJsonAsync($"{Api}/{entity}/Set{field}", new JsonObject { ["Id"] = id, [field] = undefined }, 400);
        Assert.Equal(value, (await RowAsync(entity, id)).GetProperty(field).GetInt32());
    }

    [Theory, MemberData(nameof(Entities))]
    public async Task Queries_answer_the_stored_record_and_delete_is_soft(string entity)
    {
        var id = await SetAsync(entity, Body($"query-{entity}", "q", DateTime.Now));
        if (entity is not ("PatientSurgeryStage" or "FrequencyInfo"))
        {
            var got = await host.Client.GetJsonAsync($"{Api}/{entity}/Get?Id={id}");
            // HTTP answers are camelCase, unlike rows from RowAsync.
            Assert.Equal("q", got.GetProperty("outId").GetString());
            Assert.Equal("r", got.GetProperty("remark").GetString());
            // PageSize 1000 assumes the new record falls within the first thousand.
            var page = await host.Client.GetJsonAsync($"{Api}/{entity}/page?PageIndex=1&PageSize=1000");
            Assert.Contains(page.GetProperty("items").EnumerateArray(), r => r.GetProperty("id").GetInt64() == id);
            var list = await host.Client.GetJsonAsync($"{Api}/{entity}/GetList");
            Assert.Contains(list.EnumerateArray(), r => r.GetProperty("id").GetInt64() == id);
        }

        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id={id}")).GetBoolean());
        Assert.True((await RowAsync(entity, id)).GetProperty("IsDeleted").GetBoolean());
        // Relies on no record of this table having Id 1.
        await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id=1", 400);
    }
}
