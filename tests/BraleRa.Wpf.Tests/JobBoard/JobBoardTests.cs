// The job board screen (JobBoardViewModel and its dialogs) over the portal's jobboard routes.
using BraleRa.Wpf.Converters;

namespace BraleRa.Wpf.Tests.JobBoard;

public class JobBoardTests
{
    /// <summary>
    /// Seeded job records of dealer D1, one sold and one not sold. A board's JobLogicalId points at
    /// one of them to decide whether the job may be opened.
    /// </summary>
    private static readonly Guid SoldJob = Guid.NewGuid();
    private static readonly Guid UnsoldJob = Guid.NewGuid();

    /// <summary>
    /// Seeds the board records and both job records before the portal starts, so the portal reads
    /// them at startup.
    /// </summary>
    private static Task<Harness> StartBoardAsync(params JobBoardDto[] boards) => Harness.StartAsync(seed =>
    {
        seed.Write("jobboard", boards);
        seed.Write("jobs/sold", new { JobLogicalId = SoldJob, DealerCode = "D1", JobNumber = "24-001", SoldType = SoldType.Sold });
        seed.Write("jobs/unsold", new { JobLogicalId = UnsoldJob, DealerCode = "D1", JobNumber = "24-002", SoldType = SoldType.NotSold });
    });

    /// <summary>
    /// Sorted by name, so the board assertions do not depend on the order the view model keeps.
    /// </summary>
    private static string[] Names(IEnumerable<JobBoardModel> jobs) => jobs.Select(j => j.Name).Order().ToArray();

    [Fact]
    public async Task Board_splits_my_jobs_and_all_jobs_into_the_three_boards()
    {
        // Eight jobs across the three boards, mixing Me, Other and an unassigned job, plus
        // additional-work-log entries entered 9 and 2 days ago.
        await using var h = await StartBoardAsync(
            Seed.Board(JobBoardStatus.Estimating, Harness.Me, name: "est-mine"),
            Seed.Board(JobBoardStatus.AwaitingBomGeneration, Harness.Other, name: "est-other"),
            Seed.Board(JobBoardStatus.AdditionalWorkLog, Harness.Me, enteredDaysAgo: 9, name: "est-old-log"),
            Seed.Board(JobBoardStatus.AdditionalWorkLog, Harness.Me, enteredDaysAgo: 2, name: "est-new-log"),
            Seed.Board(JobBoardStatus.AwaitingCustomerApproval, Harness.Me, name: "app-mine"),
            Seed.Board(JobBoardStatus.ApprovalDrawingsRequested, null, name: "app-nobody"),
            Seed.Board(JobBoardStatus.Detailing, Harness.Me, name: "det-mine"),
            Seed.Board(JobBoardStatus.DetailingComplete, Harness.Other, name: "det-other"));
        await h.SignInAsync();
        var board = h.Get<JobBoardViewModel>();

        await board.GetJobBoardListInitiallyCommand.RunAsync();

        // The default view shows only jobs assigned to Me. est-old-log, entered 9 days ago, is
        // dropped, while est-new-log, entered 2 days ago, stays.
        Assert.Equal(["est-mine", "est-new-log"], Names(board.JobBoardEstimating));
        Assert.Equal(["app-mine"], Names(board.JobBoardApprovalDrawings));
        Assert.Equal(["det-mine"], Names(board.JobBoardDetailing));
        // The grids show the same jobs, in status order.
        Assert.Equal(["est-mine", "est-new-log"],
            board.EstimatingBoardControlViewModel.ItemsSource!.Cast<JobBoardModel>().Select(j => j.Name));

        // Switching to all jobs adds Other's and the unassigned jobs, but est-old-log stays out
        // here too.
        board.ViewingAllJobsCommand.Execute(null);

        Assert.False(board.IsViewingMyJobs);
        Assert.Equal(["est-mine", "est-new-log", "est-other"], Names(board.JobBoardEstimating));
        Assert.Equal(["app-mine", "app-nobody"], Names(board.JobBoardApprovalDrawings));
        Assert.Equal(["det-mine", "det-other"], Names(board.JobBoardDetailing));
        Assert.Empty(h.Dialogs.Errors);
    }

    [Fact]
    public async Task Edit_moves_a_job_within_its_board_and_history_shows_the_stays()
    {
        var job = Seed.Board(JobBoardStatus.AwaitingCustomerApproval, Harness.Me, name: "24-001_Acme");
        await using var h = await StartBoardAsync(job);
        await h.SignInAsync();
        var board = h.Get<JobBoardViewModel>();
        await board.GetJobBoardListInitiallyCommand.RunAsync();
        var due = DateTime.Today.AddDays(20);

        IEnumerable<string>? offered = null;
        // Re-hosts the edit dialog with a script that records the statuses offered, picks a new
        // status and due date, and saves.
        h.Dialogs.Host<JobBoardEditViewModel>("JobBoardEditView", async edit =>
        {
            offered = edit.FilteredStatuses!.ToList();
            edit.SelectedStatusDescription = "Approval Drawings Adjustments Requested";
            edit.ProjectDue = due;
            await edit.SaveCommand.RunAsync();
        });
        await board.EditJobBoardCommand.RunAsync(board.JobBoardApprovalDrawings.Single());

        // The offered statuses include approval-drawing statuses but not detailing ones.
        Assert.Contains("Approval Drawings Awaiting Customer Approval", offered!);
        Assert.DoesNotContain("Detailing In Progress", offered!);
        // The portal's stored record has the new status and due date, and the assignee is
        // unchanged.
        var saved = h.Read<JobBoardDto>("jobboard").Single();
        Assert.Equal(JobBoardStatus.AdjustmentsRequested, saved.Status);
        Assert.Equal(due, saved.ProjectDue);
        Assert.Equal(Harness.Me, saved.AssignedTo);
        // OK reloads the board from the portal.
        Assert.Equal(JobBoardStatus.AdjustmentsRequested, board.JobBoardApprovalDrawings.Single().Status);

        // History is opened on the reloaded job, and it lists one entry: the status the job was
        // moved to.
        await board.HistoryJobBoardCommand.RunAsync(board.JobBoardApprovalDrawings.Single());

        var history = h.Dialogs.Opened<BraleRa.Wpf.ViewModel.JobBoardHistoryViewModel>();
        Assert.Equal(["Approval Drawings Adjustments Requested"], history.JobBoardLogModel!.Select(l => l.StatusDescriptionHistory));
        Assert.Empty(h.Dialogs.Errors);
    }

    [Fact]
    public async Task Open_passes_the_folder_to_the_job_opening_and_shows_its_failure()
    {
        // The board points at SoldJob, so Me is allowed to open it.
        var job = Seed.Board(JobBoardStatus.Detailing, Harness.Me, SoldJob);
        await using var h = await StartBoardAsync(job);
        await h.SignInAsync();
        var board = h.Get<JobBoardViewModel>();
        await board.GetJobBoardListInitiallyCommand.RunAsync();

        // The first open gets the default success answer. The answer is then switched to an error,
        // so the second open must show that message.
        await board.OpenJobCommand.RunAsync(board.JobBoardDetailing.Single());
        h.Opening.Answer = JobOpenResult.ErrorResult("Job folder 24-001 is owned by another user.");
        await board.OpenJobCommand.RunAsync(board.JobBoardDetailing.Single());

        // Both calls hand the board's FolderId to the opening service, including the one that
        // fails.
        Assert.Equal([job.FolderId, job.FolderId], h.Opening.Opened);
        Assert.Equal(["Job folder 24-001 is owned by another user."], h.Dialogs.Errors);
    }

    /// <summary>The Open button: an administrator opens any job, others only sold ones.</summary>
    [Theory]
    [InlineData("me", true, true)]
    [InlineData("me", false, false)]
    [InlineData("admin", false, true)]
    public async Task Only_an_administrator_may_open_a_job_not_sold(string user, bool sold, bool allowed)
    {
        // Cases: Me with a sold job may open it, Me with an unsold job may not, and the admin may
        // open the unsold job.
        await using var h = await StartBoardAsync(Seed.Board(JobBoardStatus.Estimating, null, sold ? SoldJob : UnsoldJob));
        await h.SignInAsync(user);
        var board = h.Get<JobBoardViewModel>();
        // All-jobs view, because the seeded board is unassigned and would not appear under my
        // jobs.
        board.ViewingAllJobsCommand.Execute(null);
        await board.GetJobBoardListInitiallyCommand.RunAsync();

        Assert.Equal(allowed, board.JobBoardEstimating.Single().IsAllowToOpen);
    }

    public enum BoardFault { EmptyBoard, PortalDown, EditWithoutJob, HistoryWithoutJob }

    [Theory]
    [InlineData(BoardFault.EmptyBoard, "There are no Job Board records.")]
    [InlineData(BoardFault.PortalDown, "Failed to refresh Job Board - ")]
    [InlineData(BoardFault.EditWithoutJob, "Please select a job board to edit.")]
    [InlineData(BoardFault.HistoryWithoutJob, "Something went wrong, please contact support.")]
    public async Task Board_reports_what_it_cannot_do(BoardFault fault, string message)
    {
        await using var h = await StartBoardAsync();
        await h.SignInAsync();
        var board = h.Get<JobBoardViewModel>();

        // The faults are an empty board on refresh, a refresh after the portal is stopped, Edit
        // with no job, and History given a plain string instead of a board model.
        switch (fault)
        {
            case BoardFault.EmptyBoard:
                await board.RefreshJobBoardCommand.RunAsync();
                break;
            case BoardFault.PortalDown:
                await h.StopPortalAsync();
                await board.RefreshJobBoardCommand.RunAsync();
                break;
            case BoardFault.EditWithoutJob:
                await board.EditJobBoardCommand.RunAsync(null);
                break;
            case BoardFault.HistoryWithoutJob:
                await board.HistoryJobBoardCommand.RunAsync("24-001");
                break;
        }

        // Each fault shows exactly one error starting with its message, with PortalDown's followed
        // by the failure detail. The estimating board stays empty in every case.
        Assert.StartsWith(message, Assert.Single(h.Dialogs.Errors));
        Assert.Empty(board.JobBoardEstimating);
    }

    /// <summary>The assignee box of the edit dialog is off while a job is still being sold.</summary>
    [Theory]
    [InlineData(JobBoardStatus.RFQ, false)]
    [InlineData(JobBoardStatus.Estimating, true)]
    public void Assignee_is_editable_once_the_job_is_past_the_sale(JobBoardStatus status, bool enabled)
    {
        // Tests the converter directly: RFQ turns the assignee box off, and Estimating turns it
        // on.
        Assert.Equal(enabled, new JobBoardStatusToIsEnabledConverter().Convert(status, typeof(bool), null!, null!));
    }
}
