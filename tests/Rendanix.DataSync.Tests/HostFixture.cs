/*
 * Builds the single web host shared by every class in the "host" collection. It recreates a
 * PostgreSQL database, starts the application through WebApplicationFactory with test settings,
 * and waits until CAP's in-memory queue has a subscriber. The settings route each listed sync
 * entity to one downstream topic. DownstreamSubscriber records that topic and the result topic in
 * static queues for the tests to read. TestExtensions holds HTTP helpers that assert the status
 * code and parse the body, and WaitForAsync, which polls until a condition holds.
 */
using System.Collections.Concurrent;
using System.Net.Http.Json;
using System.Text.Json;
using DotNetCore.CAP;
using DotNetCore.CAP.InMemoryQueue;
using Microsoft.AspNetCore.Mvc.Testing;
using Microsoft.Extensions.DependencyInjection;
using Npgsql;
using Xunit;

namespace Rendanix.DataSync.Tests;

/// <summary>
/// One host for the whole run, on its own database datasync_test (dropped and created at start).
/// </summary>
public class HostFixture : IDisposable
{
    /// <summary>
    /// The one event every SyncSettings entry pushes to. Tests tell the pushes apart by TableName
    /// and Id.
    /// </summary>
    public const string Downstream = "Test.Downstream:Sync";
    /// <summary>
    /// The ResultEventId that tests put in Sync messages. A subscriber on this topic is also the
    /// readiness signal the constructor waits for.
    /// </summary>
    public const string Results = "Test.Downstream:Result";

    public WebApplicationFactory<Program> Factory { get; }
    public HttpClient Client { get; }

    public HostFixture()
    {
        const string server = "Host=127.0.0.1;Port=5432;Username=datasync;Password=datasync";
        // DATASYNC_TEST_DB overrides the database name. The name goes into DROP and CREATE
        // unquoted, so it must be a valid unquoted PostgreSQL identifier.
        var database = Environment.GetEnvironmentVariable("DATASYNC_TEST_DB") ?? "datasync_test";
        // Connects to the postgres maintenance database, because a database cannot be dropped from
        // a session connected to it. WITH (FORCE) ends other sessions still open on it.
        using (var connection = new NpgsqlConnection(server + ";Database=postgres"))
        {
            connection.Open();
            using var drop = new NpgsqlCommand($"DROP DATABASE IF EXISTS {database} WITH (FORCE)", connection);
            drop.ExecuteNonQuery();
            using var create = new NpgsqlCommand($"CREATE DATABASE {database}", connection);
            create.ExecuteNonQuery();
        }
        // The connection string is set first, then the entries of Settings. Both subscriber
        // classes are added as singletons so CAP can find their handlers.
        Factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
        {
            builder.UseSetting("ConnectionStrings:DataSync", server + ";Database=" + database);
            foreach (var (key, value) in Settings) builder.UseSetting(key, value);
            builder.ConfigureServices(services => services.AddSingleton<DownstreamSubscriber>().AddSingleton<CostDownstream>());
        });
        Client = Factory.CreateClient();
        // CAP starts in the background: wait until its consumers read before the first publish
        var queue = Factory.Services.GetRequiredService<InMemoryMessageQueue>();
        // Up to 100 checks 100 ms apart, about 10 s. If no subscriber appears in that time, the
        // constructor goes on without failing.
        for (var i = 0; i < 100 && !queue.HasSubscriber(Results); i++) Thread.Sleep(100);
    }

    /// <summary>Settings of the test host beside the connection string.</summary>
    public static readonly Dictionary<string, string> Settings = new()
    {
        ["SyncSettings:BatchSize"] = "2",
        ["AdapterAssemblies:0"] = "Rendanix.DataSync.Tests.dll",
        ["ApplyUsers:0:IdCardNum"] = "11010119900101123X",
        ["SyncSettings:Organization:EventId"] = Downstream,
        ["SyncSettings:Organization:RequestType"] = "Rendanix.DataSync.DataEntity.Organization, Rendanix.DataSync",
        ["SyncSettings:WardInfo:EventId"] = Downstream,
        ["SyncSettings:WardInfo:RequestType"] = "Rendanix.DataSync.DataEntity.WardInfo, Rendanix.DataSync",
        ["SyncSettings:BedInfo:EventId"] = Downstream,
        ["SyncSettings:BedInfo:RequestType"] = "Rendanix.DataSync.Request.SetBedInfoRequest, Rendanix.DataSync",
        ["SyncSettings:UserInfo:EventId"] = Downstream,
        ["SyncSettings:UserInfo:RequestType"] = "Rendanix.DataSync.DataEntity.UserInfo, Rendanix.DataSync",
        ["SyncSettings:OrgUserRelation:EventId"] = Downstream,
        ["SyncSettings:OrgUserRelation:RequestType"] = "Rendanix.DataSync.DataEntity.OrgUserRelation, Rendanix.DataSync",
        ["SyncSettings:OrgLeaderInfo:EventId"] = Downstream,
        ["SyncSettings:OrgLeaderInfo:RequestType"] = "Rendanix.DataSync.DataEntity.OrgLeaderInfo, Rendanix.DataSync",
        ["SyncSettings:PatientBeHospitalized:EventId"] = Downstream,
        ["SyncSettings:PatientBeHospitalized:RequestType"] = "Rendanix.DataSync.DataEntity.PatientBeHospitalized, Rendanix.DataSync",
        ["SyncSettings:PatientTransferOrg:EventId"] = Downstream,
        ["SyncSettings:PatientTransferOrg:RequestType"] = "Rendanix.DataSync.DataEntity.PatientTransferOrg, Rendanix.DataSync",
        ["SyncSettings:PatientOutService:EventId"] = Downstream,
        ["SyncSettings:PatientOutService:RequestType"] = "Rendanix.DataSync.DataEntity.PatientOutService, Rendanix.DataSync",
        ["SyncSettings:PatientCheckout:EventId"] = Downstream,
        ["SyncSettings:PatientCheckout:RequestType"] = "Rendanix.DataSync.DataEntity.PatientCheckout, Rendanix.DataSync",
        ["SyncSettings:PatientCheckoutDetail:EventId"] = Downstream,
        ["SyncSettings:PatientCheckoutDetail:RequestType"] = "Rendanix.DataSync.DataEntity.PatientCheckoutDetail, Rendanix.DataSync",
        ["SyncSettings:PatientOperation:EventId"] = Downstream,
        ["SyncSettings:PatientOperation:RequestType"] = "Rendanix.DataSync.DataEntity.PatientOperation, Rendanix.DataSync",
        ["SyncSettings:PatientSurgeryStage:EventId"] = Downstream,
        ["SyncSettings:PatientSurgeryStage:RequestType"] = "Rendanix.DataSync.DataEntity.PatientSurgeryStage, Rendanix.DataSync",
        ["SyncSettings:PatientInspection:EventId"] = Downstream,
        ["SyncSettings:PatientInspection:RequestType"] = "Rendanix.DataSync.DataEntity.PatientInspection, Rendanix.DataSync",
        ["SyncSettings:PatientChildbirth:EventId"] = Downstream,
        ["SyncSettings:PatientChildbirth:RequestType"] = "Rendanix.DataSync.DataEntity.PatientChildbirth, Rendanix.DataSync",
        ["SyncSettings:PatientBloodBagInfo:EventId"] = Downstream,
        ["SyncSettings:PatientBloodBagInfo:RequestType"] = "Rendanix.DataSync.DataEntity.PatientBloodBagInfo, Rendanix.DataSync",
        ["SyncSettings:DoctorAdvice:EventId"] = Downstream,
        ["SyncSettings:DoctorAdvice:RequestType"] = "Rendanix.DataSync.DataEntity.DoctorAdvice, Rendanix.DataSync",
        ["SyncSettings:FrequencyInfo:EventId"] = Downstream,
        ["SyncSettings:FrequencyInfo:RequestType"] = "Rendanix.DataSync.DataEntity.FrequencyInfo, Rendanix.DataSync",
        ["SyncSettings:FrequencyTime:EventId"] = Downstream,
        ["SyncSettings:FrequencyTime:RequestType"] = "Rendanix.DataSync.DataEntity.FrequencyTime, Rendanix.DataSync",
        ["SyncSettings:PatientCostsIndependent:EventId"] = Downstream,
        ["SyncSettings:PatientCostsIndependent:RequestType"] = "Rendanix.DataSync.DataEntity.PatientCostsIndependent, Rendanix.DataSync",
        ["SyncSettings:HealthInsuranceDirectory:EventId"] = Downstream,
        ["SyncSettings:HealthInsuranceDirectory:RequestType"] = "Rendanix.DataSync.DataEntity.HealthInsuranceDirectory, Rendanix.DataSync",
    };

    /// <summary>
    /// Publishes through the host's own CAP publisher, so the message enters the same in-memory
    /// queue the host's consumers read.
    /// </summary>
    public Task PublishAsync<T>(string topic, T message)
        => Factory.Services.GetRequiredService<ICapPublisher>().PublishAsync(topic, message);

    /// <summary>
    /// Only the host is disposed. The database stays until the next run drops and recreates it.
    /// </summary>
    public void Dispose() => Factory.Dispose();
}

/// <summary>
/// Ties HostFixture to the "host" collection. xUnit creates it once and passes the same instance to
/// every class marked with that collection.
/// </summary>
[CollectionDefinition("host")]
public class HostCollection : ICollectionFixture<HostFixture>
{
}

/// <summary>
/// The downstream platform: records what reaches its events.
/// </summary>
public class DownstreamSubscriber : ICapSubscribe
{
    /// <summary>
    /// Static so tests can read them without resolving the subscriber. Nothing removes entries
    /// during a run, so readers filter by TableName and Id.
    /// </summary>
    public static readonly ConcurrentQueue<JsonElement> Pushed = new();
    public static readonly ConcurrentQueue<JsonElement> Results = new();

    /// <summary>
    /// Both handlers share the group TestDownstream, so each message on these topics is consumed
    /// once by this subscriber.
    /// </summary>
    [CapSubscribe(HostFixture.Downstream, Group = "TestDownstream")]
    public void OnPush(JsonElement message) => Pushed.Enqueue(message);

    [CapSubscribe(HostFixture.Results, Group = "TestDownstream")]
    public void OnResult(JsonElement message) => Results.Enqueue(message);
}

public static class TestExtensions
{
    public static readonly JsonSerializerOptions Json = new(JsonSerializerDefaults.Web);

    /// <summary>Polls until the condition holds (bounded, 10 s).</summary>
    public static async Task<T> WaitForAsync<T>(Func<Task<T>> read, Func<T, bool> until)
    {
        // Reads once, then up to 100 more times 100 ms apart until the condition holds. For
        // example, a condition first true on the third read returns after about 200 ms.
        var value = await read();
        for (var i = 0; i < 100 && !until(value); i++)
        {
            await Task.Delay(100);
            value = await read();
        }
        // On timeout the assertion fails with the last value serialized, so the failure message
        // shows what was actually read.
        Assert.True(until(value), $"condition not reached; last value: {JsonSerializer.Serialize(value)}");
        return value;
    }

    public static async Task<JsonElement> PostJsonAsync(this HttpClient client, string url, object body, int status = 200)
    {
        // The status is asserted before parsing, so an unexpected code fails with the url, the
        // code and the raw body. An empty body answers a default JsonElement, whose ValueKind is
        // Undefined.
        var response = await client.PostAsJsonAsync(url, body);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(status == (int)response.StatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return text.Length == 0 ? default : JsonSerializer.Deserialize<JsonElement>(text);
    }

    public static async Task<JsonElement> GetJsonAsync(this HttpClient client, string url, int status = 200)
    {
        // Same contract as PostJsonAsync: a 400 is accepted only when the caller passes 400, which
        // is how the tests read error messages.
        var response = await client.GetAsync(url);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(status == (int)response.StatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return text.Length == 0 ? default : JsonSerializer.Deserialize<JsonElement>(text);
    }

    public static async Task<JsonElement> DeleteJsonAsync(this HttpClient client, string url, int status = 200)
    {
        // Delete endpoints answer a JSON boolean on success and an error object with a message on
        // 400; both are parsed the same way.
        var response = await client.DeleteAsync(url);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(status == (int)response.StatusCode, $"{url}: {(int)response.StatusCode} {text}");
        return text.Length == 0 ? default : JsonSerializer.Deserialize<JsonElement>(text);
    }
}
