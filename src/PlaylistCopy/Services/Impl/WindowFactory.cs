/*
 * Tracks views flagged with the IsRegisteredView attached property, so that a view model can later
 * be traced back to the Window hosting its view. That window becomes the owner of new summary and
 * about windows. Setting the property to true registers the view with the factory resolved from
 * the application's ViewModelLocator resource; a view not yet inside a window is registered once
 * it raises Loaded. When an owning window closes, the registered views inside it are dropped.
 * Views are kept in a set, so a view registered twice is stored once.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using PlaylistCopy.Helpers.Windows;
using PlaylistCopy.Helpers.Windows.Implementations;
using PlaylistCopy.ViewModels;
using PlaylistCopy.Views;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// A window factory that handles a windows lifecyle.
	/// </summary>
	internal class WindowFactory : IWindowFactory
	{
		public static ViewModelLocatorService LocatorService
		{
			// Returns null when the resource is missing or has another type; the property-changed
			// handler then does nothing.
			get { return Application.Current.Resources["ViewModelLocator"] as ViewModelLocatorService; }
		}

		public static readonly DependencyProperty IsRegisteredViewProperty =
			DependencyProperty.RegisterAttached("IsRegisteredView", typeof(bool), typeof(DialogService),
			new UIPropertyMetadata(IsRegisteredViewPropertyChanged));
		
		private readonly HashSet<FrameworkElement> views;

		public WindowFactory()
		{
			this.views = new HashSet<FrameworkElement>();
		}

		public ReadOnlyCollection<FrameworkElement> Views
		{
			// Returns a snapshot copy, so views registered later do not appear in a result taken
			// earlier.
			get { return new ReadOnlyCollection<FrameworkElement>(this.views.ToList()); }
		}

		public void Register(FrameworkElement view)
		{
			var owner = GetOwner(view);

			// Until a view is loaded into a visual tree, Window.GetWindow finds no window, so
			// registration waits for the Loaded event.
			if (owner == null)
			{
				view.Loaded += this.LateRegister;
				return;
			}

			owner.Closed += this.OwnerClosed;
			this.views.Add(view);
		}

		public void Unregister(FrameworkElement view)
		{
			this.views.Remove(view);
		}

		public ISummaryWindowOptions CreateSummaryWindow(object ownerViewModel)
		{
			var vm = LocatorService.SummaryWindowVm;
			var window = new SummaryWindow
			{
				DataContext = vm,
				Owner = this.FindOwnerWindow(ownerViewModel)
			};
			
			// Closing is driven from the view model: its Close command invokes this handler, which
			// closes the window.
			vm.CloseRequest = (o, e) => window.Close();
			
			return new SummaryWindowOptions(window);
		}

		public IAboutWindowOptions CreateAboutWindow(object ownerViewModel)
		{
			var vm = LocatorService.AboutWindowVm;
			var window = new AboutWindow
			{
				DataContext = vm,
				Owner = this.FindOwnerWindow(ownerViewModel)
			};

			vm.CloseReqest += (o, e) => window.Close();

			return new AboutWindowOptions(window);
		}
		

		public static bool GetIsRegisteredView(FrameworkElement target)
		{
			return (bool)target.GetValue(IsRegisteredViewProperty);
		}

		public static void SetIsRegisteredView(FrameworkElement target, bool value)
		{
			target.SetValue(IsRegisteredViewProperty, value);
		}

		private static void IsRegisteredViewPropertyChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
		{
			if (DesignerProperties.GetIsInDesignMode(target))
			{
				return;
			}

			var view = target as FrameworkElement;

			if (view == null)
			{
				return;
			}

			if (LocatorService == null)
			{
				return;
			}

			var newValue = (bool)e.NewValue;

			if (newValue)
			{
				LocatorService.Resolve<IWindowFactory>().Register(view);
			}
			else 
			{
				LocatorService.Resolve<IWindowFactory>().Unregister(view);
			}
		}

		private static Window GetOwner(DependencyObject view)
		{
			return view as Window ?? Window.GetWindow(view);
		}

		private Window FindOwnerWindow(object viewModel)
		{
			// SingleOrDefault throws if two registered views share this view model; when nothing
			// matches, an ArgumentException is raised instead.
			var view = this.views.SingleOrDefault(v => ReferenceEquals(v.DataContext, viewModel));

			if (view == null)
			{
				throw new ArgumentException("Viewmodel is not referenced by any registered View.");
			}

			var owner = view as Window ?? Window.GetWindow(view);

			if (owner == null)
			{
				throw new InvalidOperationException("View is not contained within a Window.");
			}

			return owner;
		}

		private void LateRegister(object sender, RoutedEventArgs e)
		{
			var view = sender as FrameworkElement;

			if (view == null)
			{
				return;
			}

			view.Loaded -= this.LateRegister;
			this.Register(view);
		}

		private void OwnerClosed(object sender, EventArgs e)
		{
			var owner = sender as Window;

			if (owner == null)
			{
				return;
			}

			// Materialized with ToArray before removal, because Unregister changes the set that is
			// being enumerated.
			var associatedViews = this.views.Where(view => Window.GetWindow(view) == owner);

			foreach (var view in associatedViews.ToArray())
			{
				this.Unregister(view);
			}
		}
	}
}
