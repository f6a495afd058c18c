/*
 * Record of a cloud file's details and its review, issue and check-out state, built from a
 * CloudFile.
 */
using System;
using ALTENOR.Data.Business;

namespace ALTENOR.Common.Dto
{
    [Serializable]
    public record FileDto(
    Guid Id,
    string Name,
    DateTime ModifiedOn,
    Guid ModifiedBy,
    string Status,
    Guid? IssuedTo,
    Guid? ReviewedBy,
    DateTime? ReviewedOn,
    Guid? CheckedOutBy,
    string Md5,
    DateTime? Deleted,
    Guid? FolderId,
    bool IsReadOnly)
    {
        /// <summary>
        /// For serializers only: the error-level Obsolete attribute blocks direct calls at compile
        /// time, and strings start empty rather than null.
        /// </summary>
        [Obsolete("For serialization only", true)]
        [System.Text.Json.Serialization.JsonConstructor]
        private FileDto()
            : this(default, string.Empty, default, default, string.Empty, default, default, default, default, string.Empty, default, default, false)
        {
        }

        /// <summary>
        /// Copies each CloudFile property into the matching positional parameter, in declared
        /// order.
        /// </summary>
        public FileDto(CloudFile file)
            : this(file.Id, file.Name, file.ModifiedOn, file.ModifiedBy, file.Status, file.IssuedTo, file.ReviewedBy, file.ReviewedOn, file.CheckedOutBy, file.Md5, file.Deleted, file.FolderId, file.IsReadOnly)
        {
        }
    }
}
