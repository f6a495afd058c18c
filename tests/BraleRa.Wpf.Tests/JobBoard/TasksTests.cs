// The job's tasks (TasksViewModel and the task dialog) over tasks?jobId=, POST task,
// PUT and DELETE task/{id}.
namespace BraleRa.Wpf.Tests.JobBoard;

public class TasksTests
{
    /// <summary>
    /// The opened job's id. A task for another job is seeded alongside to check that only this
    /// job's tasks are listed.
    /// </summary>
    private static readonly Guid ThisJob = Guid.NewGuid();

    /// <summary>
    /// A task created a day ago for the given job, with job number 24-001.
    /// </summary>
    private static TaskDto Task(string content, Guid job) => new()
    {
        Id = Guid.NewGuid(), Content = content, JobLogicalId = job, JobNumber = "24-001", CreateDate = DateTime.UtcNow.AddDays(-1),
    };

    /// <summary>
    /// Seeds the tasks, signs in and opens ThisJob before the view model is resolved. The caller
    /// must dispose the harness.
    /// </summary>
    private static async Task<(Harness, TasksViewModel)> OpenTasksAsync(params TaskDto[] tasks)
    {
        var h = await Harness.StartAsync(seed => seed.Write("tasks", tasks));
        await h.SignInAsync();
        h.Job.Open(ThisJob, Guid.NewGuid().ToString());
        return (h, h.Get<TasksViewModel>());
    }

    [Fact]
    public async Task A_task_created_before_the_list_loads_is_listed()
    {
        // GetDataAsync is never called here, so the create command itself must put the new task
        // into the list.
        var (h, tasks) = await OpenTasksAsync();
        await using var _ = h;
        h.Dialogs.Host<TaskEditViewModel>("TaskEditView", async edit =>
        {
            edit.Content = "order sheeting";
            edit.DueDate = DateTime.Today.AddDays(3);
            // People includes the portal's users, and choosing Mia Estimator makes Me the task's
            // target.
            edit.AssignedTo = edit.People!.Single(p => p.FullName == "Mia Estimator");
            await edit.SaveCommand.RunAsync();
        });
        await tasks.CreateTaskCommand.RunAsync();

        Assert.Equal(["order sheeting"], tasks.TasksView!.Cast<TaskModel>().Select(t => t.Content));
        Assert.Empty(h.Dialogs.Errors);
    }

    [Fact]
    public async Task Tasks_are_listed_created_edited_completed_and_deleted()
    {
        var (h, tasks) = await OpenTasksAsync(Task("check anchor bolts", ThisJob), Task("other job's task", Guid.NewGuid()));
        await using var _ = h;

        // Only ThisJob's task is listed, while the other job's task stays out.
        await tasks.GetDataAsync();
        Assert.Equal(["check anchor bolts"], tasks.TaskList!.Select(t => t.Content));

        var due = DateTime.Today.AddDays(3);
        h.Dialogs.Host<TaskEditViewModel>("TaskEditView", async edit =>
        {
            edit.Content = "order sheeting";
            edit.DueDate = due;
            edit.AssignedTo = edit.People!.Single(p => p.FullName == "Mia Estimator");
            await edit.SaveCommand.RunAsync();
        });
        await tasks.CreateTaskCommand.RunAsync();

        var created = h.Read<TaskDto>("tasks").Single(t => t.Content == "order sheeting");
        // The created task carries the job's id and number, the assignee's id and name, the due
        // date, and is not completed.
        Assert.Equal((ThisJob, "24-001", Harness.Me, "Mia Estimator", due, false),
            (created.JobLogicalId, created.JobNumber, created.TargetLogicalId, created.TargetFullName, created.DueDate, created.Completed));
        // The list entry takes the id the portal assigned.
        Assert.Equal(created.Id, tasks.TaskList.Single(t => t.Content == "order sheeting").Id);

        string? shownAssignee = null;
        // The edit dialog must come up showing the current assignee, and only the content is
        // changed.
        h.Dialogs.Host<TaskEditViewModel>("TaskEditView", async edit =>
        {
            shownAssignee = edit.AssignedTo?.FullName;
            edit.Content = "order sheeting and trim";
            await edit.SaveCommand.RunAsync();
        });
        await tasks.EditTaskCommand.RunAsync(tasks.TaskList.Single(t => t.Id == created.Id));
        Assert.Equal("Mia Estimator", shownAssignee);
        Assert.Equal("order sheeting and trim", h.Read<TaskDto>("tasks").Single(t => t.Id == created.Id).Content);
        Assert.Contains(tasks.TaskList, t => t.Content == "order sheeting and trim");

        var first = tasks.TaskList.Single(t => t.Content == "check anchor bolts");
        // Completing through UpdateTaskCommand stores Completed and also sets a CompletedDate.
        first.Completed = true;
        await tasks.UpdateTaskCommand.RunAsync(first);
        var completed = h.Read<TaskDto>("tasks").Single(t => t.Id == first.Id);
        Assert.True(completed.Completed);
        Assert.NotNull(completed.CompletedDate);

        // Delete asks one confirmation. The rig's default answer lets it go ahead, so the task
        // leaves both the list and the portal.
        await tasks.DeleteTaskCommand.RunAsync(first);

        Assert.Single(h.Dialogs.Shown, s => s.Name == "ConfirmationDialogView");
        Assert.Equal(["order sheeting and trim"], tasks.TaskList.Select(t => t.Content));
        Assert.DoesNotContain(h.Read<TaskDto>("tasks"), t => t.Id == first.Id);
        Assert.Empty(h.Dialogs.Errors);
    }

    public enum TaskFault { RefreshWithoutJob, CreateWithoutJob, DeleteDeclined, DeleteGoneTask }

    [Theory]
    [InlineData(TaskFault.RefreshWithoutJob, "Failed to retrieve Job ID. Refresh task canceled.")]
    [InlineData(TaskFault.CreateWithoutJob, "Failed to retrieve Job ID. Task creation disabled.")]
    [InlineData(TaskFault.DeleteDeclined, null)]
    [InlineData(TaskFault.DeleteGoneTask, "Failed to delete task.")]
    public async Task Tasks_report_what_they_cannot_do(TaskFault fault, string? message)
    {
        var kept = Task("check anchor bolts", ThisJob);
        var (h, tasks) = await OpenTasksAsync(kept);
        await using var _ = h;

        // RefreshWithoutJob clears the job id, CreateWithoutJob clears the job data,
        // DeleteDeclined answers No, and DeleteGoneTask deletes an id the portal does not have.
        switch (fault)
        {
            case TaskFault.RefreshWithoutJob:
                h.Job.JobLogicalId = null;
                await tasks.RefreshTaskListCommand.RunAsync();
                break;
            case TaskFault.CreateWithoutJob:
                h.Job.Data = null!;
                await tasks.CreateTaskCommand.RunAsync();
                break;
            case TaskFault.DeleteDeclined:
                h.Dialogs.Press = "No";
                await tasks.DeleteTaskCommand.RunAsync(new TaskModel { Id = kept.Id });
                break;
            case TaskFault.DeleteGoneTask:
                await tasks.DeleteTaskCommand.RunAsync(new TaskModel { Id = Guid.NewGuid() });
                break;
        }

        // A declined delete shows no error, and each other fault shows one message. The seeded
        // task survives in every case, and no edit dialog opens.
        Assert.Equal(message is null ? [] : [message], h.Dialogs.Errors);
        Assert.Equal([kept.Id], h.Read<TaskDto>("tasks").Select(t => t.Id));
        Assert.DoesNotContain(h.Dialogs.Shown, s => s.Name == "TaskEditView");
    }
}
