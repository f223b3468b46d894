using System;

namespace PlaylistCopy.Services
{
	public interface IDateTimeProvider
	{
		DateTime Now { get; }
	}
}
