using System.Diagnostics;

namespace CoreUtils.Services
{
	/// <summary>
	/// Interface for process operations wrapper.
	/// </summary>
	public interface IProcessWrapper
	{
		/// <summary>
		/// Starts a new process with the specified start information.
		/// </summary>
		/// <param name="processStartInfo">The process start information.</param>
		void Start(ProcessStartInfo processStartInfo);
	}
}
