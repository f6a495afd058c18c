/*
 * Bindable task record: its text, its target by logical ID and full name, an optional job link by
 * logical ID and number, and creation, due and completion dates. FromTaskDto maps a TaskDto onto a
 * new model, and Instance makes a detached copy with the same ten values; both go through the
 * setters.
 */
using BraleRa.Wpf.Infrastructure.Base;
using System;
using ALTENOR.Common.Dto;

namespace BraleRa.Wpf.Model
{
    public class TaskModel : BaseModel
    {
        private Guid _id;
        private string _content;
        private Guid? _targetLogicalId;
        private string _targetFullName;
        private Guid? _jobLogicalId;
        private string _jobNumber;
        private DateTime _createDate;
        private bool _completed;
        private DateTime? _completedDate;
        private DateTime? _dueDate;

        /// <summary>
        /// Every field is copied as is, with no value derived or checked, so a completed task may
        /// arrive with no completion date.
        /// </summary>
        public static TaskModel FromTaskDto(TaskDto task)
        {
            return new TaskModel
            {
                Id = task.Id,
                Content = task.Content,
                TargetLogicalId = task.TargetLogicalId,
                TargetFullName = task.TargetFullName,
                JobLogicalId = task.JobLogicalId,
                JobNumber = task.JobNumber,
                CreateDate = task.CreateDate,
                Completed = task.Completed,
                CompletedDate = task.CompletedDate,
                DueDate = task.DueDate
            };
        }
        /// <summary>
        /// Editing the copy leaves the original unchanged, since Guid, DateTime and bool values are
        /// copied and strings are immutable.
        /// </summary>
        public TaskModel Instance()
        {
            return new TaskModel
            {
                Id = Id,
                Content = Content,
                TargetLogicalId = TargetLogicalId,
                TargetFullName = TargetFullName,
                JobLogicalId = JobLogicalId,
                JobNumber = JobNumber,
                CreateDate = CreateDate,
                Completed = Completed,
                CompletedDate = CompletedDate,
                DueDate = DueDate
            };
        }

        public Guid Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public string Content
        {
            get { return _content; }
            set { SetProperty(ref _content, value); }
        }

        /// <summary>
        /// Nullable, so a task need not have a target; likewise JobLogicalId allows a task with no
        /// job.
        /// </summary>
        public Guid? TargetLogicalId
        {
            get { return _targetLogicalId; }
            set { SetProperty(ref _targetLogicalId, value); }
        }

        public string TargetFullName
        {
            get { return _targetFullName; }
            set { SetProperty(ref _targetFullName, value); }
        }

        public Guid? JobLogicalId
        {
            get { return _jobLogicalId; }
            set { SetProperty(ref _jobLogicalId, value); }
        }

        public string JobNumber
        {
            get { return _jobNumber; }
            set { SetProperty(ref _jobNumber, value); }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { SetProperty(ref _createDate, value); }
        }

        /// <summary>
        /// Completed and CompletedDate are independent: setting one does not change the other, so
        /// callers updating completion set both.
        /// </summary>
        public bool Completed
        {
            get { return _completed; }
            set { SetProperty(ref _completed, value); }
        }

        public DateTime? CompletedDate
        {
            get { return _completedDate; }
            set { SetProperty(ref _completedDate, value); }
        }

        /// <summary>
        /// Nullable, so a task may have no due date, unlike CreateDate, which always holds a value.
        /// </summary>
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set { SetProperty(ref _dueDate, value); }
        }
    }
}
