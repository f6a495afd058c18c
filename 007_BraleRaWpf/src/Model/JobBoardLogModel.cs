/*
 * Records one stay of a job on the job board: the status it held, when it entered and left, and
 * who it was assigned to. Instance makes a field-by-field copy. StatusDescriptionHistory builds a
 * readable label from the status enum's Description attribute and an optional category attribute
 * found through reflection.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Enums;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

namespace BraleRa.Wpf.Model;

public class JobBoardLogModel : BaseModel
{
    private Guid _id;
    private Guid _jobBoardId;
    private JobBoardStatus _status;
    private DateTime _enteredOn;
    private DateTime? _exitedOn;
    private Guid? _assignedTo;
    public JobBoardLogModel()
    {
    }

    public Guid Id
    {
        get => _id;
        set => SetProperty(ref _id, value);
    }

    public Guid JobBoardId
    {
        get => _jobBoardId;
        set => SetProperty(ref _jobBoardId, value);
    }

    public JobBoardStatus Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    public DateTime EnteredOn
    {
        get => _enteredOn;
        set => SetProperty(ref _enteredOn, value);
    }

    public DateTime? ExitedOn
    {
        get => _exitedOn;
        set => SetProperty(ref _exitedOn, value);
    }

    public Guid? AssignedTo
    {
        get => _assignedTo;
        set => SetProperty(ref _assignedTo, value);
    }

    /// <summary>
    /// Each field is copied through its public setter, so every assignment goes through
    /// SetProperty, and the copy has the same Id as the original.
    /// </summary>
    public JobBoardLogModel Instance()
    {
        return new JobBoardLogModel
        {
            Id = Id,
            JobBoardId = JobBoardId,
            Status = Status,
            EnteredOn = EnteredOn,
            ExitedOn = ExitedOn,
            AssignedTo = AssignedTo
        };
    }

    public string StatusDescriptionHistory
    {
        get
        {

            // Status must be a defined enum member, because GetField looks the field up by the
            // name that ToString returns.
            var fi = Status.GetType().GetField(Status.ToString())!;

            var attributes = fi.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
            var attribs = fi.GetCustomAttributes(typeof(Attribute), false) as Attribute[];

            // Get the description attribute if exists
            var description = attributes?.Length > 0 ? attributes[0].Description : Status.ToString();

            // Iterate through all attributes to find the custom attribute 'JobBoardStatusCategory'
            var categoryAttribute = string.Empty;
            // For example, a category of "InShop" with the description "Cutting" becomes "In Shop
            // Cutting". When there is no category attribute, only the description is returned, or
            // the enum name if no description exists.
            foreach (var attribute in attribs!)
            {
                // The attribute is matched by its type name rather than its type, so any attribute
                // with that name qualifies, and it must expose a Category property.
                if (attribute.GetType().Name != "JobBoardStatusCategoryAttribute") continue;
                categoryAttribute = attribute.GetType().GetProperty("Category")!.GetValue(attribute)!.ToString()!;
                break;
            }
            // Split the PascalCase category into phrases
            categoryAttribute = Regex.Replace(categoryAttribute, "(?<!^)([A-Z])", " $1");
            // Combine the category and the description attribute
            return !string.IsNullOrEmpty(categoryAttribute) ? $"{categoryAttribute} {description}" : description;
        }
    }
}
