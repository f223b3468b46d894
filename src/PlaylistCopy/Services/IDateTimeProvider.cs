using System;

namespace PlaylistCopy.Services
{
	/// <summary>
	/// Provides the current time, so that it can be fixed in tests.
	/// </summary>
	public interface IDateTimeProvider
	{
		DateTime Now { get; }
	}
}
