/*
 * Exercises the fetch-task and fetch-trigger endpoints and CAP topics of the shared host, plus
 * plug-in loading and the reimbursement filter. Helpers create a tenant, a platform and their
 * binding over HTTP, then find tasks and triggers again by adapter type or by binding and task id,
 * because the Set calls answer no new id. HTTP calls are checked as soon as they return. CAP
 * publishes are handled in the background, so each publish is followed by polling with
 * WaitForAsync until the stored state or a downstream answer appears. The tests share one host and
 * database and use distinct names, adapter types and message ids to keep their rows apart.
 */
using System.Collections.Concurrent;
using System.Text.Json;
using Furion.DependencyInjection;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Rendanix.DataAccess.SqlSugar;
using Rendanix.DataSync.Filters;
using Rendanix.DataSync.Service;
using SqlSugar;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>The plug-in adapter the FetchChildren handler resolves (this assembly is named in AdapterAssemblies).</summary>
public class RecordingAdapter : IFetchChildrenAdapter, ITransient
{
    /// <summary>
    /// Keyed by the id passed to ExecuteAsync. It is static because the host resolves its own
    /// transient instance, so this shared map is the only way the test can reach the adapter that
    /// ran and read the properties the handler set on it.
    /// </summary>
    public static readonly ConcurrentDictionary<long, RecordingAdapter> Calls = new();
    /// <summary>
    /// Filled by the handler from the FetchChildren message before ExecuteAsync runs; the test
    /// compares them with the published values.
    /// </summary>
    public long TenantId { get; set; }
    public string? BaseUri { get; set; }
    public string? ProviderName { get; set; }
    public string? AppKey { get; set; }
    public string? AppSecret { get; set; }

    /// <summary>Succeeds for a positive id, fails for a negative one.</summary>
    public Task<bool> ExecuteAsync(long id, CancellationToken cancellationToken = default)
    {
        // The call is recorded before the answer is computed, so a call that fails with a negative
        // id still shows up in Calls.
        Calls[id] = this;
        // Zero also counts as failure, since only ids above zero answer true.
        return Task.FromResult(id > 0);
    }
}

/// <summary>
/// Marks the type that OnlyReimbTargetFilter checks. The last filter assertion shows that a payload
/// whose DataType lacks the mark passes untouched.
/// </summary>
[OnlyReimbTarget]
public class ReimbPersonnel
{
    public string? IdCardNum { get; set; }
}

/// <summary>A table the plug-in declares: created at start and served by the repository.</summary>
[SugarTable("PluginRecord")]
public class PluginRecord
{
    /// <summary>
    /// The insert test reads the record back by record.Id, so the repository has to fill this key
    /// during InsertAsync.
    /// </summary>
    [SugarColumn(IsPrimaryKey = true)]
    public long Id { get; set; }
    public string? Name { get; set; }
}

/// <summary>
/// Joins the shared "host" collection, so xUnit runs these tests one at a time against the single
/// host and database, together with the other classes in that collection.
/// </summary>
[Collection("host")]
public class FetchTaskTests(HostFixture host)
{
    private const string Api = "/api/dataTask/FetchTask";
    private const string Triggers = "/api/dataTask/FetchTaskTrigger";

    /// <summary>A tenant, a platform and their binding; answers the tenant id and the binding id.</summary>
    private async Task<(long tenant, long binding)> BindingAsync(string name)
    {
        // Tenant Set answers no id. The tenant is found again by name in the full list, so each
        // caller needs a name no other test uses, or First may pick a different tenant.
        await host.Client.PostJsonAsync("/api/dataTask/Tenant/Set", new { Name = name });
        var tenant = (await host.Client.GetJsonAsync("/api/dataTask/Tenant/GetList")).EnumerateArray()
            .First(t => t.GetProperty("name").GetString() == name).GetProperty("id").GetInt64();
        await host.Client.PostJsonAsync("/api/dataTask/Platform/Set", new { TenantId = tenant, Name = name, ProviderName = name, HostUrl = $"http://{name}.test" });
        // Single holds because the tenant is new and gets exactly one platform here. The binding
        // id is read from tenantPlatformId, not from the platform's own id.
        var platform = (await host.Client.GetJsonAsync($"/api/dataTask/Platform/GetList?TenantId={tenant}")).EnumerateArray().Single();
        return (tenant, platform.GetProperty("tenantPlatformId").GetInt64());
    }

    /// <summary>
    /// Answers a default JsonElement (ValueKind Undefined) when no task has this adapter type. The
    /// CAP tests poll on that until it becomes an Object.
    /// </summary>
    private async Task<JsonElement> TaskAsync(string type, string query = "") =>
        (await host.Client.GetJsonAsync($"{Api}/GetList{query}")).EnumerateArray()
            .FirstOrDefault(t => t.GetProperty("adapterTypeName").GetString() == type);

    private async Task<long> NewTaskAsync(string type)
    {
        // The assembly name is always the same, so the adapter type alone tells tasks apart. A Set
        // without Id updates the task with the same assembly and type, so calling this twice with
        // one type does not add a second row.
        await host.Client.PostJsonAsync($"{Api}/Set", new { AdapterAssemblyName = "Fetch.Plugin", AdapterTypeName = type, Description = type });
        return (await TaskAsync(type)).GetProperty("taskId").GetInt64();
    }

    /// <summary>
    /// Looks up the trigger by its binding and task pair. When none matches it answers the default
    /// element, which the CAP trigger test polls on.
    /// </summary>
    private async Task<JsonElement> TriggerAsync(long binding, long task) =>
        (await host.Client.GetJsonAsync($"{Triggers}/GetList")).EnumerateArray()
            .FirstOrDefault(t => t.GetProperty("tenantPlatformId").GetInt64() == binding && t.GetProperty("taskId").GetInt64() == task);

    [Fact]
    public async Task Http_set_finds_by_adapter_refuses_a_duplicate_lists_by_binding_and_deletes()
    {
        var id = await NewTaskAsync("Fetch.A");
        // no Id: the task with the same assembly and type is updated, not added
        Assert.True((await host.Client.PostJsonAsync($"{Api}/Set", new { AdapterAssemblyName = "Fetch.Plugin", AdapterTypeName = "Fetch.A", Description = "d2" })).GetBoolean());
        Assert.Equal("d2", (await host.Client.GetJsonAsync($"{Api}/Get?Id={id}")).GetProperty("description").GetString());
        var other = await NewTaskAsync("Fetch.B");
        // Pointing task B at A's assembly and type through B's Id would duplicate that pair. The
        // service refuses with 400 and its already-exists message, and B keeps its own type.
        var error = await host.Client.PostJsonAsync($"{Api}/Set", new { Id = other, AdapterAssemblyName = "Fetch.Plugin", AdapterTypeName = "Fetch.A" }, 400);
        Assert.Equal("数据已存在", error.GetProperty("message").GetString());

        var (_, binding) = await BindingAsync("ft-list");
        // The trigger links task A to the binding. That link is what makes A appear in GetList and
        // in page filtered by TenantPlatformId, with the trigger's cron expression merged into the
        // task row.
        await host.Client.PostJsonAsync($"{Triggers}/Set", new { TenantPlatformId = binding, TaskId = id, CronExpression = "0 * * * * *" });
        var list = (await host.Client.GetJsonAsync($"{Api}/GetList?TenantPlatformId={binding}")).EnumerateArray().ToList();
        var row = Assert.Single(list);
        Assert.Equal((id, "0 * * * * *"), (row.GetProperty("taskId").GetInt64(), row.GetProperty("cronExpression").GetString()));
        var page = await host.Client.GetJsonAsync($"{Api}/page?PageIndex=1&PageSize=10&TenantPlatformId={binding}");
        Assert.Equal(id, Assert.Single(page.GetProperty("items").EnumerateArray()).GetProperty("taskId").GetInt64());

        // Delete is soft: Get still answers the row afterwards, now with isDeleted true.
        Assert.True((await host.Client.DeleteJsonAsync($"{Api}/Delete?Id={id}")).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Api}/Get?Id={id}")).GetProperty("isDeleted").GetBoolean());
        // The test expects no task with id 1 to exist, so Delete answers 400 with the not-found
        // message.
        error = await host.Client.DeleteJsonAsync($"{Api}/Delete?Id=1", 400);
        Assert.Equal("数据不存在", error.GetProperty("message").GetString());
    }

    [Fact]
    public async Task Cap_set_sync_and_delete()
    {
        // The CAP Set handler runs in the background. The task is polled until TaskAsync returns
        // an object instead of the default element.
        await host.PublishAsync("Rendanix.DataSync.FetchTask:Set", new { AdapterAssemblyName = "Fetch.Plugin", AdapterTypeName = "Fetch.Cap" });
        var task = await TestExtensions.WaitForAsync(() => TaskAsync("Fetch.Cap"), t => t.ValueKind == JsonValueKind.Object);

        // This Sync has no BusinessId. It creates the task described in Data and sends its answer
        // to ResultEventId. DownstreamSubscriber records that answer, which is matched here by the
        // message Id 7401.
        await host.PublishAsync("Rendanix.DataSync.FetchTask:Sync", new
        {
            Id = 7401, TableName = "FetchTask", ResultEventId = HostFixture.Results,
            Data = new { AdapterAssemblyName = "Fetch.Plugin", AdapterTypeName = "Fetch.Synced" },
        });
        var result = await TestExtensions.WaitForAsync(
            () => Task.FromResult(DownstreamSubscriber.Results.FirstOrDefault(r => r.GetProperty("Id").GetInt64() == 7401)),
            r => r.ValueKind == JsonValueKind.Object);
        var synced = (await TaskAsync("Fetch.Synced")).GetProperty("taskId").GetInt64();
        // The answer carries the id of the newly created task as its BusinessId.
        Assert.Equal(synced, result.GetProperty("BusinessId").GetInt64());

        // A Sync with IsDeleted deletes the task named by BusinessId. No reply is read for this
        // one or for the Delete, so both deletions are confirmed by polling Get for isDeleted.
        await host.PublishAsync("Rendanix.DataSync.FetchTask:Sync", new { Id = 7401, BusinessId = synced, IsDeleted = true });
        await host.PublishAsync("Rendanix.DataSync.FetchTask:Delete", new { Id = task.GetProperty("taskId").GetInt64() });
        await TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync($"{Api}/Get?Id={synced}"), t => t.GetProperty("isDeleted").GetBoolean());
        await TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync($"{Api}/Get?Id={task.GetProperty("taskId").GetInt64()}"), t => t.GetProperty("isDeleted").GetBoolean());
    }

    [Fact]
    public async Task Scheduler_task_list_joins_binding_tenant_and_platform_and_drops_what_is_disabled()
    {
        var (tenant, binding) = await BindingAsync("ft-sched");
        var task = await NewTaskAsync("Fetch.Sched");
        // A non-default CronStringFormat (3) and TimeOffset (30) are set so the scheduler row can
        // be checked field by field below.
        await host.Client.PostJsonAsync($"{Triggers}/Set", new { TenantPlatformId = binding, TaskId = task, CronExpression = "0 */5 * * * *", CronStringFormat = 3, TimeOffset = 30 });
        var trigger = (await TriggerAsync(binding, task)).GetProperty("id").GetInt64();
        // a trigger whose task does not exist is no task to run
        await host.Client.PostJsonAsync($"{Triggers}/Set", new { TenantPlatformId = binding, TaskId = 404, CronExpression = "0 * * * * *" });
        // Keeps only this tenant's rows, since other tests add bindings and triggers to the same
        // database.
        async Task<JsonElement[]> RowsAsync() => (await host.Client.GetJsonAsync($"{Api}/tasks")).EnumerateArray()
            .Where(r => r.GetProperty("tenantId").GetInt64() == tenant).ToArray();

        var bound = await host.Client.GetJsonAsync($"/api/dataTask/TenantPlatform/Get?Id={binding}");
        var row = Assert.Single(await RowsAsync());
        Assert.Equal(trigger, row.GetProperty("id").GetInt64());
        // Six fields are joined with "|" in a fixed order. In the scheduler row adapterTypeName is
        // the type and the assembly joined by a comma, unlike the task list, where TaskAsync
        // matches the type alone.
        Assert.Equal("ft-sched|http://ft-sched.test|Fetch.Sched,Fetch.Plugin|0 */5 * * * *|3|30",
            string.Join("|", new[] { "providerName", "hostUrl", "adapterTypeName", "cronExpression", "cronStringFormat", "timeOffset" }.Select(p => row.GetProperty(p).ToString())));
        // While the binding has its own key and secret, the scheduler row carries the binding's
        // pair.
        Assert.Equal((bound.GetProperty("appKey").GetString(), bound.GetProperty("appSecret").GetString()),
            (row.GetProperty("appKey").GetString(), row.GetProperty("appSecret").GetString()));

        // a binding without key and secret falls back to the tenant's
        await using (var db = new NpgsqlConnection(host.Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DataSync")))
        {
            await db.OpenAsync();
            // The binding's key and secret are set to NULL directly in PostgreSQL, so the next
            // read shows the values taken from the tenant.
            await new NpgsqlCommand($"UPDATE \"TenantPlatform\" SET \"AppKey\" = NULL, \"AppSecret\" = NULL WHERE \"Id\" = {binding}", db).ExecuteNonQueryAsync();
        }
        var owner = await host.Client.GetJsonAsync($"/api/dataTask/Tenant/Get?Id={tenant}");
        row = Assert.Single(await RowsAsync());
        Assert.Equal((owner.GetProperty("appKey").GetString(), owner.GetProperty("appSecret").GetString()),
            (row.GetProperty("appKey").GetString(), row.GetProperty("appSecret").GetString()));

        // Status 1 disables the trigger and its row disappears; status 0 brings it back. Disabling
        // the tenant through an update Set with its Id also removes the row.
        await host.Client.PostJsonAsync($"{Triggers}/SetStatus", new { Id = trigger, Status = 1 });
        Assert.Empty(await RowsAsync());
        await host.Client.PostJsonAsync($"{Triggers}/SetStatus", new { Id = trigger, Status = 0 });
        Assert.Single(await RowsAsync());
        await host.Client.PostJsonAsync("/api/dataTask/Tenant/Set", new { Id = tenant, Name = "ft-sched", Disabled = true });
        Assert.Empty(await RowsAsync());
    }

    [Fact]
    public async Task Trigger_http_set_finds_by_binding_and_task_sets_format_status_and_deletes()
    {
        var (_, binding) = await BindingAsync("ft-trig");
        var task = await NewTaskAsync("Fetch.Trig");
        await host.Client.PostJsonAsync($"{Triggers}/Set", new { TenantPlatformId = binding, TaskId = task, CronExpression = "0 * * * * *" });
        var id = (await TriggerAsync(binding, task)).GetProperty("id").GetInt64();
        // A second Set with the same binding and task updates the trigger found by that pair, so
        // id still points at it. The trigger now holds the five-field expression and offset 10.
        await host.Client.PostJsonAsync($"{Triggers}/Set", new { TenantPlatformId = binding, TaskId = task, CronExpression = "*/5 * * * *", CronStringFormat = 0, TimeOffset = 10 });
        // SetCronStringFormat and SetStatus each change one field. The Get below shows both
        // applied alongside the expression from the second Set.
        await host.Client.PostJsonAsync($"{Triggers}/SetCronStringFormat", new { Id = id, CronStringFormat = 1 });
        await host.Client.PostJsonAsync($"{Triggers}/SetStatus", new { Id = id, Status = 1 });
        var got = await host.Client.GetJsonAsync($"{Triggers}/Get?Id={id}");
        // Status 1 is read back as disabled true.
        Assert.Equal(("*/5 * * * *", 1, 10L, true), (got.GetProperty("cronExpression").GetString(), got.GetProperty("cronStringFormat").GetInt32(),
            got.GetProperty("timeOffset").GetInt64(), got.GetProperty("disabled").GetBoolean()));
        // Format 9 is not a defined value, so the service answers 400 with its invalid-enum
        // message and leaves the stored format at 1.
        Assert.Equal("枚举值无效", (await host.Client.PostJsonAsync($"{Triggers}/SetCronStringFormat", new { Id = id, CronStringFormat = 9 }, 400)).GetProperty("message").GetString());

        // PageSize 1000 leaves room for the triggers other tests have added to the same table.
        var page = await host.Client.GetJsonAsync($"{Triggers}/page?PageIndex=1&PageSize=1000");
        Assert.Contains(page.GetProperty("items").EnumerateArray(), t => t.GetProperty("id").GetInt64() == id);
        Assert.True((await host.Client.DeleteJsonAsync($"{Triggers}/Delete?Id={id}")).GetBoolean());
        Assert.True((await host.Client.GetJsonAsync($"{Triggers}/Get?Id={id}")).GetProperty("isDeleted").GetBoolean());
    }

    [Fact]
    public async Task Trigger_cap_set_format_status_sync_and_delete()
    {
        var (_, binding) = await BindingAsync("ft-trigcap");
        var task = await NewTaskAsync("Fetch.TrigCap");
        await host.PublishAsync("Rendanix.DataSync.FetchTaskTrigger:Set", new { TenantPlatformId = binding, TaskId = task, CronExpression = "0 * * * * *" });
        // The CAP Set is handled in the background, so the trigger is polled until the pair lookup
        // finds it.
        var id = (await TestExtensions.WaitForAsync(() => TriggerAsync(binding, task), t => t.ValueKind == JsonValueKind.Object)).GetProperty("id").GetInt64();

        await host.PublishAsync("Rendanix.DataSync.FetchTaskTrigger:SetCronStringFormat", new { Id = id, CronStringFormat = 3 });
        await host.PublishAsync("Rendanix.DataSync.FetchTaskTrigger:SetStatus", new { Id = id, Status = 1 });
        // Both messages were published before this point; one poll waits until both changes are
        // visible.
        await TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync($"{Triggers}/Get?Id={id}"),
            t => t.GetProperty("cronStringFormat").GetInt32() == 3 && t.GetProperty("disabled").GetBoolean());

        // BusinessId names the existing trigger, so this Sync updates it from Data instead of
        // creating a new one. Id 7402 only identifies the answer.
        await host.PublishAsync("Rendanix.DataSync.FetchTaskTrigger:Sync", new
        {
            Id = 7402, BusinessId = id, TableName = "FetchTaskTrigger", ResultEventId = HostFixture.Results,
            Data = new { TenantPlatformId = binding, TaskId = task, CronExpression = "0 0 * * * *", CronStringFormat = 2 },
        });
        // Waits only for the answer to arrive, then reads the updated expression over HTTP.
        await TestExtensions.WaitForAsync(() => Task.FromResult(DownstreamSubscriber.Results.Any(r => r.GetProperty("Id").GetInt64() == 7402)), r => r);
        Assert.Equal("0 0 * * * *", (await host.Client.GetJsonAsync($"{Triggers}/Get?Id={id}")).GetProperty("cronExpression").GetString());

        await host.PublishAsync("Rendanix.DataSync.FetchTaskTrigger:Delete", new { Id = id });
        await TestExtensions.WaitForAsync(() => host.Client.GetJsonAsync($"{Triggers}/Get?Id={id}"), t => t.GetProperty("isDeleted").GetBoolean());
    }

    [Fact]
    public async Task FetchChildren_runs_the_named_adapter_and_fails_when_it_answers_false()
    {
        // AdapterType is the assembly-qualified name of RecordingAdapter. The handler can resolve
        // it because HostFixture lists this test assembly under AdapterAssemblies.
        var message = new
        {
            Id = 7403L, AdapterType = typeof(RecordingAdapter).AssemblyQualifiedName, TenantId = 42L,
            BaseUri = "http://his.test", ProviderName = "his", AppKey = "k", AppSecret = "s",
        };
        await host.PublishAsync("Rendanix.DataSync.FetchTask:FetchChildren", message);
        // The handler fills the adapter's properties from the message, so the recorded instance
        // must hold exactly the published tenant, address, provider, key and secret.
        var adapter = await TestExtensions.WaitForAsync(() => Task.FromResult(RecordingAdapter.Calls.GetValueOrDefault(7403)), a => a != null);
        Assert.Equal((42L, "http://his.test", "his", "k", "s"), (adapter!.TenantId, adapter.BaseUri, adapter.ProviderName, adapter.AppKey, adapter.AppSecret));

        // The negative id makes the adapter answer false. CAP then stores the received message as
        // Failed, with the handler's exception text in its headers.
        await host.PublishAsync("Rendanix.DataSync.FetchTask:FetchChildren", message with { Id = -7403L });
        await using var db = new NpgsqlConnection(host.Factory.Services.GetRequiredService<IConfiguration>().GetConnectionString("DataSync"));
        await db.OpenAsync();
        // Reads CAP's received-message table and finds the failed message by the negative id in
        // its content.
        var failed = new NpgsqlCommand("SELECT \"Content\" FROM cap.received WHERE \"StatusName\" = 'Failed' AND \"Content\" LIKE '%-7403%'", db);
        var content = await TestExtensions.WaitForAsync(async () => (string?)await failed.ExecuteScalarAsync(), c => c != null);
        var exception = JsonDocument.Parse(content!).RootElement.GetProperty("Headers").GetProperty("cap-exception").GetString();
        Assert.EndsWith("获取子任务失败", exception); // ErrorCode.fetch_children_failure
        // The adapter still ran for the negative id; the failure comes from its false answer, not
        // from a failure to resolve the adapter.
        Assert.True(RecordingAdapter.Calls.ContainsKey(-7403));
    }

    [Fact]
    public async Task A_plugin_entity_gets_its_table_and_repository_at_start()
    {
        // Nothing here creates the PluginRecord table, so the insert and read-back succeed only if
        // the host created the table and registered the repository at start.
        using var scope = host.Factory.Services.CreateScope();
        var repository = scope.ServiceProvider.GetRequiredService<ISqlSugarRepository<PluginRecord>>();
        var record = new PluginRecord { Name = "plug-in" };
        Assert.True(await repository.InsertAsync(record));
        Assert.Equal("plug-in", (await repository.GetFirstAsync(x => x.Id == record.Id)).Name);
    }

    [Fact]
    public async Task OnlyReimbTargetFilter_lets_only_applicants_of_marked_types_through()
    {
        // The filter is taken from the registered FetchFilter services; Single fails if it is
        // registered twice or not at all.
        var filter = host.Factory.Services.GetServices<FetchFilter>().OfType<OnlyReimbTargetFilter>().Single();
        async Task<bool> CancelledAsync(Type type, object? payload)
        {
            // ServiceProvider is the host's root provider, so the filter sees the host's
            // ApplyUsers settings.
            var context = new ExecutingContext { DataType = type, Payload = payload, ServiceProvider = host.Factory.Services };
            await filter.ExecutingAsync(context);
            return context.IsCancelled;
        }

        // HostFixture configures one ApplyUsers id card number. This payload adds surrounding
        // spaces and a lowercase final letter, and the test expects it to match that entry and
        // pass.
        Assert.False(await CancelledAsync(typeof(ReimbPersonnel), new ReimbPersonnel { IdCardNum = " 11010119900101123x " }));
        // A number that is not configured is cancelled, and so is a null payload of a marked type.
        Assert.True(await CancelledAsync(typeof(ReimbPersonnel), new ReimbPersonnel { IdCardNum = "110101199001019999" }));
        Assert.True(await CancelledAsync(typeof(ReimbPersonnel), null));
        // The mark on DataType decides: object carries none, so even an unconfigured applicant
        // passes.
        Assert.False(await CancelledAsync(typeof(object), new ReimbPersonnel { IdCardNum = "110101199001019999" }));
    }
}
