/*
 * The outcome that SummaryWindowOptions passes to the summary window's viewmodel.
 */
namespace PlaylistCopy.ViewModels
{
	public enum SummaryStatus
	{
		Successfull,
		Error
	}
}
