/*
 * Starts a process from a full ProcessStartInfo.
 */
using System.Diagnostics;

namespace BraleRa.Wpf.Model.Interfaces
{
    public interface IProcessWrapper
    {
        void Start(ProcessStartInfo processStartInfo);
    }
}
