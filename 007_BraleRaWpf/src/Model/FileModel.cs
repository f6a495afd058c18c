/*
 * Represents one drawing file as tracked both on the server and on local disk, with its issue,
 * review and check-out state alongside hashes and timestamps for each side. CreateFileModel builds
 * an instance from a local path, sets its status to "Unknown", and reads the file's write time and
 * MD5 through RefreshLocalFileMetadata. ToPatchDto packs only the workflow fields into a patch,
 * and Clone returns a typed copy through BaseModel.
 */
using BraleRa.Wpf.Infrastructure.Base;
using ALTENOR.Common.Dto;
using ALTENOR.Common.Infrastructure;
using System.IO;

namespace BraleRa.Wpf.Model;

public class FileModel : BaseModel
{
    public Guid Id { get; set; }
    private string _name = string.Empty;
    public string Name
    {
        get => _name;
        set => SetProperty(ref _name, value);
    }

    private string _path = string.Empty;
    public string Path
    {
        get => _path;
        set => SetProperty(ref _path, value);
    }

    /// <summary>
    /// These hashes and dates are plain auto-properties, so unlike the members backed by
    /// SetProperty, assigning them raises no change notification.
    /// </summary>
    public string ServerMd5 { get; set; } = string.Empty;
    public string LocalMd5 { get; set; } = string.Empty;
    public DateTime ModifiedOn { get; set; }
    private Guid _modifiedBy;
    public Guid ModifiedBy
    {
        get => _modifiedBy;
        set => SetProperty(ref _modifiedBy, value);
    }

    private string _status = string.Empty;
    public string Status
    {
        get => _status;
        set => SetProperty(ref _status, value);
    }

    private Guid? _issuedTo;
    public Guid? IssuedTo
    {
        get => _issuedTo;
        set => SetProperty(ref _issuedTo, value);
    }

    private Guid? _reviewedBy;
    public Guid? ReviewedBy
    {
        get => _reviewedBy;
        set => SetProperty(ref _reviewedBy, value);
    }

    public DateTime? ReviewedOn { get; set; }

    private Guid? _checkedOutBy;
    public Guid? CheckedOutBy
    {
        get => _checkedOutBy;
        set => SetProperty(ref _checkedOutBy, value);
    }
    public DateTime? Deleted { get; set; }

    public Guid? FolderId { get; set; }
    private bool _isReadOnly;
    public bool IsReadOnly
    {
        get => _isReadOnly;
        set => SetProperty(ref _isReadOnly, value);
    }

    private DateTime _localModifiedOn;
    public DateTime LocalModifiedOn
    {
        get => _localModifiedOn;
        set => SetProperty(ref _localModifiedOn, value);
    }

    private bool _isSelected;
    public bool IsSelected
    {
        get => _isSelected;
        set => SetProperty(ref _isSelected, value);
    }

    //methods
    public void RefreshLocalFileMetadata()
    {
        // If the file is missing, the earlier LocalModifiedOn and LocalMd5 values stay as they
        // were, so a new model for an absent path keeps the default date and an empty hash.
        if (!File.Exists(Path)) return;
        // The write time is taken in UTC, so comparisons against it must also use UTC.
        LocalModifiedOn = new FileInfo(Path).LastWriteTimeUtc;
        LocalMd5 = FileHelper.CalculateMd5OfFile(Path);
    }

    public static FileModel CreateFileModel(string filePath)
    {
        string fileName = System.IO.Path.GetFileName(filePath);

        var fileModel = new FileModel
        {
            Name = fileName,
            Path = filePath,
            Status = "Unknown"
        };
        fileModel.RefreshLocalFileMetadata();

        return fileModel;
    }

    public FilePatchDto ToPatchDto()
    {
        // Only the workflow fields go into the patch, while name, path, hashes, folder and
        // read-only flag stay local.
        return new FilePatchDto(Status, IssuedTo, ReviewedBy, ReviewedOn, CheckedOutBy);
    }

    public override FileModel Clone()
    {
        return (FileModel)base.Clone();
    }
}
