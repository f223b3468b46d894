namespace PlaylistCopy.Localization
{
	/// <summary>
	/// Returns the text for a key, formatted with the arguments.
	/// </summary>
	public delegate string Localizer(string key, params object[] args);
}
