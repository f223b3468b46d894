using PlaylistCopy.Properties;

namespace PlaylistCopy.Localization
{
	/// <summary>
	/// Reads the key's text from Properties/Resources.resx and formats it with the arguments.
	/// </summary>
	internal static class ResourceLocalizer
	{
		public static readonly Localizer Instance = (key, args) => string.Format(Resources.ResourceManager.GetString(key, Resources.Culture) ?? key, args);
	}
}
