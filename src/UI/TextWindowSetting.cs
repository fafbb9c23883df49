namespace UI
{
	/// <summary>
	/// Run before each line of a scene with that line's data.
	/// </summary>
	public delegate void TextWindowSetting(EscapeSystem.TextDataAsset.DataObj dataobj);
}
