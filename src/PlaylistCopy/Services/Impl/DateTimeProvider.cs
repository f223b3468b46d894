using System;

namespace PlaylistCopy.Services.Impl
{
	/// <summary>
	/// Provides the clock's local time.
	/// </summary>
	internal class DateTimeProvider : IDateTimeProvider
	{
		public DateTime Now
		{
			get { return DateTime.Now; }
		}
	}
}
