namespace PlaylistCopy.Services
{
	/// <summary>
	/// Lets a work item report its progress and see a cancellation.
	/// </summary>
	public interface IWorkArguments
	{
		bool IsCancelling { get; }

		void ReportProgress(int percent, string text, string description);
	}
}
