namespace PlaylistCopy.Localization
{
	/// <summary>
	/// Formats the key itself with the arguments, for use before a localizer is injected.
	/// </summary>
	public static class NullLocalizer
	{
		public static readonly Localizer Instance = (key, args) => string.Format(key, args);
	}
}
