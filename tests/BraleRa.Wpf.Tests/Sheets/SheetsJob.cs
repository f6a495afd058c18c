using System.Text.Json.Nodes;
using ClosedXML.Excel;

namespace BraleRa.Wpf.Tests.Sheets;

/// <summary>
/// A small job folder in the design program's formats (ship.ini, the four *_FAB.INI files,
/// DT_METHD.SIZ, DESCTRL.IN) for job ABC12345, customer "Acme Steel".
/// </summary>
static class JobFolder
{
    public const string Dealer = "ABC", Number = "ABC12345", Customer = "Acme Steel", Name = Number + "_" + Customer;

    public static void Create(string dir, bool metric = false)
    {
        Directory.CreateDirectory(dir);
        Write(dir, "ship.ini",
            "[JOB]", "Id=12345",
            "[PIECE:RECORD1]", "$Class=FRAME", "$Mark=RF1", "$Quantity=2", "$Part=W12X26", "$Description=Rafter", "$PageBom=1", "$Weight=520", "$Length=240",
            "[PIECE:RECORD2]", "$Class=PURLIN", "$Mark=G1", "$Quantity=10", "$Part=8Z", "$Thick=0.078", "$Description=Purlin", "$Punch=P1", "$PageBom=3", "$Weight=60", "$Length=246",
            "[PIECE:RECORD3]", "$Class=PANEL", "$Locate=RS", "$Mark=R1", "$Quantity=20", "$Description=Roof Sheet", "$PageBom=4", "$Weight=100", "$Length=240", "$Color=Galvalume");
        const string job = "[JOB]\nId=12345\nPath=C:\\Jobs\\12345\n";
        Write(dir, "ASM_FAB.INI", job + "\n[PIECE:RF1-1]\nShape=W\nDetail=R\nQuan=2\n\n[RF1-1:F1]\nMark=F1\nQuan=2\nType=BO\nWidth=5.9\nThick=0.375\nLength=240\n\n[RF1-1:W1]\nMark=W1\nQuan=1\nType=WB\nWidth=12\nThick=0.25\nLength=240\nWeight=255\n");
        Write(dir, "CZE_FAB.INI", job + "\n[PIECE:G1]\nShape=Z\nQuan=10\n\n[G1:W1]\nMark=G1\nQuan=1\nType=WB\nWidth=8\nThick=0.06\nLength=246\nWeight=60\nHoleType1=WB\nHoleLoc1_1=1\nHoleLoc1_2=100\n");
        Write(dir, "INT_FAB.INI", job);
        Write(dir, "WIND_FAB.INI", job);
        Write(dir, "DT_METHD.SIZ", metric ? " '5' .. 21 Units" : " 'Imperial' .. 21 Units");
        Write(dir, "DESCTRL.IN", "DESCTRL job file", "",
            Section(9, ["Build", "Build", "Build", "L_Eave", "R_Eave", "Peak", "L_Roof"], ["Type", "Width", "Length", "Height", "Height", "Offset", "Slope"],
                ["CL", "40.0", "100.0", "14.0", "14.0", "20.0", "1.0"]),
            Section(12, ["Wall", "Bay", "No."], ["Id", "Width", "Bays"], ["1", "20.0", "2"], ["2", "25.0", "4"]),
            Section(21, ["Wall", "Trim_Color", "Trim_Color", "Trim_Color"], ["Color", "Eave", "Corner", "Jamb"],
                ["'PW - Polar White'", "'BK - Black'", "'BK - Black'", "'BK - Black'"]),
            Section(22, ["Roof"], ["Color"], ["'GL - Galvalume'"]),
            Gutters(100));
    }

    /// <summary>Section 30 of DESCTRL.IN: gutter and downspout colours and the side-wall gutter lengths.</summary>
    public static string Gutters(double length) =>
        Section(30, ["Color", "Color", "Gutter_Length", "Gutter_Length"], ["Gutter", "Downspout", "Front_SW", "Back_SW"],
            ["'BK - Black'", "'BK - Black'", length.ToString("0.0"), length.ToString("0.0")]);

    // A DESCTRL.IN section: "*( n) title :", two '*' header rows (words over their values), the values, a blank line.
    static string Section(int n, string[] top, string[] bottom, params string[][] rows) =>
        string.Join("\r\n", [$"*({n,3}) Section {n} :", Row("* ", top), Row("* ", bottom), .. rows.Select(r => Row("  ", r)), ""]);

    static string Row(string lead, string[] cells) => (lead + string.Concat(cells.Select(c => c.PadRight(20)))).TrimEnd();

    public static void Write(string dir, string name, params string[] lines) =>
        File.WriteAllText(Path.Combine(dir, name), string.Join("\r\n", lines).Replace("\r\n", "\n").Replace("\n", "\r\n") + "\r\n");

    /// <summary>The workbook behind a spreadsheet URL (the SpreadsheetUtil replacement's file:// URL).</summary>
    public static XLWorkbook Open(string url) => new(new Uri(url).LocalPath);
}

/// <summary>
/// The program as the spreadsheet jobs see it: job ABC12345 on the portal replacement (job info,
/// replacement strings, insulation) with its cloud folder; the program's services, with the three
/// sheet view models, joined over it; the job folder (Root/ABC12345_Acme Steel) opened through the
/// job data service; the spreadsheets kept under <see cref="Drive"/> (the empty Credentials resource
/// leaves the folder to SPREADSHEETUTIL_FOLDER), holding the PO template the settings name.
/// </summary>
sealed class SheetsRig : ProgramRig
{
    public static readonly Guid JobLogicalId = Guid.Parse("0b5b3c1e-4a39-4b8e-9d3f-3c7d1f0a1111");
    public static readonly Guid FolderId = Guid.Parse("0b5b3c1e-4a39-4b8e-9d3f-3c7d1f0a2222");
    private readonly string? _previousDrive = Environment.GetEnvironmentVariable(SpreadsheetUtil.Sheets.FolderVariable);

    private SheetsRig() : base("sheets")
    {
        Environment.SetEnvironmentVariable(SpreadsheetUtil.Sheets.FolderVariable, Drive);
    }

    public string Drive => Path.Combine(Root, "drive");

    public string JobPath => Path.Combine(Root, JobFolder.Name);

    /// <param name="missingFile">A job file to leave out of the job folder.</param>
    public static async Task<SheetsRig> StartAsync(bool metric = false, string? missingFile = null)
    {
        var rig = new SheetsRig();
        JobFolder.Create(rig.JobPath, metric);
        if (missingFile != null) File.Delete(Path.Combine(rig.JobPath, missingFile));
        Directory.CreateDirectory(rig.Drive);
        using (var template = new XLWorkbook())
        {
            foreach (var tab in new[] { "JobInfo", "Strings", "ShipData", "BOM", "Summary" }) template.Worksheets.Add(tab);
            template.SaveAs(Path.Combine(rig.Drive, ConfigurationManager.AppSettings["DefaultSheetsTemplatePoUrl"] + ".xlsx"));
        }
        rig.AddJob(JobFolder.Dealer, JobFolder.Number, JsonNode.Parse($$"""
        {
          "JobLogicalId": "{{JobLogicalId}}",
          "Info": {
            "CustomerName": "Acme Steel", "ProjectName": "Shop", "SoldDate": "2024-01-15", "SoldRevision": "B",
            "DeliveryAddress": { "AddressLine1": "1 Main St", "AddressLine3": "Austin TX 78701" },
            "Accessories": [ { "Quantity": 2, "Name": "Walk Door 3070" } ]
          },
          "ReplacementStrings": { "_ShipToZip": "78701", "_ShipToStreetCityZip": "1 Main St, Austin, TX 78701", "_Width": "40'", "_RoofColor": "Galvalume" },
          "InsulationShipping": { "Roof": "4in VR" }
        }
        """)!.AsObject());
        rig.SaveFolder(FolderId, JobFolder.Name, JobLogicalId, null, []);
        await rig.StartPortalAsync();
        rig.JoinServices(registry =>
        {
            foreach (var type in new[] { typeof(PurchaseOrderViewModel), typeof(BillOfMaterialsViewModel), typeof(AssemblyViewModel) })
                registry.Register(type, type);
        });
        await rig.JobData.OpenJobAsync(rig.JobPath);
        return rig;
    }

    public JsonNode Job => Store.FindJob(JobLogicalId)!.Job;

    public JsonNode Folder => Store.Folder(FolderId)!;

    public IEnumerable<string> Notes => Get<INotificationService>().LiveToasts.Select(t => t.Message);

    /// <summary>The spreadsheets made in the folder the setting names.</summary>
    public string[] SheetFiles(string settingKey)
    {
        var folder = Path.Combine(Drive, ConfigurationManager.AppSettings[settingKey]!);
        return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xlsx") : [];
    }

    public override async ValueTask DisposeAsync()
    {
        Environment.SetEnvironmentVariable(SpreadsheetUtil.Sheets.FolderVariable, _previousDrive);
        await base.DisposeAsync();
    }
}

/// <summary>
/// Runs a command whose handler is async void (the view models' Generate and Overwrite) and waits
/// until it has finished: the handler starts under this context, which the async void method tells
/// when it starts and completes; its continuations run on the thread pool under the same context.
/// </summary>
sealed class CommandRun : SynchronizationContext
{
    private int _running;
    private readonly TaskCompletionSource _done = new(TaskCreationOptions.RunContinuationsAsynchronously);

    public static Task RunAsync(ICommand command)
    {
        var run = new CommandRun();
        var previous = Current;
        SetSynchronizationContext(run);
        try
        {
            command.Execute(null);
        }
        finally
        {
            SetSynchronizationContext(previous);
        }
        return run._done.Task.WaitAsync(TimeSpan.FromSeconds(60));
    }

    public override void OperationStarted() => Interlocked.Increment(ref _running);

    public override void OperationCompleted()
    {
        if (Interlocked.Decrement(ref _running) == 0) _done.TrySetResult();
    }

    public override void Post(SendOrPostCallback callback, object? state) =>
        ThreadPool.QueueUserWorkItem(_ =>
        {
            SetSynchronizationContext(this);
            try
            {
                callback(state);
            }
            catch (Exception ex)
            {
                _done.TrySetException(ex);
            }
        });

    public override SynchronizationContext CreateCopy() => this;
}
