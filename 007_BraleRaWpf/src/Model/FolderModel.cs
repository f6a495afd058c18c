/*
 * Describes a job folder: its files, owner, company, sync time, sale type, tags and link fields,
 * each set through SetProperty. Setting LastBuildingDescription also raises a change for the
 * computed LastBuildingDescriptionDisplayText, so views bound to the bracketed form stay current.
 * JobDataModel extends a folder with job status, its job board history and shipping figures.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Enums;

namespace BraleRa.Wpf.Model;

public class FolderModel : BaseModel
{
    private Guid _id;
    public Guid Id
    {
        get => _id;
        set => SetProperty(ref _id, value);
    }

    private string _name = string.Empty;
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    /// <summary>
    /// Files starts as an empty array, so it can be enumerated without a null check. Only replacing
    /// the whole array goes through SetProperty, and changing an element inside it does not.
    /// </summary>
    private FileModel[] _files = [];
    public FileModel[] Files
    {
        get => _files;
        set => SetProperty(ref _files, value);
    }

    private Guid? _ownedBy;
    public Guid? OwnedBy
    {
        get => _ownedBy;
        set => SetProperty(ref _ownedBy, value);
    }

    private DateTime? _ownedByDate;
    public DateTime? OwnedByDate
    {
        get => _ownedByDate;
        set => SetProperty(ref _ownedByDate, value);
    }

    private Guid? _jobLogicalId;
    public Guid? JobLogicalId
    {
        get => _jobLogicalId;
        set => SetProperty(ref _jobLogicalId, value);
    }

    private Guid _companyId;
    public Guid CompanyId
    {
        get => _companyId;
        set => SetProperty(ref _companyId, value);
    }

    private DateTime _lastSync;
    public DateTime LastSync
    {
        get => _lastSync;
        set => SetProperty(ref _lastSync, value);
    }

    private Guid? _lastModifiedBy;
    public Guid? LastModifiedBy
    {
        get => _lastModifiedBy;
        set => SetProperty(ref _lastModifiedBy, value);
    }

    private SoldType _soldType;
    public SoldType SoldType
    {
        get => _soldType;
        set => SetProperty(ref _soldType, value);
    }

    private string _projectName = string.Empty;
    public string ProjectName
    {
        get => _projectName;
        set => SetProperty(ref _projectName, value);
    }

    private string _tags = string.Empty;
    public string Tags
    {
        get => _tags;
        set => SetProperty(ref _tags, value);
    }

    private string _jobSheetQuoteUrl = string.Empty;
    public string JobSheetQuoteUrl
    {
        get => _jobSheetQuoteUrl;
        set => SetProperty(ref _jobSheetQuoteUrl, value);
    }

    private string _lastBuildingDescription = string.Empty;
    public string LastBuildingDescription
    {
        get => _lastBuildingDescription;
        set
        {
            SetProperty(ref _lastBuildingDescription, value);

            // Notify that LastBuildingDescriptionDisplayText has changed
            RaisePropertyChanged(nameof(LastBuildingDescriptionDisplayText));
        }
    }

    /// <summary>
    /// For example, "40x60 shop" becomes "[40x60 shop]". A null or empty description gives an empty
    /// string, so bare brackets never appear.
    /// </summary>
    public string LastBuildingDescriptionDisplayText => !string.IsNullOrEmpty(LastBuildingDescription)
        ? $"[{LastBuildingDescription}]"
        : string.Empty;

    /// <summary>
    /// FileCount is stored on its own, and nothing in this class keeps it equal to Files.Length.
    /// </summary>
    private int _fileCount;
    public int FileCount
    {
        get => _fileCount;
        set => SetProperty(ref _fileCount, value);
    }

    private bool _hasDxfFile;
    public bool HasDxfFile
    {
        get => _hasDxfFile;
        set => SetProperty(ref _hasDxfFile, value);
    }

    /// <summary>
    /// AssemblyUrl and BomUrl have no initializer, so they start as null, unlike the other strings
    /// here, which start empty.
    /// </summary>
    private string _assemblyUrl;
    public string AssemblyUrl
    {
        get => _assemblyUrl;
        set => SetProperty(ref _assemblyUrl, value);
    }

    private string _bomUrl;
    public string BomUrl
    {
        get => _bomUrl;
        set => SetProperty(ref _bomUrl, value);
    }
}

public partial class JobDataModel : FolderModel
{
    public JobStatus Status { get; set; }
    /// <summary>
    /// JobBoardLog has no initializer and stays null until it is assigned. ShippedWeight is
    /// unsigned, so it cannot hold a negative value.
    /// </summary>
    public JobBoardLogModel[] JobBoardLog { get; set; }
    public uint ShippedWeight { get; set; }
    public DateTime? ShippedOn { get; set; }
}
