/*
 * Drives the cost-side sync services end to end over HTTP and the CAP bus, and records what
 * reaches the downstream topics. CostDownstream queues every message on three topics along with
 * its topic, and Pushes reads either that queue or DownstreamSubscriber's. Each test creates
 * linked records with SetAsync, resolves them with AnswerAsync, and then runs SyncJobsAsync,
 * SettersAsync and DeletedAsync in that order. The order matters because an answer stops later
 * pushes and a delete marks the row. Business ids are always the table id plus 8, so assertions
 * can predict them without storing them.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using DotNetCore.CAP;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>
/// The reimbursement and user-center services on the events the shipped appsettings.json names: records their pushes.
/// </summary>
public class CostDownstream : ICapSubscribe
{
    public const string Order = "Rendanix.Reimbursement.CostApplyOrder:Sync";
    public const string Detail = "Rendanix.Reimbursement.CostApplyOrderDetail:Sync";
    public const string Patient = "Rendanix.UserCenter.Patient:Sync";
    /// <summary>
    /// Static and never cleared, so it holds messages from every test. Each lookup therefore
    /// filters by topic, table name and id instead of counting the whole queue. It is a concurrent
    /// queue because CAP handlers enqueue from their own threads while tests read it.
    /// </summary>
    public static readonly ConcurrentQueue<(string Topic, JsonElement Message)> Pushed = new();

    /// <summary>
    /// Each handler tags the message with its own topic constant, which Pushes later uses to tell
    /// order, detail and patient pushes apart.
    /// </summary>
    [CapSubscribe(Order, Group = "TestDownstream")]
    public void OnOrder(JsonElement message) => Pushed.Enqueue((Order, message));

    [CapSubscribe(Detail, Group = "TestDownstream")]
    public void OnDetail(JsonElement message) => Pushed.Enqueue((Detail, message));

    [CapSubscribe(Patient, Group = "TestDownstream")]
    public void OnPatient(JsonElement message) => Pushed.Enqueue((Patient, message));
}

/// <summary>
/// Cost details, independent costs, final statements and the insurance directory: each service's own Set / push /
/// answer / SyncUnfinished / setters / delete paths, and the downstream mappings of the shipped SyncSettings.
/// </summary>
[Collection("host")]
public class CostTests(HostFixture host)
{
    private const string Api = "/api/data";
    /// <summary>
    /// Every Set body carries this provider, and IdOfAsync looks sync items up by it together with
    /// the OutId.
    /// </summary>
    private const string Provider = "HIS8";
    private const string ValidIdCard = "11010519491231002X";
    /// <summary>
    /// Differs from ValidIdCard only in its last character. The tests expect it to be rejected, so
    /// the birth date comes from a fallback instead.
    /// </summary>
    private const string WrongCheckDigit = "110105194912310021";

    [Fact]
    public async Task Cost_detail_waits_for_its_statement_answers_over_cap_setters_list_and_delete()
    {
        // Patient and organisation are answered first, so their business ids are known.
        // AnswerAsync returns the id it was given, which lets the calls nest.
        var patient = await AnswerAsync("PatientInfo", await SetAsync("PatientInfo", "cd-patient"));
        var org = await AnswerAsync("Organization", await SetAsync("Organization", "cd-org"));
        // Left unanswered on purpose, so the detail below has to wait for this statement's
        // business id.
        var statement = await SetAsync("FinalStatementInfo", "cd-statement", new { PatientId = patient, OrgId = org });
        // without a final statement (nursing use): marked done at once, never pushed
        var alone = await SetAsync("PatientCostsDetail", "cd-alone", new { PatientId = patient });
        // Field matches names case-insensitively because ReadAsync returns camelCase Get JSON for
        // cost details but raw column names for other tables.
        Assert.Equal(1, Field(await ReadAsync("PatientCostsDetail", alone), "SyncStatus").GetInt32());

        // waits while the statement's business id is unknown; then CostOrderId is that business id
        var id = await SyncJobsAsync("PatientCostsDetail", CostDownstream.Detail, "cd-1",
            new { FinalStatementId = statement, PatientId = patient, OrgId = org, CostName = "床位费" },
            () => AnswerAsync("FinalStatementInfo", statement),
            data => Assert.Equal(BusinessId(statement), data.GetProperty("CostOrderId").GetInt64()));
        Assert.Empty(Pushes(CostDownstream.Detail, "PatientCostsDetail", alone));
        // Each setter is first sent 77, which must be refused with this message, and then the
        // listed value, which must be stored.
        await SettersAsync("PatientCostsDetail", id, "状态值异常", ("MedicareType", 2), ("CostsRootIn", 1), ("SyncStatus", 2));

        var page = await host.Client.GetJsonAsync($"{Api}/PatientCostsDetail/page?PageIndex=1&PageSize=100");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), x => x.GetProperty("id").GetInt64() == id);
        var list = await host.Client.GetJsonAsync($"{Api}/PatientCostsDetail/GetList");
        Assert.Contains(list.EnumerateArray(), x => x.GetProperty("id").GetInt64() == id && x.GetProperty("costName").GetString() == "床位费");
        await DeletedAsync("PatientCostsDetail", id, "对象不存在");
    }

    [Fact]
    public async Task Independent_cost_pushes_its_patients_business_id_setters_and_delete()
    {
        var patient = await SetAsync("PatientInfo", "ci-patient");
        // PatientId is sent as the table id. The push is expected to carry BusinessId(patient),
        // the table id plus 8, and only after the patient is answered.
        var id = await SyncJobsAsync("PatientCostsIndependent", HostFixture.Downstream, "ci-1", new { PatientId = patient, CostName = "挂号费", HospitalName = "市第一人民医院", UnitPrice = 12.34m },
            () => AnswerAsync("PatientInfo", patient),
            data => Assert.Equal((BusinessId(patient), "市第一人民医院", 12.34m),
                (data.GetProperty("PatientId").GetInt64(), data.GetProperty("HospitalName").GetString(), data.GetProperty("UnitPrice").GetDecimal())));
        await SettersAsync("PatientCostsIndependent", id, "参数错误", ("MedicareType", 1), ("PaymentMethod", 4), ("SyncStatus", 2));
        await DeletedAsync("PatientCostsIndependent", id, "数据不存在");
    }

    [Fact]
    public async Task Final_statement_pushes_the_applicant_from_its_id_number_setters_and_delete()
    {
        // the patient pushes a SetPatientRequest named after it
        var patient = await SetAsync("PatientInfo", "fs-patient", new { PatientName = "赵六", CardType = 1, BirthDate = new DateTime(1980, 5, 6) });
        // Pushes are polled because they arrive asynchronously over CAP. Only the first push of
        // this patient is inspected.
        var pushed = await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(CostDownstream.Patient, "PatientInfo", patient)), p => p.Length > 0);
        Assert.Equal("赵六", pushed[0].GetProperty("Data").GetProperty("Name").GetString());

        // waits for the patient's, then the organisation's business id (SyncUnfinished over HTTP in between pushes nothing);
        // the applicant's birth date is read from the id number, its card type from the linked patient
        var org = await SetAsync("Organization", "fs-org");
        var id = await SyncJobsAsync("FinalStatementInfo", CostDownstream.Order, "fs-1", new { PatientId = patient, OrgId = org, IdCardNum = ValidIdCard },
            async () =>
            {
                await AnswerAsync("PatientInfo", patient);
                Assert.True((await host.Client.PostJsonAsync($"{Api}/FinalStatementInfo/SyncUnfinished", new { })).GetBoolean());
                await AnswerAsync("Organization", org);
            },
            data => AssertUser(data, ValidIdCard, new DateTime(1949, 12, 31), 1));
        // 99 is accepted here as a defined CostsRootIn value, while 77 is refused.
        await SettersAsync("FinalStatementInfo", id, "参数错误", ("CostsRootIn", 99), ("SyncStatus", 2));
        await DeletedAsync("FinalStatementInfo", id, "数据不存在");

        // an invalid number (wrong check digit) gives the linked patient's birth date, or without a patient the minimum date
        var linked = await SetAsync("FinalStatementInfo", "fs-3", new { PatientId = patient, IdCardNum = WrongCheckDigit });
        pushed = await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(CostDownstream.Order, "FinalStatementInfo", linked)), p => p.Length > 0);
        // With a linked patient, the birth date and card type come from the patient stored above
        // (1980-05-06, card type 1).
        AssertUser(pushed[0].GetProperty("Data"), WrongCheckDigit, new DateTime(1980, 5, 6), 1);
        var invalid = await SetAsync("FinalStatementInfo", "fs-2", new { IdCardNum = WrongCheckDigit });
        pushed = await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(CostDownstream.Order, "FinalStatementInfo", invalid)), p => p.Length > 0);
        // Without a patient, the expected fallbacks are card type 99 and the fixed date
        // 1753-01-01.
        AssertUser(pushed[0].GetProperty("Data"), WrongCheckDigit, new DateTime(1753, 1, 1), 99);
    }

    [Fact]
    public async Task Insurance_directory_sync_setter_and_delete()
    {
        // A null resolve means nothing is linked. The HTTP Set pushes at once and SyncUnfinished
        // pushes again, so SyncJobsAsync expects two pushes.
        var id = await SyncJobsAsync("HealthInsuranceDirectory", HostFixture.Downstream, "hi-1", new { ItemName = "阿莫西林" }, null,
            data => Assert.Equal("阿莫西林", data.GetProperty("ItemName").GetString()));
        await SettersAsync("HealthInsuranceDirectory", id, "参数错误", ("SyncStatus", 2));
        await DeletedAsync("HealthInsuranceDirectory", id, "数据不存在");
    }

    private static void AssertUser(JsonElement data, string idCard, DateTime birthDate, int cardType)
    {
        var user = data.GetProperty("User");
        Assert.Equal(cardType, user.GetProperty("CardType").GetInt32());
        Assert.Equal(idCard, user.GetProperty("IdCardNum").GetString());
        Assert.Equal(birthDate, user.GetProperty("BirthDate").GetDateTime());
    }

    /// <summary>
    /// Set over HTTP records the sync item (not pushed while <paramref name="resolve"/> is pending); once the linked
    /// records are answered, SyncUnfinished over CAP pushes it (<paramref name="check"/> on the pushed data); a changed
    /// Set over CAP updates the same row and pushes again; the answer on SetSyncResult over CAP stores status and business id.
    /// </summary>
    private async Task<long> SyncJobsAsync(string entity, string topic, string outId, object fields, Func<Task>? resolve, Action<JsonElement> check)
    {
        // Remark "v1" here and "v2" below make the two Sets differ, which forces the second push.
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", Body(outId, fields, "v1"))).GetBoolean());
        var id = await IdOfAsync(entity, outId);
        Assert.True(id > 0);
        if (resolve != null) await resolve();
        // The expected push count before the update. With resolve, the HTTP Set waits and only
        // SyncUnfinished pushes, giving 1. Without resolve, both push, giving 2.
        var pushed = resolve == null ? 2 : 1;
        // A null payload is published as the SyncUnfinished argument.
        await host.PublishAsync<DateTime?>($"Rendanix.DataSync.{entity}:SyncUnfinished", null);
        var pushes = await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(topic, entity, id)), p => p.Length >= pushed);
        // Only the latest push is checked, since it reflects the linked ids after resolve.
        check(pushes[^1].GetProperty("Data"));

        await host.PublishAsync($"Rendanix.DataSync.{entity}:Set", Body(outId, fields, "v2"));
        await TestExtensions.WaitForAsync(() => ReadAsync(entity, id), row => Field(row, "Remark").GetString() == "v2");
        // The changed remark must produce exactly one more push, pushed + 1 in total.
        await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(topic, entity, id)), p => p.Length >= pushed + 1);
        // The same id for the same provider and OutId shows the CAP Set updated the row instead of
        // inserting a new one.
        Assert.Equal(id, await IdOfAsync(entity, outId));

        await AnswerAsync(entity, id);
        var answered = await ReadAsync(entity, id);
        Assert.Equal(1, Field(answered, "SyncStatus").GetInt32());
        Assert.Equal(BusinessId(id), Field(answered, "BusinessId").GetInt64());
        // After the answer, no further push may appear. The count must stay at pushed + 1.
        Assert.Equal(pushed + 1, Pushes(topic, entity, id).Length);
        return id;
    }

    /// <summary>Each setter refuses an undefined value, then stores a defined one.</summary>
    private async Task SettersAsync(string entity, long id, string refusal, params (string Field, int Value)[] setters)
    {
        foreach (var (field, value) in setters)
        {
            var url = $"{Api}/{entity}/Set{field}";
            // 77 is used as the undefined value for every setter. The call expects status 400 and
            // returns the error body.
            var error = await host.Client.PostJsonAsync(url, new Dictionary<string, object> { ["Id"] = id, [field] = 77 }, 400);
            Assert.Equal(refusal, error.GetProperty("message").GetString());
            Assert.True((await host.Client.PostJsonAsync(url, new Dictionary<string, object> { ["Id"] = id, [field] = value })).GetBoolean());
            Assert.Equal(value, Field(await ReadAsync(entity, id), field).GetInt32());
        }
    }

    /// <summary>Delete refuses an unknown id and soft-deletes a known one.</summary>
    private async Task DeletedAsync(string entity, long id, string unknown)
    {
        // Id 1 is expected to match no record, so Delete must refuse it with the given message
        // before the real delete.
        var error = await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id=1", 400);
        Assert.Equal(unknown, error.GetProperty("message").GetString());
        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id={id}")).GetBoolean());
        Assert.True(Field(await ReadAsync(entity, id), "IsDeleted").GetBoolean());
    }

    private async Task<long> SetAsync(string entity, string outId, object? fields = null)
    {
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", Body(outId, fields, ""))).GetBoolean());
        return await IdOfAsync(entity, outId);
    }

    /// <summary>The downstream answers on SetSyncResult; waits until the sync item holds the business id.</summary>
    private async Task<long> AnswerAsync(string entity, long id)
    {
        // BusinessId(id) is sent, so the answered business id is predictable from the table id
        // alone.
        await host.PublishAsync($"Rendanix.DataSync.{entity}:SetSyncResult", new { Id = id, BusinessId = BusinessId(id), SyncStatus = 1 });
        // The wait polls the sync item rather than the row, so the call returns only once the
        // answer has been stored there.
        await TestExtensions.WaitForAsync(
            () => host.Client.GetJsonAsync($"{Api}/SyncItems/businessId?TableName={entity}&TableId={id}"),
            b => b.GetInt64() == BusinessId(id));
        return id;
    }

    /// <summary>
    /// Deterministic mapping, for example table id 1000 gives business id 1008, shared by
    /// AnswerAsync and every assertion on pushed or stored business ids.
    /// </summary>
    private static long BusinessId(long id) => id + 8;

    private async Task<long> IdOfAsync(string entity, string outId)
        => (await host.Client.GetJsonAsync($"{Api}/SyncItems/Id?TableName={entity}&ProviderName={Provider}&OutId={outId}")).GetInt64();

    /// <summary>
    /// The shared downstream topic reads DownstreamSubscriber's queue. Any other topic reads
    /// CostDownstream's queue narrowed to that topic. Both are then filtered by table name and id.
    /// </summary>
    private static JsonElement[] Pushes(string topic, string entity, long id)
        => (topic == HostFixture.Downstream ? DownstreamSubscriber.Pushed : CostDownstream.Pushed.Where(p => p.Topic == topic).Select(p => p.Message))
            .Where(p => p.GetProperty("TableName").GetString() == entity && p.GetProperty("Id").GetInt64() == id).ToArray();

    private static Dictionary<string, object?> Body(string outId, object? fields, string remark)
    {
        // Copies the anonymous object's public properties by reflection. A null fields object
        // yields an empty dictionary. The three keys set next overwrite any property of the same
        // name.
        var body = fields?.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(fields)) ?? [];
        body["ProviderName"] = Provider;
        body["OutId"] = outId;
        body["Remark"] = remark;
        return body;
    }

    /// <summary>The stored record: HTTP Get for cost details, else the row itself (the other services have no Get).</summary>
    private async Task<JsonElement> ReadAsync(string entity, long id)
    {
        // Cost details are read through their Get endpoint, and every other entity straight from
        // its table as JSON.
        if (entity == "PatientCostsDetail") return await host.Client.GetJsonAsync($"{Api}/{entity}/Get?Id={id}");
        var configuration = host.Factory.Services.GetRequiredService<IConfiguration>();
        await using var connection = new NpgsqlConnection(configuration.GetConnectionString("DataSync"));
        await connection.OpenAsync();
        await using var command = new NpgsqlCommand($"SELECT row_to_json(t)::text FROM \"{entity}\" t WHERE \"Id\" = {id}", connection);
        return JsonSerializer.Deserialize<JsonElement>((string)(await command.ExecuteScalarAsync())!);
    }

    private static JsonElement Field(JsonElement row, string name)
        => row.EnumerateObject().First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value;
}
