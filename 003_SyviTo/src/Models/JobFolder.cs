/*
 * Builds a job record for a dealer code and job number. Its history starts with one initial commit
 * scanned from a directory, and commits are stored under their own Id.
 */
using System;
using System.Collections.Generic;

namespace SyviTo.Models;

public class JobFolder
{    
    public Guid Id { get; set; } = Guid.NewGuid();
    public string DealerCode { get; set; } = string.Empty;
    public string JobNumber { get; set; } = string.Empty;
    public Dictionary<Guid, JobCommit> Commits { get; set; } = new Dictionary<Guid, JobCommit>();

    public static JobFolder CreateFromPath(string path, string author, string dealerCode, string jobNumber)
    {
        JobFolder job = new ()
        {
            DealerCode = dealerCode,
            JobNumber = jobNumber
        };
        JobCommit commit = JobCommit.InitialCommit(path, author);
        job.Commits.Add(commit.Id, commit);

        return job;
    }
}
