// The job status control on an open job (JobStatusViewModel) over jobboard/folder/{id},
// POST and PUT jobboard and jobboard/defaults, with the allowed status moves.
namespace BraleRa.Wpf.Tests.JobBoard;

public class JobStatusTests
{
    /// <summary>
    /// The default assignee seeded for AwaitingEstimatingAssignment.
    /// </summary>
    private static readonly Guid Estimator = Guid.NewGuid();

    /// <summary>
    /// Counts the weekdays after today up to and including the due date. From a Friday with a due
    /// date the next Friday, the days Saturday through Friday give 5.
    /// </summary>
    private static int WeekdaysUntil(DateTime due) =>
        Enumerable.Range(1, (due - DateTime.Today).Days).Count(d => DateTime.Today.AddDays(d).DayOfWeek is not (DayOfWeek.Saturday or DayOfWeek.Sunday));

    [Fact]
    public async Task Status_control_starts_the_workflow_with_its_defaults_then_moves_it()
    {
        // AwaitingEstimatingAssignment defaults to the Estimator as assignee, 10 weekdays to
        // project due and 2 to status due. Estimating has no status duration.
        await using var h = await Harness.StartAsync(seed => seed.Write("jobboard-defaults", new[]
        {
            new JobBoardStatusDefaultDto { JobBoardStatus = JobBoardStatus.AwaitingEstimatingAssignment, DefaultAssignedTo = Estimator, ProjectDueDuration = 10, StatusDueDuration = 2 },
            new JobBoardStatusDefaultDto { JobBoardStatus = JobBoardStatus.Estimating, StatusDueDuration = null },
        }));
        await h.SignInAsync();
        var folderId = Guid.NewGuid();
        var jobId = Guid.NewGuid();
        // The opened job has no board record yet, so the control starts at None.
        h.Job.Open(jobId, folderId.ToString());
        var status = h.Get<JobStatusViewModel>();

        await status.GetDataAsync();
        Assert.Equal(JobBoardStatus.None, status.CurrentJobBoardStatus!.Status);

        // Starting the workflow posts a new record named from the job number and customer,
        // 24-001_Acme, with the defaults applied.
        await status.StartWorkflowForStatusCommand!.RunAsync(nameof(JobBoardStatus.AwaitingEstimatingAssignment));

        var started = h.Read<JobBoardDto>("jobboard").Single();
        Assert.Equal((folderId, jobId, "24-001_Acme", JobBoardStatus.AwaitingEstimatingAssignment, Estimator),
            (started.FolderId, started.JobLogicalId, started.Name, started.Status, started.AssignedTo));
        // Both due dates are counted in weekdays, so weekends are skipped when they are set.
        Assert.Equal(10, WeekdaysUntil(started.ProjectDue!.Value));
        Assert.Equal(2, WeekdaysUntil(started.StatusDue!.Value));
        Assert.Equal(started.Id, status.CurrentJobBoardStatus.Id);
        // The control's Id follows the created record, and the status puts it on the estimating
        // board.
        Assert.Equal("EstimatingBoard", status.ObjectHolderName);

        // Moving to Estimating keeps the project due date and clears the status due date, because
        // Estimating has no duration. Both statuses are logged.
        await status.SetJobStatusTransitionCommand!.RunAsync(nameof(JobBoardStatus.Estimating));

        // A fresh view model reloads from the portal, so these asserts check what was stored, not
        // the earlier instance's state.
        var reopened = h.Get<JobStatusViewModel>();
        await reopened.GetDataAsync();
        Assert.Equal(JobBoardStatus.Estimating, reopened.CurrentJobBoardStatus!.Status);
        Assert.Equal(started.ProjectDue, reopened.CurrentJobBoardStatus.ProjectDue);
        Assert.Null(reopened.CurrentJobBoardStatus.StatusDue);
        Assert.Equal([JobBoardStatus.AwaitingEstimatingAssignment, JobBoardStatus.Estimating],
            h.Read<JobBoardLogDto>("jobboard-logs").Select(l => l.Status));
        Assert.Empty(h.Dialogs.Errors);
    }

    /// <summary>A move is sent only when JobBoardStatusHelper.Transitions allows it.</summary>
    [Theory]
    [InlineData(JobBoardStatus.Estimating, JobBoardStatus.AwaitingBomGeneration, true, "EstimatingBoard")]
    [InlineData(JobBoardStatus.Estimating, JobBoardStatus.Detailing, false, "EstimatingBoard")]
    [InlineData(JobBoardStatus.AwaitingEngineering, JobBoardStatus.EngineeringInProgress, true, "EstimatingBoard")]
    [InlineData(JobBoardStatus.EngineeringComplete, JobBoardStatus.ApprovalDrawingsRequested, true, "ApprovalDrawingsBoard")]
    [InlineData(JobBoardStatus.Confirmed, JobBoardStatus.AwaitingDetailingAssignment, true, "DetailingBoard")]
    [InlineData(JobBoardStatus.RFQ, JobBoardStatus.BidSent, true, "")]
    public async Task Only_allowed_moves_reach_the_portal(JobBoardStatus from, JobBoardStatus to, bool allowed, string holder)
    {
        // The seeded board is assigned to Me and starts at the case's from status.
        var board = Seed.Board(from, Harness.Me);
        await using var h = await Harness.StartAsync(seed => seed.Write("jobboard", new[] { board }));
        await h.SignInAsync();
        h.Job.Open(board.JobLogicalId, board.FolderId.ToString());
        var status = h.Get<JobStatusViewModel>();
        await status.GetDataAsync();

        await status.SetJobStatusTransitionCommand!.RunAsync(to.ToString());

        var saved = h.Read<JobBoardDto>("jobboard").Single();
        // A refused move leaves both the stored and the shown status at the from status.
        Assert.Equal(allowed ? to : from, saved.Status);
        Assert.Equal(allowed ? to : from, status.CurrentJobBoardStatus!.Status);
        // The holder name follows the status group. RFQ to BidSent belongs to no board, so the
        // name is empty.
        Assert.Equal(holder, status.ObjectHolderName);
        // Engineering in progress, fab order placement and failed drop the assignee.
        Assert.Equal(to is JobBoardStatus.EngineeringInProgress or JobBoardStatus.AwaitingFabOrderPlacement && allowed ? null : Harness.Me, saved.AssignedTo);
        // Allowed moves show no error, and a refused one shows the transition message first.
        if (allowed)
            Assert.Empty(h.Dialogs.Errors);
        else
            Assert.StartsWith($"Status {to} is not a valid transition for the current status {from}.", h.Dialogs.Errors.First());
    }

    public enum StatusFault { EditBeforeStart, HistoryBeforeStart, MoveBeforeStart, StartWithoutFolder, HistoryWithoutLogs }

    [Theory]
    [InlineData(StatusFault.EditBeforeStart, "Current job board not found. Enter a job board workflow first.")]
    [InlineData(StatusFault.HistoryBeforeStart, "Current job board not found. Enter a job board workflow first.")]
    [InlineData(StatusFault.MoveBeforeStart, "Failed to update Job Board - There is no current job board..")]
    [InlineData(StatusFault.StartWithoutFolder, "An error occurred while creating the Job Board. Contact support.")]
    [InlineData(StatusFault.HistoryWithoutLogs, "There are no Job Board Log records.")]
    public async Task Status_control_reports_what_it_cannot_do(StatusFault fault, string message)
    {
        var board = Seed.Board(JobBoardStatus.Estimating, Harness.Me);
        await using var h = await Harness.StartAsync(seed => seed.Write("jobboard", new[] { board }));
        await h.SignInAsync();
        // StartWithoutFolder gets a folder id that is not a GUID. The other faults open a job with
        // no board record.
        h.Job.Open(Guid.NewGuid(), fault == StatusFault.StartWithoutFolder ? "not-a-guid" : Guid.NewGuid().ToString());
        // HistoryWithoutLogs reopens on the seeded board, which exists but has no log entries.
        if (fault == StatusFault.HistoryWithoutLogs) h.Job.Open(board.JobLogicalId, board.FolderId.ToString());
        var status = h.Get<JobStatusViewModel>();
        await status.GetDataAsync();

        // Picks the command for the fault. Every command is given the same status name as its
        // parameter.
        var command = fault switch
        {
            StatusFault.EditBeforeStart => status.EditJobBoardCommand,
            StatusFault.MoveBeforeStart => status.SetJobStatusTransitionCommand!,
            StatusFault.StartWithoutFolder => status.StartWorkflowForStatusCommand!,
            _ => status.HistoryJobBoardCommand!,
        };
        await command.RunAsync(nameof(JobBoardStatus.AwaitingEstimatingAssignment));

        // Exactly one error, and the seeded board is still the only stored record, so no fault
        // created one.
        Assert.Equal([message], h.Dialogs.Errors);
        Assert.Equal([board.Id], h.Read<JobBoardDto>("jobboard").Select(b => b.Id));
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public async Task A_refused_move_shows_one_error_and_leaves_the_board(bool asWorkflowStart)
    {
        var board = Seed.Board(JobBoardStatus.Estimating, Harness.Me);
        await using var h = await Harness.StartAsync(seed => seed.Write("jobboard", new[] { board }));
        await h.SignInAsync();
        h.Job.Open(board.JobLogicalId, board.FolderId.ToString());
        var status = h.Get<JobStatusViewModel>();
        await status.GetDataAsync();

        // Both a plain move and a workflow start to Detailing, made while the job is at
        // Estimating, go through the same transition check.
        var command = asWorkflowStart ? status.StartWorkflowForStatusCommand! : status.SetJobStatusTransitionCommand!;
        await command.RunAsync(nameof(JobBoardStatus.Detailing));

        // One error only, and the stored status is still Estimating.
        Assert.StartsWith("Status Detailing is not a valid transition for the current status Estimating.", Assert.Single(h.Dialogs.Errors));
        Assert.Equal(JobBoardStatus.Estimating, h.Read<JobBoardDto>("jobboard").Single().Status);
    }
}
