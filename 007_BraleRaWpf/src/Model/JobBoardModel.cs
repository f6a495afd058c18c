/*
 * Wraps a job's board record for data binding, raising change notifications through
 * BaseModel.SetProperty, and holds the static helpers that turn a JobBoardStatus into display text
 * and back. Setting Status clears AssignedTo for three statuses and rebuilds the cached history
 * text. Setting StatusEntered refreshes the week-old flag and the cycle-time text. Display strings
 * take the form "<category> <description>", where the description comes from the enum field's
 * DescriptionAttribute and only the ApprovalDrawings category is spelled as two words.
 * GetStatusFromDescription parses that same form, so it and GetStatusesWithDescriptionsByCategory
 * have to change together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Enums;

namespace BraleRa.Wpf.Model
{
    /// <summary>
    /// Copies are made with Instance, which reapplies the values through the setters, so every side
    /// effect of Status and StatusEntered runs again on the copy.
    /// </summary>
    public class JobBoardModel : BaseModel
    {
        private Guid _id;
        private Guid _folderId;
        private Guid _jobLogicalId;
        private string _name;
        private JobBoardStatus _status;
        private DateTime _createDate;
        private Guid? _assignedTo;
        private DateTime? _projectDue;
        private DateTime? _statusDue;
        private DateTime? _statusEntered;
        /// <summary>
        /// Cached display text for Status. Only the Status setter recomputes it, and only when
        /// SetProperty reports a change, so it stays null until that first happens.
        /// </summary>
        private string _statusDescriptionHistory;
        /// <summary>
        /// Computed once when StatusEntered is assigned and never re-evaluated as time passes, so a
        /// model kept open for days keeps its old value until StatusEntered is set again.
        /// </summary>
        private bool _statusEnteredOlderThanAWeek;
        private SoldType _soldType;

        // Converts JobBoardListItemDto to JobBoardModel
        public static JobBoardModel FromJobBoardListItemDto(JobBoardListItemDto jobBoardExtensionDto)
        {
            // FromJobBoardDto accepts a JobBoardListItemDto, so the shared fields are mapped there
            // and only SoldType is added here; the plain DTO path leaves SoldType at its default.
            var model = FromJobBoardDto(jobBoardExtensionDto);
            model.SoldType = jobBoardExtensionDto.SoldType;
            return model;
        }

        // Static method to convert JobBoardDto to JobBoardModel
        public static JobBoardModel FromJobBoardDto(JobBoardDto jobBoard)
        {
            // Object initializers run in the written order, so Status is assigned before
            // AssignedTo. The Status setter may clear AssignedTo, but the DTO's AssignedTo is
            // written afterwards and survives; placing AssignedTo above Status would let the
            // clearing rule wipe it.
            return new JobBoardModel
            {
                Id = jobBoard.Id,
                FolderId = jobBoard.FolderId,
                JobLogicalId = jobBoard.JobLogicalId,
                Name = jobBoard.Name,
                Status = jobBoard.Status,
                CreateDate = jobBoard.CreateDate,
                AssignedTo = jobBoard.AssignedTo,
                ProjectDue = jobBoard.ProjectDue,
                StatusDue = jobBoard.StatusDue,
                StatusEntered = jobBoard.StatusEntered
            };
        }

        public Guid Id
        {
            get { return _id; }
            set { SetProperty(ref _id, value); }
        }

        public Guid FolderId
        {
            get { return _folderId; }
            set { SetProperty(ref _folderId, value); }
        }

        public Guid JobLogicalId
        {
            get { return _jobLogicalId; }
            set { SetProperty(ref _jobLogicalId, value); }
        }

        public string Name
        {
            get { return _name; }
            set { SetProperty(ref _name, value); }
        }

        public JobBoardStatus Status
        {
            get { return _status; }
            set
            {
                // The side effects below run only when SetProperty reports a changed value, so
                // assigning the same status again leaves AssignedTo and the history text
                // untouched.
                if (SetProperty(ref _status, value))
                {
                    // Clear assigned person for these statuses
                    if (_status is JobBoardStatus.EngineeringInProgress or JobBoardStatus.AwaitingFabOrderPlacement or JobBoardStatus.Failed)
                    {
                        // Entering EngineeringInProgress, AwaitingFabOrderPlacement or Failed
                        // drops the assignee; any other status keeps whoever is assigned.
                        AssignedTo = null;
                        RaisePropertyChanged(nameof(AssignedTo));
                    }

                    // status description history calculation trigger
                    _statusDescriptionHistory = GenerateStatusDescriptionHistory();
                    RaisePropertyChanged(nameof(StatusDescriptionHistory));

                    // Name itself does not change here; raising it makes bindings that read Name
                    // refresh after a status move.
                    RaisePropertyChanged(nameof(Name));
                }
            }
        }

        public DateTime CreateDate
        {
            get { return _createDate; }
            set { SetProperty(ref _createDate, value); }
        }

        public Guid? AssignedTo
        {
            get { return _assignedTo; }
            set { SetProperty(ref _assignedTo, value); }
        }

        public DateTime? ProjectDue
        {
            get { return _projectDue; }
            set { SetProperty(ref _projectDue, value); }
        }

        public DateTime? StatusDue
        {
            get { return _statusDue; }
            set { SetProperty(ref _statusDue, value); }
        }

        public DateTime? StatusEntered
        {
            get => _statusEntered;
            set
            {
                if (SetProperty(ref _statusEntered, value))
                {
                    // Calculate and update CurrentCycleTime
                    StatusEnteredOlderThanAWeek = _statusEntered.HasValue && (DateTime.UtcNow - _statusEntered.Value).TotalDays > 7;
                    RaisePropertyChanged(nameof(CurrentCycleTime));
                    RaisePropertyChanged(nameof(StatusEnteredOlderThanAWeek));
                }
            }
        }

        // Calculated property that doesn't use RaisePropertyChanged
        public string CurrentCycleTime
        {
            get
            {
                if (!StatusEntered.HasValue)
                    return string.Empty;

                var daysSinceEntered = (DateTime.UtcNow - StatusEntered.Value).TotalDays;
                // Recomputed on every read. Math.Round rounds halves to even by default, so 2.5
                // days shows "2 days" and 3.5 days shows "4 days", while a StatusEntered in the
                // future gives a negative count.
                var roundedDays = (int)Math.Round(daysSinceEntered);
                return $"{roundedDays} days";
            }
        }

        public SoldType SoldType
        {
            get => _soldType;
            set => SetProperty(ref _soldType, value);
        }

        public bool IsAllowToOpen
        {
            get
            {
                // A system administrator session may open any job. With no session or a non-admin
                // one, only jobs whose SoldType is something other than NotSold may be opened.
                var session = Services.AuthService.Instance.Session;
                if (session != null && session.IsSysAdmin)
                    return true;

                return SoldType != SoldType.NotSold;
            }
        }

        public JobBoardModel Instance()
        {
            // Builds a new model from the ten values that FromJobBoardDto maps plus SoldType, going through the
            // setters so the Status and StatusEntered side effects recompute on the copy.
            return new JobBoardModel
            {
                Id = Id,
                FolderId = FolderId,
                JobLogicalId = JobLogicalId,
                Name = Name,
                Status = Status,
                CreateDate = CreateDate,
                AssignedTo = AssignedTo,
                ProjectDue = ProjectDue,
                StatusDue = StatusDue,
                StatusEntered = StatusEntered,
                SoldType = SoldType
            };
        }

        public bool StatusEnteredOlderThanAWeek
        {
            get { return _statusEnteredOlderThanAWeek; }
            set
            {
                // Unlike the other setters, this one assigns and raises every time, even when the
                // value is unchanged.
                _statusEnteredOlderThanAWeek = value;
                RaisePropertyChanged(nameof(StatusEnteredOlderThanAWeek));
            }
        }

        public string StatusDescriptionHistory
        {
            get { return _statusDescriptionHistory; }
            set { SetProperty(ref _statusDescriptionHistory, value); }
        }

        // This method generates the full history text based on the Status, Category, and Description
        private string GenerateStatusDescriptionHistory()
        {
            // none if not set
            if (Status == JobBoardStatus.None)
            {
                // JobBoardStatus.None short-circuits to this literal text, skipping the attribute
                // lookup and the category prefix.
                return "None";
            }

            // get the status descriptor
            var field = Status.GetType().GetField(Status.ToString());
            // Reads the DescriptionAttribute on the enum field. A field without one falls back to
            // the member name, so an undecorated status still produces text.
            var descriptionAttributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            var statusDescription = descriptionAttributes != null && descriptionAttributes.Length > 0
                ? descriptionAttributes[0].Description
                : Status.ToString();

            // get the category of the status
            var statusCategory = GetCategory(Status);
            var statusCategoryStr = statusCategory.ToString();

            // if the category is none then return the status description
            if (statusCategoryStr == JobBoardStatusCategory.None.ToString())
            {
                // Statuses outside the three categories show only their description, with no
                // prefix. A categorized one gets the category text, e.g. a Detailing status
                // described as D yields "Detailing D".
                return statusDescription;
            }

            // get the formated category name
            var formattedCategoryName = FormatCategoryName(statusCategoryStr);

            // return the formatted category name + status description
            return formattedCategoryName + " " + statusDescription;
        }

        // Method to get the category of a JobBoardStatus
        public static JobBoardStatusCategory GetCategory(JobBoardStatus status)
        {
            // Maps each status to one of three workflow categories. Any status not listed,
            // including None, falls to JobBoardStatusCategory.None, and that result also decides
            // the prefix used in display text and the match in GetStatusFromDescription.
            return status switch
            {
                JobBoardStatus.AwaitingEstimatingAssignment
                    or JobBoardStatus.Estimating
                    or JobBoardStatus.AwaitingBomGeneration
                    or JobBoardStatus.AwaitingEngineering
                    or JobBoardStatus.EngineeringInProgress
                    or JobBoardStatus.EngineeringComplete
                    or JobBoardStatus.AdditionalWorkLog
                        => JobBoardStatusCategory.Estimating,

                JobBoardStatus.ApprovalDrawingsRequested
                    or JobBoardStatus.ApprovalDrawingsInProgress
                    or JobBoardStatus.AwaitingCustomerApproval
                    or JobBoardStatus.AdjustmentsRequested
                    or JobBoardStatus.Confirmed
                    or JobBoardStatus.Failed
                    or JobBoardStatus.AwaitingApprovalConformation
                        => JobBoardStatusCategory.ApprovalDrawings,

                JobBoardStatus.AwaitingDetailingAssignment
                    or JobBoardStatus.Detailing
                    or JobBoardStatus.ResolvingQMSIssues
                    or JobBoardStatus.DetailingComplete
                    or JobBoardStatus.AwaitingFabOrderPlacement
                    or JobBoardStatus.AdditionalWorkLogDetailing
                        => JobBoardStatusCategory.Detailing,

                _ => JobBoardStatusCategory.None,
            };
        }

        // Method to set the status and automatically set StatusEntered to UtcNow
        public void SetStatus(JobBoardStatus newStatus)
        {
            // Status is assigned first, so its setter's clearing and history refresh run before
            // the timestamp moves. StatusEntered is stamped even when the status is unchanged,
            // which restarts the cycle-time count and resets the week-old flag.
            Status = newStatus;
            StatusEntered = DateTime.UtcNow;
        }

        public static IEnumerable<string> GetStatusesWithDescriptionsByCategory(JobBoardStatusCategory category)
        {
            // && binds tighter than ||, so the filter reads (category is None and status is not
            // None) or (the status's own category equals category). Passing
            // JobBoardStatusCategory.None therefore lists every status, while passing a real
            // category lists only its members.
            return Enum.GetValues(typeof(JobBoardStatus))
                .Cast<JobBoardStatus>()
                .Where(status => category == JobBoardStatusCategory.None && status != JobBoardStatus.None || GetCategory(status) == category)
                .Select(status =>
                {
                    // format statusCategoryStr
                    var statusCategoryStr = GetCategory(status).ToString();
                    // Only ApprovalDrawings is reformatted; Estimating, Detailing and None are
                    // used as their member names. An uncategorized status described as D therefore
                    // becomes "None D", which GetStatusFromDescription maps back.
                    if (statusCategoryStr == JobBoardStatusCategory.ApprovalDrawings.ToString()) statusCategoryStr = FormatCategoryName(statusCategoryStr);

                    // get status description
                    var statusDescription = GetStatusDescription(status);

                    // A status whose description is exactly "None" turns into an empty string and
                    // is dropped by the next Where.
                    return statusDescription == "None" ? string.Empty : (statusCategoryStr + " " + statusDescription).Trim();
                })
                .Where(description => !string.IsNullOrEmpty(description));
        }

        public static string GetStatusDescription(JobBoardStatus status)
        {
            // Same lookup as in GenerateStatusDescriptionHistory: the first DescriptionAttribute
            // on the enum field, or the member name when there is none. It has no special case for
            // JobBoardStatus.None.
            var field = status.GetType().GetField(status.ToString());
            var descriptionAttributes = field.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            
            return descriptionAttributes is { Length: > 0 } ? descriptionAttributes[0].Description : status.ToString();
        }

        public static string FormatCategoryName(string categoryName)
        {
            // Turns a category member name into display text. Only ApprovalDrawings gets a space;
            // every other name, including unknown strings, passes through as given.
            return categoryName switch
            {
                nameof(JobBoardStatusCategory.ApprovalDrawings) => "Approval Drawings",

                _ => categoryName
            };
        }

        public static JobBoardStatus GetStatusFromDescription(string description)
        {
            // Split the description into category and status description
            var descriptionParts = description.Split(' ');

            // Splits on single spaces. A null description throws, and text of fewer than two
            // words, such as a bare description with no category, returns JobBoardStatus.None.
            if (descriptionParts.Length < 2)
            {
                return JobBoardStatus.None;
            }

            // Determine the category based on the first word (or two, depending on your naming convention)
            JobBoardStatusCategory category;
            string statusDescription;

            // The two-word "Approval Drawings" prefix is matched first, so the words from index 2
            // on form the description; e.g. "Approval Drawings D E" looks for a status in
            // ApprovalDrawings described as "D E".
            if (descriptionParts[0] == "Approval" && descriptionParts[1] == "Drawings")
            {
                category = JobBoardStatusCategory.ApprovalDrawings;
                statusDescription = string.Join(' ', descriptionParts.Skip(2)); // Skip "Approval Drawings"
            }
            else
            {
                category = descriptionParts[0] switch
                {
                    nameof(JobBoardStatusCategory.Estimating) => JobBoardStatusCategory.Estimating,
                    nameof(JobBoardStatusCategory.Detailing) => JobBoardStatusCategory.Detailing,
                    _ => JobBoardStatusCategory.None
                };
                // Any first word other than Estimating or Detailing, including "None", selects the
                // None category. The remaining words, rejoined with single spaces, must equal a
                // status description exactly, including case.
                statusDescription = string.Join(' ', descriptionParts.Skip(1));
            }

            // Find the corresponding JobBoardStatus by matching category and description
            var status = Enum.GetValues(typeof(JobBoardStatus))
                .Cast<JobBoardStatus>()
                .FirstOrDefault<JobBoardStatus>(s =>
                   GetCategory(s) == category && GetStatusDescription(s) == statusDescription);

            // When no status matches both category and description, FirstOrDefault yields
            // default(JobBoardStatus), the enum value zero.
            return status;
        }

        public static JobBoardStatus? GetJobBoardStatusFromString(string status)
        {
            // Scans the enum's public static fields, which are its members, and returns the first
            // whose JobBoardStatusCategoryAttribute names a category equal to the input, ignoring
            // case. Members without that attribute are skipped, and null means no match. The input
            // is compared against a category name, not a status name.
            foreach (var field in typeof(JobBoardStatus).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                var attribute = field.GetCustomAttribute<JobBoardStatusCategoryAttribute>();
                if (attribute != null && attribute.Category.ToString().Equals(status, StringComparison.OrdinalIgnoreCase))
                {
                    return (JobBoardStatus?)field.GetValue(null);
                }
            }
            return null;
        }

    }
}
