using PlaylistCopy.Logging;
using PlaylistCopy.ViewModels;

namespace PlaylistCopy.Helpers.Windows
{
	/// <summary>
	/// Fills the summary window before it is shown.
	/// </summary>
	public interface ISummaryWindowOptions
	{
		void Logs(BufferedLogger logger);

		void Status(SummaryStatus status);

		void ShowDialog();
	}
}
