using System.Diagnostics.CodeAnalysis;
using PlaylistCopy.Ioc;

namespace PlaylistCopy.ViewModels
{
	/// <summary>
	/// A service used by Xaml markup extensions to reolve viewmodel instances.
	/// </summary>
	public class ViewModelLocatorService
	{
		/// <summary>
		/// IoC container.
		/// </summary>
		private readonly Container container;

		public ViewModelLocatorService()
		{
			// Each locator builds its own Container, so separate locator resources do not share
			// instances.
			this.container = new Container();
		}

		#region VM resolvers

		/// <summary>
		/// Each read resolves from the container. Whether it returns a new or a shared instance
		/// depends on the registration.
		/// </summary>
		[SuppressMessage("Gendarme.Rules.Design", "PropertiesShouldNotBeReadOnlyRule")]
		public IMainWindowVm MainWindowVm
		{
			get { return this.container.Resolve<IMainWindowVm>(); }
		}

		[SuppressMessage("Gendarme.Rules.Design", "PropertiesShouldNotBeReadOnlyRule")]
		public ISummaryWindowVm SummaryWindowVm
		{
			get { return this.container.Resolve<ISummaryWindowVm>(); }
		}

		[SuppressMessage("Gendarme.Rules.Design", "PropertiesShouldNotBeReadOnlyRule")]
		public IAboutWindowVm AboutWindowVm
		{
			get { return this.container.Resolve<IAboutWindowVm>(); }
		}

		#endregion

		/// <summary>
		/// Resolves a service using the IoC container.
		/// </summary>
		/// <typeparam name="T">The service type to resolve</typeparam>
		public T Resolve<T>()
		{
			// Used by WindowFactory to reach services that are not viewmodels.
			return this.container.Resolve<T>();
		}
	}
}
