/*
 * Drives each patient-side sync service end to end over HTTP and over CAP events, then reads back
 * what was stored and what the downstream received. SyncJobsAsync is the shared core: it saves a
 * record, optionally answers its linked record first, triggers SyncUnfinished, and checks the
 * pushed business ids and the stored sync result. AnswerAsync simulates the downstream by
 * publishing a result and polling the sync item until it holds the business id. Pushes are
 * collected in static lists shared across tests, so every check filters by table name and local
 * id. Each record is keyed by provider and out id, and its local id is looked up through the
 * SyncItems API.
 */
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>
/// Patients, hospital stays, transfers, outside services, checkouts and their details: each service's own
/// Set / push / answer / SyncUnfinished / setters / page-list-get / delete paths.
/// </summary>
[Collection("host")]
public class PatientTests(HostFixture host)
{
    /// <summary>
    /// Every HTTP route in this class is built as Api/{entity}/{action}.
    /// </summary>
    private const string Api = "/api/data";
    /// <summary>
    /// Every record here uses this provider name, so provider plus out id is the key IdOfAsync
    /// resolves to a local id.
    /// </summary>
    private const string Provider = "HIS6";
    /// <summary>
    /// A fixed date that fills the admission, clinic, transfer and checkout date fields, so records
    /// that need a date are not marked done early.
    /// </summary>
    private static readonly DateTime Day = new(2024, 5, 1);

    [Fact]
    public async Task Patient_info_sync_setters_and_delete()
    {
        // pushed on Set (no linked ids), pushed again by SyncUnfinished while unanswered
        var id = await SyncJobsAsync("PatientInfo", "pi-1", new { PatientName = "张三" }, null, []);
        // Last, SyncStatus is overwritten to 2, so the record no longer reads as synced before it
        // is deleted.
        await SettersAsync("PatientInfo", id, ("Gender", 2), ("CardType", 6), ("SyncStatus", 2));
        // DeleteAsync returns the record read back after deletion, so a soft delete shows up as
        // IsDeleted true.
        Assert.True(Field(await DeleteAsync("PatientInfo", id), "IsDeleted").GetBoolean());
    }

    [Fact]
    public async Task Hospital_stay_sync_done_without_patient_or_dates_setters_and_delete()
    {
        // The tag prefixes the out ids, so each test gets its own organisation, bed and staff
        // records even with a shared database.
        var (org, bed, staff) = await CommonAsync("hs");
        var patient = await SetAsync("PatientInfo", "hs-patient");
        // no patient, or no admission and discharge dates: marked done, never pushed
        var noPatient = await SetAsync("PatientBeHospitalized", "hs-np", new { InHospatilDate = Day, OrgId = org });
        // The patient is only saved locally and is never answered, so it has no business id; this
        // stay is still marked done because it has no dates.
        var noDates = await SetAsync("PatientBeHospitalized", "hs-nd", new { PatientId = patient });
        foreach (var done in new[] { noPatient, noDates })
            Assert.Equal(1, Field(await ReadAsync("PatientBeHospitalized", done), "SyncStatus").GetInt32());

        // The patient is answered inside resolve, after Set and before SyncUnfinished, so by push
        // time every linked id has a business id to map to.
        var id = await SyncJobsAsync("PatientBeHospitalized", "hs-1", new
        {
            PatientId = patient, InHospatilDate = Day, OrgId = org, InOrgId = org, OutOrgId = org, BedId = bed,
            DutyDoctorId = staff, DutyNurseId = staff, InUserId = staff, OutUserId = staff,
        }, () => AnswerAsync("PatientInfo", patient),
            [("PatientId", patient), ("OrgId", org), ("InOrgId", org), ("OutOrgId", org), ("BedId", bed),
             ("DutyDoctorId", staff), ("DutyNurseId", staff), ("InUserId", staff), ("OutUserId", staff)]);
        // Even after SyncUnfinished ran inside SyncJobsAsync, neither done record was pushed.
        Assert.Empty(Pushes("PatientBeHospitalized", noPatient));
        Assert.Empty(Pushes("PatientBeHospitalized", noDates));
        // NurseLevel 4, PathosisStatus 2 and PatientType 1 must be defined values, because each
        // setter first refuses 77.
        await SettersAsync("PatientBeHospitalized", id, ("NurseLevel", 4), ("PathosisStatus", 2), ("PatientType", 1), ("SyncStatus", 2));
        await ListedAsync("PatientBeHospitalized", id);
        Assert.True(Field(await DeleteAsync("PatientBeHospitalized", id), "IsDeleted").GetBoolean());
    }

    [Fact]
    public async Task Transfer_sync_over_cap_setters_and_delete()
    {
        // The bed is not needed for a transfer, so it is discarded.
        var (org, _, staff) = await CommonAsync("tr");
        var stay = await SetAsync("PatientBeHospitalized", "tr-stay"); // its business id comes later
        var id = await SyncJobsAsync("PatientTransferOrg", "tr-1",
            new { BeHospitalizedId = stay, FromOrgId = org, ToOrgId = org, OperateUserId = staff, FromTime = Day },
            () => AnswerAsync("PatientBeHospitalized", stay),
            [("BeHospitalizedId", stay), ("FromOrgId", org), ("ToOrgId", org), ("OperateUserId", staff)]);
        // Only the status setter is exercised for transfers.
        await SettersAsync("PatientTransferOrg", id, ("SyncStatus", 2));
        await ListedAsync("PatientTransferOrg", id);
        // the entity has no IsDeleted column: the service deletes the row
        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/PatientTransferOrg/Delete?Id={id}")).GetBoolean());
        // After a hard delete, Get answers 204 with no body instead of a row flagged deleted.
        await host.Client.GetJsonAsync($"{Api}/PatientTransferOrg/Get?Id={id}", 204);
    }

    [Fact]
    public async Task Outside_service_sync_done_without_clinic_time_setters_and_delete()
    {
        // The bed is not needed for an outside service, so it is discarded.
        var (org, _, staff) = await CommonAsync("os");
        var patient = await SetAsync("PatientInfo", "os-patient");
        // With no ClinicTime the service marks the record done, with SyncStatus 1, on Set.
        var noClinic = await SetAsync("PatientOutService", "os-nc", new { PatientId = patient });
        Assert.Equal(1, Field(await ReadAsync("PatientOutService", noClinic), "SyncStatus").GetInt32());

        var id = await SyncJobsAsync("PatientOutService", "os-1",
            new { PatientId = patient, ClinicTime = Day, OrgId = org, DutyDoctorId = staff },
            () => AnswerAsync("PatientInfo", patient), [("PatientId", patient), ("OrgId", org), ("DutyDoctorId", staff)]);
        // The record marked done on Set was never pushed.
        Assert.Empty(Pushes("PatientOutService", noClinic));
        await SettersAsync("PatientOutService", id, ("PatientType", 2), ("SyncStatus", 2));
        await ListedAsync("PatientOutService", id);
        Assert.True(Field(await DeleteAsync("PatientOutService", id), "IsDeleted").GetBoolean());
    }

    [Fact]
    public async Task Checkout_sync_over_cap_setters_and_delete()
    {
        // The bed is not needed for a checkout, so it is discarded.
        var (org, _, staff) = await CommonAsync("co");
        var stay = await SetAsync("PatientBeHospitalized", "co-stay");
        var id = await SyncJobsAsync("PatientCheckout", "co-1", new
        {
            BeHospitalizedId = stay, OrgId = org, SendOrgId = org, OperateOrgId = org,
            AuditDoctorId = staff, OperateDoctorId = staff, SendDoctorId = staff, CheckoutDate = Day,
        }, () => AnswerAsync("PatientBeHospitalized", stay),
            [("BeHospitalizedId", stay), ("OrgId", org), ("SendOrgId", org), ("OperateOrgId", org),
             ("AuditDoctorId", staff), ("OperateDoctorId", staff), ("SendDoctorId", staff)]);
        // ReportFileType 3 must be a defined value, or the setter refuses it like 77.
        await SettersAsync("PatientCheckout", id, ("ReportFileType", 3), ("SyncStatus", 2));
        await ListedAsync("PatientCheckout", id);
        Assert.True(Field(await DeleteAsync("PatientCheckout", id), "IsDeleted").GetBoolean());
    }

    [Fact]
    public async Task Checkout_detail_sync_over_cap_setters_and_delete()
    {
        var checkout = await SetAsync("PatientCheckout", "cd-checkout"); // pushed, answered later
        var id = await SyncJobsAsync("PatientCheckoutDetail", "cd-1", new { CheckoutId = checkout, Name = "血红蛋白" },
            () => AnswerAsync("PatientCheckout", checkout), [("CheckoutId", checkout)]);
        // HighLowFlag skips the undefined-value check in SettersAsync, so only storing 1 is
        // verified.
        await SettersAsync("PatientCheckoutDetail", id, ("HighLowFlag", 1), ("SyncStatus", 2));
        await ListedAsync("PatientCheckoutDetail", id);
        Assert.True(Field(await DeleteAsync("PatientCheckoutDetail", id), "IsDeleted").GetBoolean());
    }

    /// <summary>
    /// Set over HTTP (not pushed while <paramref name="resolve"/> is pending), the linked record answered, then
    /// SyncUnfinished over CAP pushes it with the linked ids as business ids; an unchanged Set is not pushed, a
    /// changed Set over CAP updates and pushes; the answer on SetSyncResult stores status and business id.
    /// </summary>
    private async Task<long> SyncJobsAsync(string entity, string outId, object fields, Func<Task<long>>? resolve, (string Field, long Id)[] linked)
    {
        // The first HTTP Set has Remark v1, so a later v2 counts as a change in content.
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", Body(outId, fields, "v1"))).GetBoolean());
        // The local id comes from the sync item written by Set, not from the Set response.
        var id = await IdOfAsync(entity, outId);
        if (resolve != null) await resolve();
        // Expected push count: with no resolve, Set pushes at once and SyncUnfinished pushes
        // again, so 2. With resolve, Set holds the push while the link is unanswered, so only
        // SyncUnfinished pushes, giving 1.
        var pushed = resolve == null ? 2 : 1;
        // The DateTime? payload is null.
        await host.PublishAsync<DateTime?>($"Rendanix.DataSync.{entity}:SyncUnfinished", null);
        // The last push carries the payload whose linked ids must have been turned into business
        // ids.
        var data = (await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(entity, id)), p => p.Length >= pushed))[^1].GetProperty("Data");
        // Each linked local id must appear as its business id, for example local 40 becomes 47.
        foreach (var (field, linkedId) in linked) Assert.Equal(BusinessId(linkedId), data.GetProperty(field).GetInt64());

        // A Set identical to the stored one must add no push, which the exact count on the next
        // wait relies on.
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", Body(outId, fields, "v1"))).GetBoolean());
        // The CAP Set with Remark v2 changes the content, so it adds exactly one push.
        await host.PublishAsync($"Rendanix.DataSync.{entity}:Set", Body(outId, fields, "v2"));
        await TestExtensions.WaitForAsync(() => Task.FromResult(Pushes(entity, id)), p => p.Length == pushed + 1);
        // The out id still resolves to the same local id, so the CAP Set updated the row instead
        // of adding one.
        Assert.Equal(id, await IdOfAsync(entity, outId));

        await AnswerAsync(entity, id);
        var row = await ReadAsync(entity, id);
        Assert.Equal("v2", Field(row, "Remark").GetString());
        Assert.Equal(1, Field(row, "SyncStatus").GetInt32());
        // AnswerAsync stores id + 7 as the business id, and the record itself now carries it.
        Assert.Equal(BusinessId(id), Field(row, "BusinessId").GetInt64());
        return id;
    }

    /// <summary>Each setter refuses an undefined value (where it checks one), then stores a defined one.</summary>
    private async Task SettersAsync(string entity, long id, params (string Field, int Value)[] setters)
    {
        foreach (var (field, value) in setters)
        {
            var url = $"{Api}/{entity}/Set{field}";
            // 77 is used as an undefined value, and every setter except HighLowFlag must answer
            // 400 for it.
            if (field != "HighLowFlag") // SetHighLowFlag checks no value
                await host.Client.PostJsonAsync(url, new Dictionary<string, object> { ["Id"] = id, [field] = 77 }, 400);
            Assert.True((await host.Client.PostJsonAsync(url, new Dictionary<string, object> { ["Id"] = id, [field] = value })).GetBoolean());
            // The read-back is matched case-insensitively by Field, so it works for both HTTP JSON
            // and raw rows.
            Assert.Equal(value, Field(await ReadAsync(entity, id), field).GetInt32());
        }
    }

    private async Task ListedAsync(string entity, long id)
    {
        // One page of size 100 is assumed to include the record.
        var page = await host.Client.GetJsonAsync($"{Api}/{entity}/page?PageIndex=1&PageSize=100");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), x => x.GetProperty("id").GetInt64() == id);
        var list = await host.Client.GetJsonAsync($"{Api}/{entity}/GetList");
        Assert.Contains(list.EnumerateArray(), x => x.GetProperty("id").GetInt64() == id);
    }

    private async Task<JsonElement> DeleteAsync(string entity, long id)
    {
        // Id 1 is expected not to exist, so Delete must answer 400 before the real delete runs.
        await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id=1", 400);
        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/{entity}/Delete?Id={id}")).GetBoolean());
        return await ReadAsync(entity, id);
    }

    /// <summary>Organisation, bed and staff member from their own services, answered by the downstream.</summary>
    private async Task<(long Org, long Bed, long Staff)> CommonAsync(string tag)
        => (await AnswerAsync("Organization", await SetAsync("Organization", tag + "-org")),
            await AnswerAsync("BedInfo", await SetAsync("BedInfo", tag + "-bed")),
            await AnswerAsync("UserInfo", await SetAsync("UserInfo", tag + "-staff")));

    /// <summary>
    /// A Set with only the key fields and an empty remark; the record stays unanswered until
    /// AnswerAsync is called.
    /// </summary>
    private async Task<long> SetAsync(string entity, string outId, object? fields = null)
    {
        Assert.True((await host.Client.PostJsonAsync($"{Api}/{entity}/Set", Body(outId, fields, ""))).GetBoolean());
        return await IdOfAsync(entity, outId);
    }

    /// <summary>The downstream answers on SetSyncResult; waits until the sync item holds the business id.</summary>
    private async Task<long> AnswerAsync(string entity, long id)
    {
        // SyncStatus 1 is the answered state that SyncJobsAsync later reads from the row.
        await host.PublishAsync($"Rendanix.DataSync.{entity}:SetSyncResult", new { Id = id, BusinessId = BusinessId(id), SyncStatus = 1 });
        // The wait ends only when the sync item holds the business id, so later steps see the
        // answer stored.
        await TestExtensions.WaitForAsync(
            () => host.Client.GetJsonAsync($"{Api}/SyncItems/businessId?TableName={entity}&TableId={id}"),
            b => b.GetInt64() == BusinessId(id));
        return id;
    }

    /// <summary>
    /// A fixed offset keeps business ids distinct from local ids in every assertion; local 100 maps
    /// to 107.
    /// </summary>
    private static long BusinessId(long id) => id + 7;

    /// <summary>
    /// The lookup is by table name, provider and out id, and returns the local table id.
    /// </summary>
    private async Task<long> IdOfAsync(string entity, string outId)
        => (await host.Client.GetJsonAsync($"{Api}/SyncItems/Id?TableName={entity}&ProviderName={Provider}&OutId={outId}")).GetInt64();

    /// <summary>Pushes of a record: on the test event, or (PatientInfo) on the shipped user-center event.</summary>
    private static JsonElement[] Pushes(string entity, long id) => DownstreamSubscriber.Pushed.Concat(CostDownstream.Pushed.Select(p => p.Message))
        .Where(p => p.GetProperty("TableName").GetString() == entity && p.GetProperty("Id").GetInt64() == id).ToArray();

    /// <summary>
    /// The anonymous object's properties are copied by reflection; null fields give an empty
    /// dictionary. The three key fields are then added or overwritten.
    /// </summary>
    private static Dictionary<string, object?> Body(string outId, object? fields, string remark)
    {
        var body = fields?.GetType().GetProperties().ToDictionary(p => p.Name, p => p.GetValue(fields)) ?? [];
        body["ProviderName"] = Provider;
        body["OutId"] = outId;
        body["Remark"] = remark;
        return body;
    }

    /// <summary>The stored record: HTTP Get, or the row itself for PatientInfo, which has no Get.</summary>
    private async Task<JsonElement> ReadAsync(string entity, long id)
    {
        // Other entities are read through their Get endpoint, which returns camelCase JSON.
        if (entity != "PatientInfo") return await host.Client.GetJsonAsync($"{Api}/{entity}/Get?Id={id}");
        var configuration = host.Factory.Services.GetRequiredService<IConfiguration>();
        await using var connection = new NpgsqlConnection(configuration.GetConnectionString("DataSync"));
        await connection.OpenAsync();
        // row_to_json returns the row with its stored column names as one JSON text, read through
        // ExecuteScalar.
        await using var command = new NpgsqlCommand($"SELECT row_to_json(t)::text FROM \"PatientInfo\" t WHERE \"Id\" = {id}", connection);
        return JsonSerializer.Deserialize<JsonElement>((string)(await command.ExecuteScalarAsync())!);
    }

    /// <summary>
    /// Names are compared case-insensitively, because HTTP returns camelCase and the raw row
    /// returns PascalCase. First throws when the field is absent.
    /// </summary>
    private static JsonElement Field(JsonElement row, string name)
        => row.EnumerateObject().First(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase)).Value;
}
