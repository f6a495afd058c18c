/*
 * Through CallerMemberName, Engage and Release receive the calling member's name automatically;
 * IsLoading and Counter expose the spinner's state.
 */
using System.Runtime.CompilerServices;

namespace BraleRa.Wpf.Services
{
    public interface ISpinnerService
    {
        Task Engage([CallerMemberName] string caller = "");

        Task Release([CallerMemberName] string caller = "");

        bool IsLoading { get; }

        int Counter { get; }
    }
}
