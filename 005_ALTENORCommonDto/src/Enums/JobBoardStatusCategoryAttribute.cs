/*
 * Marks a job board status with the board it belongs to.
 */
using System;

namespace ALTENOR.Common.Enums
{
    [AttributeUsage(AttributeTargets.Field)]
    public class JobBoardStatusCategoryAttribute : Attribute
    {
        public JobBoardStatusCategoryAttribute(JobBoardStatusCategory category)
        {
            Category = category;
        }

        public JobBoardStatusCategory Category { get; }
    }
}
